namespace Cyteren.OutlookAddIn
{
    /// <summary>
    /// Beschreibt eine AddressList aus Sicht von Outlook
    /// </summary>
    public class OutlookAddressList
    {
        #region Properties

        public string Id { get; set; }

        public string Name { get; set; }
        #endregion

        #region Construction

        public OutlookAddressList()
        {
        }

        public OutlookAddressList(string id, string name)
        {
            this.Id = id;
            this.Name = name;
        }

        /// <summary>
        /// Überschriebene Version, um auf AddressList-Gleichheit zu prüfen
        /// </summary>
        /// <param name="obj">Instanz, mit der verglichen werden soll</param>
        /// <returns>true, wenn beide Instanzen für Outlook identisch sind (Id und Name)</returns>
        public override bool Equals(object obj)
        {
            OutlookAddressList other = obj as OutlookAddressList;
            if (other == null)
                return false;

            return other.Id == this.Id && other.Name == this.Name;
        }

        public override int GetHashCode()
        {
            int hash = 0;
            if (this.Id != null)
                hash += this.Id.GetHashCode();

            if (this.Name != null)
                hash += this.Name.GetHashCode();

            return hash;
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion
    }
}
