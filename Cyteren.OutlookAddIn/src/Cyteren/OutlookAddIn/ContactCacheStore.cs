/*
 * Reads and writes the contact cache as contacts.xml through AppDataStore; Delete removes that
 * file under Constants.AppDataPath when it exists.
 */
using System.IO;

namespace Cyteren.OutlookAddIn
{
    public class ContactCacheStore : AppDataStore<ContactCollection>
    {
        protected override string FileName => "contacts.xml";

        public void Delete()
        {
            string filePath = Path.Combine(Constants.AppDataPath, FileName);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }
    }
}
