/*
 * Code-behind for the main WPF panel. The constructor hooks exception and shutdown logging, then
 * builds the view model from the add-in module's shared phone-number cache and call controller and
 * publishes it back on the module. On Loaded, the view model sets up callbacks and tries to
 * subscribe to explorer selection events; if that fails, a 10-second timer retries until it
 * succeeds. Unloaded stops the timer and cleans up the view model; when no explorer remains, it
 * also cancels cache loading and disposes the call controller. Mouse and key handlers pass
 * call-history entries to the view model.
 */
using NLog;
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using WF = System.Windows.Forms;

using Cyteren.OutlookAddIn.Callback;
using Cyteren.OutlookAddIn.ViewModels;

namespace Cyteren.OutlookAddIn
{
  public partial class MainControl
  {
    private readonly Settings settings;
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// This is null when the DataContext is unset or of another type, for example when view-model
    /// construction in the constructor threw; Loaded and Unloaded check for that.
    /// </summary>
    private MainControlViewModel ViewModel => DataContext as MainControlViewModel;
    /// <summary>
    /// AutoReset keeps its default, but the Elapsed handler stops the timer first and restarts it
    /// only after a failed attempt, so there is one attempt per 10,000 ms.
    /// </summary>
    private System.Timers.Timer m_registerExplorerEventsTimer = new System.Timers.Timer(10_000);

    public MainControl()
    {
      Logger.Info("MainControl constructor");

      this.InitializeExceptionLogging();

      Logger.Trace("MainControl constructor: Initialize component");
      InitializeComponent();

      // configure delay timer
      m_registerExplorerEventsTimer.Elapsed += m_registerExplorerEventsTimer_Elapsed;

      Logger.Trace("MainControl constructor: Get settings");
      // The constructor depends on AddInModule.CurrentInstance being set, both here and in
      // InitializeExceptionLogging.
      settings = AddInModule.CurrentInstance.Settings;

      Logger.Trace("MainControl constructor: Create objects");
      var contactController = new ContactController();
      var emailController = new EmailController();

      Logger.Trace("MainControl constructor: assign view model");
      // assign view model to window that is bound to xaml
      try
      {
        // If the view-model constructor throws, the DataContext stays unset and the control runs
        // without a view model.
        DataContext = new MainControlViewModel(AddInModule.m_phoneNumberCache, AddInModule.m_callController, contactController, emailController, Dispatcher);
        AddInModule.CurrentInstance.MainControlViewModel = ViewModel;
      }
      catch (Exception ex)
      {
        Logger.ErrorException("Creating and assigning view model failed.", ex);
      }

      Loaded += MainControl_Loaded;
      Unloaded += MainControl_Unloaded;

      Logger.Trace("MainControl constructor: Done");
    }

    private void MainControl_Loaded(object sender, RoutedEventArgs e)
    {
      Logger.Info("MainControl loaded");
      try
      {
        if (this.ViewModel == null)
        {
          return;
        }

        this.ViewModel.InitCallbacks();

        // A false return means the subscription was not made yet, so the timer retries it later.
        if(!this.ViewModel.ListenForExplorerSelectionChangeEventsIfConfigured())
        {
          Logger.Trace("Start timer for delayed event registration");
          m_registerExplorerEventsTimer.Start();
        }

        var source = PresentationSource.FromVisual(this) as HwndSource;
        if (source != null)
        {
          Logger.Trace("MainControl loaded: AddHook");
          // This hook runs on the host window's messages. A WM_CHAR carrying a space is marked
          // handled, so WPF does not process that character further; the hook always returns zero.
          source.AddHook((IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) =>
          {
            if (msg == 0x0102) // WM_CHAR
            {
              if (wParam.ToInt32() == 0x20) // space character
              {
                handled = true;
              }
            }

            return IntPtr.Zero;
          });

          if (source.CompositionTarget != null)
          {
            source.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
          }
        }
      }
      catch (Exception ex)
      {
        Logger.ErrorException("Loaded Event Handler", ex);
      }
    }

