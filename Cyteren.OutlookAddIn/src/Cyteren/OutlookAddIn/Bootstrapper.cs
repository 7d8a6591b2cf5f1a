/*
 * Fills the search defaults of a Settings object on the first run, taking contact folders and
 * address lists from the FolderManager and phone fields from ContactController. Settings and
 * FolderManager must both be set before Initialize is called. Initialize logs any exception
 * instead of throwing it, and returns the bootstrapper itself.
 */
using System.Collections.Generic;
using NLog;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Cyteren.OutlookAddIn
{
  public class Bootstrapper
  {
    public Settings Settings { get; set; }
    public FolderManager FolderManager { get; set; }

    private readonly Outlook._Application _outlookApp;
    private readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public Bootstrapper(Outlook._Application outlookApp)
    {
      _outlookApp = outlookApp;
    }

    public Bootstrapper Initialize()
    {
      try
      {
        _logger.Trace("Bootstrapper:Initialize");

        if (Settings.IsFirstRun)
        {
          _logger.Trace("First run");
          // The folder tree is stored as its contact folders, as the settings dialog stores them.
          Settings.SearchFolders = ContactFolders(FolderManager.GetDefaultContactFolders());
          Settings.SearchAddressLists = FolderManager.GetDefaultAddressLists();
          Settings.SearchFields = ContactController.GetDefaultPhoneNumberFields();
          // Cleared only once the defaults are filled, so a failed first run is tried again.
          Settings.IsFirstRun = false;
        }
      }
      catch (System.Exception ex)
      {
        _logger.ErrorException("", ex);
      }

      return this;
    }

    /// <summary>
    /// Walks the tree depth-first and adds each folder before its contact subfolders. Subfolders of
    /// non-contact folders are still searched, so a contact folder nested inside a mail folder is
    /// found.
    /// </summary>
    private static List<OutlookFolder> ContactFolders(IEnumerable<OutlookFolder> folders)
    {
      var contactFolders = new List<OutlookFolder>();
      foreach (var folder in folders)
      {
        if (folder.IsContactFolder)
        {
          contactFolders.Add(folder);
        }
        if (folder.HasSubFolders)
        {
          contactFolders.AddRange(ContactFolders(folder.SubFolders));
        }
      }
      return contactFolders;
    }
  }
}
