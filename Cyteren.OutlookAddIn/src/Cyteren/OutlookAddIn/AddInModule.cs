/*
 * Hosts the add-in inside Outlook. On AddinInitialize the module loads settings, starts logging,
 * builds the shared phone number cache and call controller, fills first-run defaults through
 * Bootstrapper, and begins loading the cache from the configured folders and address lists. The
 * ribbon split button and its Show Panel entry both call ShowPanel, which restores an existing
 * main panel form or applies the panel to the active explorer. Other code reaches Settings, the
 * cache and the controller through CurrentInstance and the static fields, so they are unset until
 * AddinInitialize has run.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using System.Diagnostics;

using System.Globalization;
using System.Threading;


using Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

using System.Reflection;
using AddinExpress.OL;
using AddinExpress.MSO;
using UccAPI;
using Cyteren.OutlookAddIn.ViewModels;

namespace Cyteren.OutlookAddIn
{
  [GuidAttribute("D7FA1A63-57A8-4807-B9D6-39237D16A86E")]
  [ProgId("Cyteren.OutlookAddIn.AddinModule")]
  public partial class AddInModule : AddinExpress.MSO.ADXAddinModule
  {
    /// <summary>
    /// Set the current instance of this Ribbon Extensibility addin.
    /// We don't use a ribbon instance implementation because we want all instances of the addin to be treated equally.
    /// </summary>
    public static AddInModule CurrentInstance
    {
      get
      {
        // Returns null when the running module is not an AddInModule, because the cast uses as.
        return ADXAddinModule.CurrentInstance as AddInModule;
      }
    }
    public static ADXOlFormsManager FormsManager
    {
      // Reads through CurrentInstance, so it depends on the module already being loaded.
      get { return CurrentInstance.adxOlFormsManager1; }
    }
    public Microsoft.Office.Interop.Outlook._Application OutlookApp
    {
      get
      {
        // Null when the host is not Outlook; AddinInitialize and ShowPanel check for this before
        // using it.
        return this.HostApplication as Microsoft.Office.Interop.Outlook._Application;
      }
    }
    public Settings Settings { get; set; }
    public MainControlViewModel MainControlViewModel { get; set; }

    /// <summary>
    /// Set in AddinInitialize and null before that. They are static so the whole add-in shares one
    /// controller and one cache, and the controller is built on that cache.
    /// </summary>
    internal static CallController m_callController = null;
    internal static PhoneNumberCache m_phoneNumberCache = null;

    /// <summary>
    /// Here we store the configured phone number converter.
    /// Because we need an instance for accesing the properties everywhere.
    /// </summary>
    private static readonly UccPhoneNumberConverter m_phoneNumberConverter = new UccAPI.UccPhoneNumberConverter(string.Empty, "721", "DE", 3);
    /// <summary>
    /// Exposes the single static converter created when the type loads, so every instance returns
    /// the same object.
    /// </summary>
    public UccPhoneNumberConverter PhoneNumberConverter { get { return m_phoneNumberConverter; } }

    #region Logging
    private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    #endregion

    public AddInModule()
    {
      // The image list is filled before InitializeComponent because the designer part points the
      // split button at m_imageList with image index 0, which is this 32x32 icon.
      m_imageList.ImageSize = new System.Drawing.Size(32, 32);
      m_imageList.Images.Add(Properties.Resources.cyteren_icon_32);
      System.Windows.Forms.Application.EnableVisualStyles();
      InitializeComponent();
      RegisterForAllUsers = true;
      // Attached after InitializeComponent, which is where adxOlFormsManager1 is created.
      adxOlFormsManager1.OnInitialize += new AddinExpress.OL.ADXOlFormsManager.OnComponentInitialize_EventHandler(this.AdxOlFormsManager1_OnInitialize);
    }

    private void AddinModule_AddinInitialize(object sender, System.EventArgs e)
    {
      var settingsStore = new SettingsStore();
      // Settings are loaded first because the logging setup below needs MaxCountArchiveFiles.
      Settings = settingsStore.Load("CustomDefaultOutlookSettings.xml");

      UccNlog.NLogConfigurator.Configure("Cyteren.OutlookAddIn", true, Settings.MaxCountArchiveFiles);
      // The header is written at Fatal, the highest level, so it gets past any threshold short of
      // Off.
      logger.Fatal("----------------------------------------------------------------------------------------------");
      logger.Fatal("Log begin");
      Version version = Assembly.GetExecutingAssembly().GetName().Version;
      string versionString = "v" + version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString() + "." + version.Revision.ToString();
      logger.Fatal("Version: {0}. Outlook version: {1}", versionString, OutlookApp.Version);
      logger.Fatal("Machine: {0}, User: {1}", Environment.MachineName, Environment.UserName);
      logger.Fatal("OS: {0}, 64bit OS: {1}, 64bit process: {2}, .NET runtime: {3}", Environment.OSVersion, Environment.Is64BitOperatingSystem, Environment.Is64BitProcess, Environment.Version);
      // The cache is built before the controller, which takes it as its only argument.
      m_phoneNumberCache = new PhoneNumberCache(OutlookApp);
      m_callController = new CallController(m_phoneNumberCache);
      // The configured level is applied only now, after the startup header has been written.
      UccNlog.NLogConfigurator.SetLogLevel(Settings.LogLevel);

      string culture = CurrentInstance.Settings.UiCulture;
      logger.Trace("Configured culture: {0}", culture);
      // A null or empty culture keeps the thread's current UI culture. An unknown name makes the
      // CultureInfo constructor throw; the exception is logged and the culture stays the same.
      if (!string.IsNullOrEmpty(culture))
      {
        try
        {
          OutlookAddInStrings.Culture = new System.Globalization.CultureInfo(culture);
          Thread.CurrentThread.CurrentUICulture = OutlookAddInStrings.Culture;
          logger.Info("Change Culture: {0}", OutlookAddInStrings.Culture.TwoLetterISOLanguageName);
        }
        catch (Exception ex)
        {
          logger.ErrorException("", ex);
        }
      }

      var folderManager = new FolderManager(OutlookApp);
      var bootstrapper = new Bootstrapper(OutlookApp)
      {
        Settings = Settings,
        FolderManager = folderManager
      };
      // On first run this fills search folders, address lists and fields, then clears IsFirstRun.
      bootstrapper.Initialize();

      // Saved right after the bootstrapper runs, so the first-run defaults and the cleared flag
      // carry over to the next start.
      settingsStore.Store(Settings);

      try
      {
        if (CurrentInstance.OutlookApp == null)
        {
          return;
        }

        // The folder cache uses the search folders and address lists that the bootstrapper may
        // just have filled, so it must run after Initialize.
        var mapiFolderCache = new MapiFolderCache();
        mapiFolderCache.Initialize(Settings.SearchFolders, Settings.SearchAddressLists);
        logger.Info("Initialize phone number cache");
        m_phoneNumberCache.InitializePhoneNumberCache(mapiFolderCache, true, false);
        logger.Info("Loading of phone number cache started");
      }
      catch (Exception exception)
      {
        // Failures while starting the load are logged and do not stop the ribbon caption update
        // below.
        logger.ErrorException("", exception);

      }

      // Set last, after the culture change, so the caption comes from the resources of the
      // configured culture.
      adxRibbonButtonShowPanel.Caption = OutlookAddInStrings.RibbonMenuShowPanel;

    }

    private void AddinModule_AddinBeginShutdown(object sender, System.EventArgs e)
    {
    }

    public override IContainer GetContainer()
    {
      // Creates the container on first request if InitializeComponent has not made it yet.
      if (components == null)
        components = new Container();
      return components;
    }
    /// <summary>
    /// COM registration hooks. Both hand the type to Add-in Express, which writes or removes the
    /// add-in's registration.
    /// </summary>
    [ComRegisterFunction()]
    public static void AddinRegister(Type t)
    {
      ADXAddinModule.ADXRegister(t);
    }
    [ComUnregisterFunction()]
    public static void AddinUnregister(Type t)
    {
      ADXAddinModule.ADXUnregister(t);
    }

    public override void UninstallControls()
    {
      base.UninstallControls();
    }

    System.Windows.Forms.ImageList m_imageList = new ImageList();

    private void adxRibbonButtonShowPanel_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
    {
      ShowPanel();
    }

    internal void EnablePanel(bool enable)
    {
      mainControl.Enabled = enable;
      // Disabling also hides the region by default, so the panel stays hidden until ShowPanel
      // enables it again.
      mainControl.DefaultRegionState = enable ? AddinExpress.OL.ADXRegionState.Normal : AddinExpress.OL.ADXRegionState.Hidden;
    }

    private void ShowPanel()
    {
      // Enabled first so that a panel turned off by EnablePanel(false) can be shown again.
      EnablePanel(true);
      bool shown = false;
      // Find the Cyteren view somewhere, it should be visible
      foreach (object obj in adxOlFormsManager1.Items)
      {
        var item = obj as ADXOlFormsCollectionItem;
        if (item != null)
        {
          var form = item.GetCurrentForm();
          // Only main-window CyterenForm instances are brought back; inspector forms are left as
          // they are.
          if (form != null && form is CyterenForm)
          {
            shown = true;
            form.RegionState = ADXRegionState.Normal;
            form.Show();
          }
        }
      }
      // If a panel form already exists it is only restored. Otherwise the panel is applied to the
      // active explorer window; nothing happens when there is no Outlook application or no open
      // explorer.
      if (shown)
      {
        return;
      }
      if (CurrentInstance.OutlookApp == null)
      {
        return;
      }
      var explorer = CurrentInstance.OutlookApp.ActiveExplorer();
      if (explorer == null)
      {
        return;
      }

      mainControl.ApplyTo(explorer);
    }

    private void adxRibbonSplitButton1_OnClick(object sender, AddinExpress.MSO.IRibbonControl control, bool pressed)
    {
      ShowPanel();
    }
    private void AdxOlFormsManager1_OnInitialize()
    {
      try
      {
        // Sets the forms manager's non-public field currentViewID to -1 by reflection. If the
        // field cannot be set, the exception is swallowed and the manager keeps its own value.
        adxOlFormsManager1.GetType().InvokeMember(
          "currentViewID",
          BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetField,
          null,
          adxOlFormsManager1,
          new object[] { -1 });
      }
      catch (Exception)
      {
      }
    }
    private AddinExpress.OL.ADXOlFormsManager adxOlFormsManager1;
    private AddinExpress.OL.ADXOlFormsCollectionItem mainControl;
    private AddinExpress.OL.ADXOlFormsCollectionItem mailInspector;
    private AddinExpress.OL.ADXOlFormsCollectionItem contactInspector;
    private AddinExpress.MSO.ADXRibbonTab adxRibbonTab2;
    private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup2;
    private AddinExpress.MSO.ADXRibbonSplitButton adxRibbonSplitButton1;
    private AddinExpress.MSO.ADXRibbonMenu adxRibbonMenu1;
    private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonShowPanel;

    internal void StoreSettings()
    {
      // Uses this module's own SettingsStore instance, not the one created in AddinInitialize, and
      // writes the current module's settings.
      _settingsStore.Store(CurrentInstance.Settings);
    }

    private SettingsStore _settingsStore = new SettingsStore();
  }
}