    private void MainControl_Unloaded(object sender, RoutedEventArgs e)
    {
      Logger.Info("MainControl unloaded");
      try
      {
        this.m_registerExplorerEventsTimer?.Stop();

        // This is true only when the module, its app and its Explorers are all available and the
        // count is 0. A null anywhere yields null, which is not equal to 0, so the shared cache
        // and controller are kept.
        bool lastWindowGetsClosed = AddInModule.CurrentInstance?.OutlookApp?.Explorers?.Count == 0;

        if (lastWindowGetsClosed)
        {
          Logger.Trace("Closed last Outlook Explorer Windows -> Unloading Outlook Connector -> stop caching contacts");
          AddInModule.m_phoneNumberCache?.CancelInitialization(abortRequests: true);
        }

        this.ViewModel?.Cleanup();

        if (lastWindowGetsClosed)
        {
          Logger.Trace("Dispose call controller");
          AddInModule.m_callController?.Dispose();
        }
      }
      catch (Exception ex)
      {
        Logger.ErrorException("Unloaded Event Handler", ex);
      }
    }

    private void m_registerExplorerEventsTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
      Logger.Trace("");
      try
      {
        // The timer is stopped first so no further Elapsed event fires while this attempt runs.
        m_registerExplorerEventsTimer.Stop();

        // The timer fires on a thread-pool thread; the data context and Outlook are used on the UI thread.
        bool success = Dispatcher.Invoke(() => this.ViewModel != null && this.ViewModel.ListenForExplorerSelectionChangeEventsIfConfigured());
        // The result is also false when the view model is null, so a missing view model keeps the
        // timer retrying.
        if(success)
        {
          return;
        }

        Logger.Trace("Start timer for delayed event registration");
        m_registerExplorerEventsTimer.Start();
      }
      catch (Exception ex)
      {
        // An exception in the attempt leaves the timer stopped, which ends the retries.
        Logger.ErrorException("", ex);
      }
    }

    public void MyExceptionHandler(string msg, FirstChanceExceptionEventArgs args)
    {
    }

    private void InitializeExceptionLogging()
    {
      Logger.Info("InitializeExceptionLogging");

      // These handlers are attached once per constructed MainControl, so with several instances
      // each event is logged once per instance.
      AddInModule.CurrentInstance.OnError += args =>
      {
        Logger.ErrorException("AddinModule.OnError", args.ADXError);
      };
      AppDomain.CurrentDomain.UnhandledException += (o, args) => Logger.Error("UnhandledException: " + args.ExceptionObject.ToString());
      AppDomain.CurrentDomain.DomainUnload += (o, args) => Logger.Info("DomainUnload");
      AppDomain.CurrentDomain.ProcessExit += (o, args) => Logger.Info("ProcessExit");
      WF.Application.ThreadException += (o, args) => Logger.ErrorException("ThreadException", args.Exception);
      WF.Application.ApplicationExit += (o, args) => Logger.Info("ApplicationExit");
      WF.Application.ThreadExit += (o, args) => Logger.Info("ThreadExit");
      Dispatcher.ShutdownFinished += (sender, args) => Logger.Info("ShutdownFinished");
      Dispatcher.ShutdownStarted += (sender, args) => Logger.Info("ShutdownStarted");
      Dispatcher.UnhandledException += (sender, args) => Logger.ErrorException("UnhandledException", args.Exception);
      Dispatcher.UnhandledExceptionFilter += (sender, args) =>
      {
        // With RequestCatch set to false, the Dispatcher does not catch the exception, so the
        // UnhandledException handler above is not raised for it and the exception is only logged
        // here.
        args.RequestCatch = false;
        Logger.ErrorException("UnhandledExceptionFilter", args.Exception);
      };

      Logger.Info("InitializeExceptionLogging done");
    }

    private void UIElement_OnMouseDown(object sender, MouseButtonEventArgs e)
    {
      if (e.ChangedButton != MouseButton.Left)
      {
        return;
      }

      // For example, a single click (ClickCount 1) on an entry without more data is ignored;
      // ClickCount 2 or more always passes the entry on.
      var twoClicks = e.ClickCount >= 2;
      var element = sender as FrameworkElement;

      if (element.DataContext is OutlookCallHistoryViewModel item)
      {
        if (item.IsMoreDataAvailable || twoClicks)
        {
          this.ViewModel.CallLogEntryClicked(item);
        }
      }
    }

    private void UIElement_OnKeyDown(object sender, KeyEventArgs e)
    {
      // Return passes the selected entry on regardless of IsMoreDataAvailable, as a double click
      // does.
      if (e.Key == Key.Return)
      {
        var element = sender as System.Windows.Controls.ListBox;
        var item = element.SelectedItem as OutlookCallHistoryViewModel;
        this.ViewModel.CallLogEntryClicked(item);
      }
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
    }
  }
}
