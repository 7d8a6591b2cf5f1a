/*
 * Turns an Outlook folder into an OutlookFolder description and decides whether it holds contacts.
 * ToPrivateFolder copies the name and both ids and leaves the contact test to
 * DefaultItemTypeIsContactFolder, which absorbs COM errors and answers false instead.
 */
using Microsoft.Office.Interop.Outlook;
using NLog;
using System.Runtime.InteropServices;

namespace Cyteren.OutlookAddIn
{
    public static class MAPIFolderExtensions
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Name, StoreID and EntryID are read without a guard, so a COM error here reaches the
        /// caller, which in FolderManager skips and logs that folder.
        /// </summary>
        public static OutlookFolder ToPrivateFolder(this MAPIFolder mapiFolder)
        {
            return new OutlookFolder
            {
                Name = mapiFolder.Name,
                StoreId = mapiFolder.StoreID,
                EntryId = mapiFolder.EntryID,
                IsContactFolder = DefaultItemTypeIsContactFolder(mapiFolder)
            };
        }

        /// <summary>
        /// Ermittelt, ob der angegebene Ordner Kontaktdaten enthält.
        /// </summary>
        /// <param name="mapiFolder">zu testender MAPI-Ordner</param>
        /// <returns>true, wenn das der Fall ist</returns>
        public static bool DefaultItemTypeIsContactFolder(this MAPIFolder mapiFolder)
        {
            // The item type is read a second time after a COMException. Only olContactItem yields
            // true; any other type, or two failed reads, yields false.
            try
            {
                if (mapiFolder.DefaultItemType == OlItemType.olContactItem)
                    return true;
            }
            catch (COMException)
            {
                logger.Trace("Could not retrieve DefaultItemType of folder {0}", mapiFolder.Name);

                try
                {
                    if (mapiFolder.DefaultItemType == OlItemType.olContactItem)
                        return true;
                }
                catch
                {
                    logger.Trace("Could not retrieve DefaultItemType of folder {0} in second try", mapiFolder.Name);
                }
            }

            return false;
        }
    }
}
