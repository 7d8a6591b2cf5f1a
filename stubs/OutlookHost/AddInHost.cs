// Stand-in for Outlook loading the add-in: loads the data file into the Outlook stand-in, starts the UC client
// stand-in, creates AddInModule and connects it as Outlook does (HostApplication set, AddinInitialize raised), and
// passes opened inspectors and closed explorers on to the add-in's forms manager. Tests start the add-in with it too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Threading;
using AddinExpress.MSO;
using AddinExpress.OL;
using Cyteren.OutlookAddIn;
using Cyteren.OutlookAddIn.ViewModels;
using Microsoft.Office.Interop.Outlook;
using UccWrapper;

namespace OutlookHost
{
    public class AddInHost : IDisposable
    {
        private AddInHost(OlApplication application, UcClientStandIn ucClient, AddInModule addIn)
        {
            Application = application;
            UcClient = ucClient;
            AddIn = addIn;
        }

        public OlApplication Application { get; }
        public UcClientStandIn UcClient { get; }
        public AddInModule AddIn { get; }
        public OlNameSpace Session => (OlNameSpace)Application.Session;
        public OlExplorer Explorer => (OlExplorer)Application.ActiveExplorer();

        /// <summary>Loads the data file, starts the UC client (unless told not to) and connects a new AddInModule.</summary>
        public static AddInHost Start(string dataFile, bool startUcClient = true)
        {
            var application = OutlookData.Load(dataFile);
            var ucClient = new UcClientStandIn();
            if (startUcClient)
                ucClient.Start();
            var addIn = new AddInModule();
            application.NewInspector += inspector => AddInModule.FormsManager.OpenInspector(inspector,
                inspector.CurrentItem is MailItem ? ADXOlInspectorItemTypes.ADXOlInspectorMail
                : inspector.CurrentItem is ContactItem ? ADXOlInspectorItemTypes.ADXOlInspectorContact : ADXOlInspectorItemTypes.None);
            application.ExplorerClose += explorer => AddInModule.FormsManager.CloseExplorer(explorer);
            addIn.ConnectToHost(application);
            return new AddInHost(application, ucClient, addIn);
        }

        /// <summary>The ribbon control captioned with the add-in's Show Panel text.</summary>
        public ADXRibbonControl ShowPanelButton =>
            AddIn.GetContainer().Components.OfType<ADXRibbonControl>().FirstOrDefault(c => c.Caption == OutlookAddInStrings.RibbonMenuShowPanel);

        public void ShowPanel()
        {
            (ShowPanelButton ?? throw new InvalidOperationException("No ribbon control captioned " + OutlookAddInStrings.RibbonMenuShowPanel)).RaiseClick();
        }

        /// <summary>A folder by its path ("store/Inbox") or the end of it ("Inbox").</summary>
        public OlFolder FindFolder(string path) =>
            Session.AllFolders.FirstOrDefault(f => f.Path == path || f.Path.EndsWith("/" + path)) ?? throw new COMException("No folder " + path);

        /// <summary>An item of the folder by its 1-based index or its title (a contact's name, a mail's subject).</summary>
        public object FindItem(OlFolder folder, string nameOrIndex) =>
            int.TryParse(nameOrIndex, out var index) ? folder.Items[index]
            : folder.ItemList.OfType<IOlItem>().FirstOrDefault(i => i.Title == nameOrIndex) ?? throw new COMException("No item " + nameOrIndex + " in " + folder.Path);

        /// <summary>Shows the folder in the active explorer and selects the items; returns how many handlers SelectionChange reached.</summary>
        public int Select(string folderPath, params string[] items)
        {
            var folder = FindFolder(folderPath);
            return Explorer.Select(folder, items.Select(i => FindItem(folder, i)).ToList());
        }

        /// <summary>Opens an item of the active explorer's folder in an inspector.</summary>
        public OlInspector Open(string item) => Application.Open(FindItem((OlFolder)Explorer.CurrentFolder, item));

        private MainControlViewModel m_panel;
        private Dispatcher m_panelDispatcher;

        /// <summary>
        /// The panel's view model, created and loaded the way MainControl does it (its WPF view cannot be created under
        /// Mono), with its dispatcher on a thread of its own.
        /// </summary>
        public MainControlViewModel Panel => m_panel ?? (m_panel = CreatePanel());

        private MainControlViewModel CreatePanel()
        {
            var ready = new ManualResetEventSlim();
            new Thread(() =>
            {
                m_panelDispatcher = Dispatcher.CurrentDispatcher;
                ready.Set();
                Dispatcher.Run();
            }) { IsBackground = true }.Start();
            ready.Wait();
            var panel = new MainControlViewModel(AddInModule.m_phoneNumberCache, AddInModule.m_callController, new ContactController(), new EmailController(), m_panelDispatcher);
            AddIn.MainControlViewModel = panel;
            panel.InitCallbacks();
            panel.ListenForExplorerSelectionChangeEventsIfConfigured();
            return panel;
        }

        /// <summary>Reads the panel's state on its dispatcher's thread, where the panel changes it.</summary>
        public T OnPanel<T>(Func<T> read)
        {
            var result = default(T);
            System.Exception error = null;
            var done = new ManualResetEventSlim();
            m_panelDispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                try
                {
                    result = read();
                }
                catch (System.Exception ex)
                {
                    error = ex;
                }
                done.Set();
            }));
            if (!done.Wait(5000))
                throw new TimeoutException("The panel's dispatcher does not answer");
            return error == null ? result : throw error;
        }

        public void CloseExplorer() => Application.Close(Explorer ?? throw new InvalidOperationException("No explorer is open"));

        public void Dispose()
        {
            m_panel?.Cleanup();
            // The add-in's contact cache loads in the background and writes its cache file when done: let it finish.
            SpinWait.SpinUntil(() => AddInModule.m_phoneNumberCache?.IsInitializing != true, 10000);
            // As when Outlook closes its last explorer, the add-in's call controller goes too (MainControl_Unloaded).
            AddInModule.m_callController?.Dispose();
            AddIn.DisconnectFromHost();
            UcClient.Stop();
        }
    }
}
