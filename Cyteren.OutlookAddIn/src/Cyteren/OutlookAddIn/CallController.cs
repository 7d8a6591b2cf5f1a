/*
 * Connects an Outlook add-in to a locally running UC client over WCF net.tcp, relays the client's
 * call and call-list events, and reports the user's Outlook calendar busy state back to it. The
 * constructor hooks the client watcher, the phone number cache and the default calendar's item
 * events, then calls Connect and starts a 10 s keep-alive timer and a one-shot busy-status timer.
 * Connect, under m_lock, builds three duplex clients that share one InstanceContext wrapping this
 * object, registers their callbacks, and pulls culture, logging and connection state. Server
 * callbacks arrive in OnUccEvent, are queued through EnqueueSequentialAction and dispatched by
 * type to the public events. Outgoing requests create short-lived service clients from the stored
 * binding and endpoint, and TryExecute/TryExecuteAsync retry once after a reconnect when a
 * CommunicationException occurs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using UccAPI;
using UccNlog;
using UccWrapper;
using UccWrapper.UccWcfService;

using Timer = System.Timers.Timer;

namespace Cyteren.OutlookAddIn
{
    using System.Threading.Tasks;

    using Microsoft.Office.Interop.Outlook;

    using Action = System.Action;
    using Exception = System.Exception;

    public partial class CallController : UccSequentialActionProcessor, ConnectionApiCallback, ContactResolverApiCallback,
        CalendarStateApiCallback
    {
        private static readonly global::NLog.Logger m_logger = global::NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Reports when the UC client process starts or stops and supplies the TCP endpoint address
        /// that Connect uses; its change event triggers an immediate check and reconnect.
        /// </summary>
        private readonly UccClientWatcher m_watcher;

        /// <summary>
        /// System.Timers.Timer firing every 10 s on a pool thread; each tick either probes the
        /// registered callbacks or tries to connect again.
        /// </summary>
        private readonly Timer m_keepAliveTimer = new Timer();

        /// <summary>
        /// Wraps this instance as the duplex callback target; all three callback clients are built
        /// on the same context, so every server callback lands on this object. A new context is
        /// created on each Connect.
        /// </summary>
        private InstanceContext m_ctx;

        /// <summary>
        /// Serializes Connect and the keep-alive check so a timer tick and a watcher event cannot
        /// rebuild the clients at the same time. C# lock is reentrant, so
        /// HandleOnUccClientTimerElapsed calling Connect while already holding it does not
        /// deadlock.
        /// </summary>
        private readonly object m_lock = new object();

        /// <summary>
        /// Replaced only when the watcher reports an endpoint address; otherwise Connect keeps the
        /// previous binding and endpoint, which are still null before the first successful lookup.
        /// Every per-request client reads these two fields when it is created.
        /// </summary>
        private Binding m_binding;

        private EndpointAddress m_endpointAddress;

        private ConnectionApiClientBase m_uccServerConnection;

        private ContactResolverApiClientBase m_uccContactResolverClient;

        private CalendarStateApiClientBase _uccCalendarStateApiClient;

        /// <summary>
        /// True once Connect has registered all callbacks; cleared by a failed keep-alive probe or
        /// a failed Connect. IsConnected additionally requires the server-reported state to be
        /// Connected.
        /// </summary>
        private bool m_connectedToUcClient;

        /// <summary>
        /// Set only by DetermineIfClientIsInterestedInCalendarStateAndTriggerRefresh; while false,
        /// CheckFreeBusyCondition returns before querying the calendar or re-arming its timer.
        /// </summary>
        private bool m_isClientInterestedInCalendarStatus;

        private bool m_isResolverReady;

        private readonly PhoneNumberCache m_phoneNumberCache;

        /// <summary>
        /// Last state passed to ReceiveConnectionState; holds the enum's default value until the
        /// first report arrives.
        /// </summary>
        private UccServerConnectionState m_connectionState;

        private Folder m_calendarFolder;

        /// <summary>
        /// Last busy status that was evaluated and compared against. Starting at olFree means the
        /// first non-free appointment found counts as a change and is reported.
        /// </summary>
        private OlBusyStatus m_currentBusyStatus = OlBusyStatus.olFree;

        /// <summary>
        /// Holds the Items object whose events are subscribed, keeping that COM wrapper reachable
        /// so its event handlers stay attached; Close walks this list to detach them.
        /// </summary>
        private readonly List<Items> m_subscribedItemCollections = new List<Items>();

        /// <summary>
        /// Country code, area code and internal number length are first read in
        /// SetTelephonySettings during Connect and later overwritten by LineConfigChanged events;
        /// until then they keep these defaults, for example an internal length of 3.
        /// </summary>
        internal string CountryCode { get; private set; } = string.Empty;

        internal string AreaCode { get; private set; } = string.Empty;

        internal int InternalNumberLength { get; private set; } = 3;

        /// <summary>
        /// The call and call-list events below are raised from HandleUccEvent, which OnUccEvent
        /// hands to EnqueueSequentialAction instead of running it inline on the WCF callback.
        /// </summary>
        public event Action<UccCall> NewCall;

        public event Action<UccCall> CallStateChanged;

        public event Action<string> CallRemoved;

        public event Action<bool> ConnectionStateChanged;

        public event Action<List<UccCallListEntry>, bool> NewCdrEntries;

        public event Action<UccCallListEntry> NewCdrEntry;

        public event Action<IEnumerable<string>> DeletedCdrEntries;

        public event Action LineConfigChanged;

        public event Action ClientSettingsChanged;

        /// <summary>
        /// One-shot System.Threading.Timer: every Change passes Timeout.Infinite as the period, so
        /// each evaluation must re-arm it, and a new Change replaces any pending due time.
        /// </summary>
        private readonly System.Threading.Timer m_checkBusyStatusTimer;

        internal CallController(PhoneNumberCache phoneNumberCache)
        {
            m_logger.Info("CallController()");

            // Created without a due time, so it does not fire until Change is called further down
            // or from Connect.
            m_checkBusyStatusTimer = new System.Threading.Timer(OnCheckBusyStatusTimerElapsed);

            m_phoneNumberCache = phoneNumberCache;
            // Subscribed before Connect so a cache that finishes initializing during or after
            // connection is forwarded to the resolver client.
            m_phoneNumberCache.PhoneNumberCacheInitialized += OnPhoneNumberCacheInitialized;
            m_watcher = new UccClientWatcher(true);
            m_watcher.UccClientRunningStateChanged += OnUccClientRunningStateChanged;

            // Reads the default calendar through the running Outlook session, so the add-in module
            // and its Outlook application must already exist when this controller is built.
            m_calendarFolder = (Folder)AddInModule.CurrentInstance.OutlookApp.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);
            var calendarItems = m_calendarFolder.Items;
            calendarItems.ItemAdd += Items_ItemAddOrChange;
            calendarItems.ItemChange += Items_ItemAddOrChange;
            calendarItems.ItemRemove += Items_ItemRemove;
            // The Items reference is stored here rather than left in a local variable, which keeps
            // the three event subscriptions above alive.
            m_subscribedItemCollections.Add(calendarItems);

            // Returns without doing anything when the UC client is not running; the keep-alive
            // timer started below retries every 10 s.
            Connect();

            m_keepAliveTimer.Interval = 10000;
            m_keepAliveTimer.Elapsed += KeepAliveTimerElapsed;
            m_keepAliveTimer.Start();

            // First busy-status evaluation 30 s after construction. If Connect has just scheduled
            // one for 5 s through CheckFreeBusyConditionDelayed, this call replaces that due time
            // with 30 s.
            m_checkBusyStatusTimer.Change(dueTime: 30000, period: Timeout.Infinite);
        }

        /// <summary>
        /// Runs the same probe-or-reconnect step as the keep-alive timer right away, instead of
        /// waiting up to 10 s for the next tick.
        /// </summary>
        private void OnUccClientRunningStateChanged(bool isRunning, EndpointAddress tcpEndpointAddress)
        {
            m_logger.Info($"{isRunning}, {tcpEndpointAddress}");
            HandleOnUccClientTimerElapsed();
        }

        private void OnCheckBusyStatusTimerElapsed(object sender)
        {
            CheckFreeBusyCondition();
        }

        /// <summary>
        /// Computes the current busy status and re-arms the one-shot timer. Each early return
        /// before the re-arm leaves the timer stopped, so polling resumes only when a calendar
        /// change, Connect or a connection-state update calls CheckFreeBusyConditionDelayed. A
        /// status change is sent to the server only when it differs from m_currentBusyStatus.
        /// </summary>
        private void CheckFreeBusyCondition()
        {
            try
            {
                if (!m_connectedToUcClient)
                    return;

                if(_uccCalendarStateApiClient == null)
                    return;

                if (!m_isClientInterestedInCalendarStatus)
                    return;

                var busyStatus = OlBusyStatus.olFree;
                var remainingDuration = TimeSpan.Zero;
                // Returns false when there is no calendar folder or the query itself failed; in
                // that case the timer is not re-armed.
                var hasCalendarData = GetFreeBusyInfoForDefaultCalendar(ref busyStatus, ref remainingDuration);
                if (!hasCalendarData)
                {
                    return;
                }

                if (busyStatus != OlBusyStatus.olFree && remainingDuration.TotalMinutes > 0)
                {
                    m_logger.Info(
                        "Retrieved Outlook busy state: {0} for remaining duration: {1}",
                        busyStatus,
                        remainingDuration);
                }

                // Default re-check after 1800 s (30 min). When the current meeting or the next
                // relevant one is less than 30 min away, wake 5 s after that point. Example:
                // remaining 12 min 30 s = 750 s gives 755 s, logged as "12:35".
                var nextInterval = 1800;
                if (remainingDuration.TotalMinutes > 0 && remainingDuration.TotalMinutes < 30)
                {
                    nextInterval = (int)remainingDuration.TotalSeconds + 5;
                }

                m_logger.Trace(
                    "Re-evaluate Outlook busy state in {0}:{1} minutes.",
                    nextInterval / 60,
                    nextInterval % 60);

                m_checkBusyStatusTimer?.Change(dueTime: nextInterval * 1000, period: Timeout.Infinite);

                // The comparison uses raw Outlook statuses. ConvertCalendarState maps olTentative
                // to Free, so a switch between olFree and olTentative still counts as a change and
                // sends Free for both old and new state.
                if (busyStatus == m_currentBusyStatus)
                {
                    // nothing changed => no further actions
                    return;
                }

                m_logger.Info(
                    "Current Outlook busy state changed: {0} -> {1}",
                    m_currentBusyStatus,
                    busyStatus);

                // The old state is converted before m_currentBusyStatus is overwritten, so the
                // server receives the previous and the new state as a pair.
                var lastState = ConvertCalendarState(m_currentBusyStatus);
                m_currentBusyStatus = busyStatus;

                if (!IsConnected())
                    return;

                if (_uccCalendarStateApiClient == null)
                {
                    return;
                }

                _uccCalendarStateApiClient.OfficeCalendarStateChanged(
                    lastState,
                    ConvertCalendarState(busyStatus),
                    "Cyteren.OutlookAddIn");
            }
            catch (CommunicationException ex)
            {
                m_logger.ErrorException("OfficeCalendarStateChanged threw an exception.", ex);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("OfficeCalendarStateChanged threw an exception.", ex);
            }
        }

        /// <summary>
        /// Searches the default calendar for the highest busy status among non-all-day appointments
        /// covering now, and for the time until it ends or until the next later appointment with a
        /// higher status. Callers pass olFree and TimeSpan.Zero; the ref values are only raised or
        /// shortened, never reset. Returns true whenever the query ran, even when it matched
        /// nothing or the iteration failed partway.
        /// </summary>
        private bool GetFreeBusyInfoForDefaultCalendar(
            ref OlBusyStatus maxBusyStatus,
            ref TimeSpan remainingDuration,
            bool filterAllDay = false)
        {
            if (this.m_calendarFolder == null)
            {
                return false;
            }

            try
            {
                var calendarFolderItems = this.m_calendarFolder?.Items;
                if (calendarFolderItems != null)
                {
                    // Expands recurring series into individual occurrences so each occurrence in
                    // the window is tested on its own start and end.
                    calendarFolderItems.IncludeRecurrences = true;

                    var currentLocalTimestamp = DateTime.Now;
                    var currentUtcTimestamp = currentLocalTimestamp.ToUniversalTime();
                    // Window example: at Wednesday 10:15 it runs from the previous Friday 00:00 (5
                    // days back, 30 with filterAllDay) to Thursday 00:00. The lookback catches
                    // appointments that began days ago and are still running.
                    var startTime = currentLocalTimestamp.Date.Subtract(new TimeSpan(filterAllDay ? 30 : 5, 0, 0, 0));
                    var endTime = currentLocalTimestamp.Date.Add(new TimeSpan(1, 0, 0, 0));

                    string allDay = filterAllDay ? "True" : "False";

                    // Dates are formatted with the current culture's general short pattern. With
                    // the default filterAllDay false, the filter keeps only entries whose
                    // AllDayEvent is False.
                    var restrictionString = "[Start] >= '" + startTime.ToString("g") + "' AND " + "[Start] <= '"
                                            + endTime.ToString("g") + "' AND [AllDayEvent] = " + allDay;
                    var restrictedItems = calendarFolderItems.Restrict(restrictionString);
                    // Sorting by start lets the loop stop at the first qualifying appointment that
                    // has not begun yet, since every later item starts even later.
                    restrictedItems.Sort("[Start]");

                    var count = 0;
                    try
                    {
                        // The foreach casts every item to AppointmentItem; any exception thrown
                        // while enumerating or casting is caught at the outer handler below, which
                        // keeps the values found so far.
                        foreach (AppointmentItem item in restrictedItems)
                        {
                            ++count;
                            DateTime start = DateTime.MaxValue;
                            TimeSpan timeUntilNextMeeting;

                            try
                            {
                                // The checks depend on OlBusyStatus ordering: olFree 0,
                                // olTentative 1, olBusy 2, olOutOfOffice 3, olWorkingElsewhere 4.
                                // Statuses above olOutOfOffice are skipped, and an item whose
                                // status is not higher than the current maximum is never read
                                // further, including olFree items when the maximum is still
                                // olFree.
                                var busyStatus = item.BusyStatus;

                                // we are only interested in olBusy, olOutOfOffice and olTentative
                                if (busyStatus > OlBusyStatus.olOutOfOffice)
                                {
                                    Marshal.ReleaseComObject(item);
                                    continue;
                                }

                                // shortcut: Don't need to access AppointmentItem.Start/End if busy status is lower or equal...
                                if (busyStatus <= maxBusyStatus)
                                {
                                    Marshal.ReleaseComObject(item);
                                    continue;
                                }

                                // ... than already found.
                                start = item.StartUTC;
                                DateTime endUtc = item.EndUTC;

                                // Both bounds are inclusive: an appointment ending exactly now
                                // still counts, with a remaining duration of zero.
                                if (busyStatus > maxBusyStatus && currentUtcTimestamp >= start
                                    && currentUtcTimestamp <= endUtc)
                                {
                                    maxBusyStatus = busyStatus;
                                    remainingDuration = endUtc - currentUtcTimestamp;

                                    m_logger.Info(
                                        "Outlook appointment with status: {0}, remaining duration: {1}",
                                        maxBusyStatus,
                                        remainingDuration);
                                }

                                Marshal.ReleaseComObject(item);
                            }
                            catch (Exception ex)
                            {
                                m_logger.ErrorException("Accessing calendar entry failed", ex);
                                break;
                            }

                            // break earlier if current timestamp is within meeting requested-olOutOfOffice has the maximum busy status
                            if (maxBusyStatus == OlBusyStatus.olOutOfOffice)
                            {
                                break;
                            }

                            // check for next appointment data if required
                            if (start > currentUtcTimestamp)
                            {
                                timeUntilNextMeeting = start - currentUtcTimestamp;

                                m_logger.Info(
                                    "Remaining duration till next Outlook appointment: {0}",
                                    timeUntilNextMeeting);

                                if (remainingDuration.TotalMilliseconds != 0 && timeUntilNextMeeting >= remainingDuration)
                                {
                                    break;
                                }

                                remainingDuration = timeUntilNextMeeting;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_logger.ErrorException("Caught exception in iteration", ex);
                    }

                    // Releasing the COM wrappers explicitly drops the Outlook references now
                    // rather than when the garbage collector gets to them.
                    Marshal.ReleaseComObject(restrictedItems);
                    restrictedItems = null;

                    Marshal.ReleaseComObject(calendarFolderItems);
                    calendarFolderItems = null;

                    m_logger.Trace($"Count accessed items: {count}");
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            return false;
        }

        /// <summary>
        /// Add, change and remove events all go through the 5 s delay. A burst of edits keeps
        /// pushing the due time back and ends in one evaluation.
        /// </summary>
        private void Items_ItemRemove()
        {
            CheckFreeBusyConditionDelayed();
        }

        private void Items_ItemAddOrChange(object item)
        {
            CheckFreeBusyConditionDelayed();
        }

        /// <summary>
        /// Also called after connecting and when calendar interest is confirmed, which restarts
        /// polling that an early return in CheckFreeBusyCondition had stopped.
        /// </summary>
        private void CheckFreeBusyConditionDelayed()
        {
            m_logger.Trace("");
            m_checkBusyStatusTimer?.Change(dueTime: 5000, period: Timeout.Infinite);
        }

        /// <summary>
        /// Forwards cache readiness to the UC client only while connected. If the cache becomes
        /// ready before a connection exists, Connect sends ResolverReady(true) itself once it
        /// connects.
        /// </summary>
        private void OnPhoneNumberCacheInitialized(bool initialized, bool synchronized, string statusText, string tooltip)
        {
            if (!IsConnected())
                return;

            if (m_uccContactResolverClient == null)
                return;

            try
            {
                m_isResolverReady = initialized;
                m_uccContactResolverClient.ResolverReady(initialized);
            }
            catch (CommunicationException ex)
            {
                m_logger.ErrorException("ResolverReady threw an exception.", ex);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("ResolverReady threw an exception.", ex);
            }
        }

        private void KeepAliveTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            HandleOnUccClientTimerElapsed();
        }

        /// <summary>
        /// When connected, probes the three callbacks. Success returns, while failure publishes
        /// Disconnected and falls through to Connect in the same tick. When not connected, every
        /// tick tries Connect, which returns early while the UC client is not running.
        /// </summary>
        private void HandleOnUccClientTimerElapsed()
        {
            lock (m_lock)
            {
                if (m_connectedToUcClient)
                {
                    m_connectedToUcClient = KeepAlive();

                    if (m_connectedToUcClient)
                        return;

                    m_logger.Info("Connection to UC Client lost");
                    ReceiveConnectionState(UccServerConnectionState.Disconnected);
                }

                // connect to UC Client
                Connect();
            }
        }

        /// <summary>
        /// Order matters: binding and endpoint, then the shared InstanceContext, the three callback
        /// clients, and callback registration. The connected flag is set next, and only then are
        /// culture, connection state, logging settings, resolver readiness and calendar interest
        /// pulled. Any exception clears the connected flag, and clients created before the failure
        /// remain in their fields.
        /// </summary>
        internal void Connect()
        {
            lock (m_lock)
            {
                try
                {
                    m_logger.Debug("");
                    if (!m_watcher.IsUccClientRunning)
                        return;

                    m_logger.Trace($"client running, {this.m_watcher.TcpEndpointAddress}");
                    // Without an address from the watcher, the previous binding and endpoint are
                    // reused, so a first attempt at this point passes null to the client
                    // constructors and fails into the catch below.
                    if (m_watcher.TcpEndpointAddress != null)
                    {
                        m_endpointAddress = m_watcher.TcpEndpointAddress;
                        // Transport security with Windows credentials: the channel is
                        // authenticated as the current Windows user.
                        m_binding = new NetTcpBinding
                                        {
                                            Security =
                                                {
                                                    Mode = SecurityMode.Transport,
                                                    Transport = { ClientCredentialType = TcpClientCredentialType.Windows }
                                                }
                                        };
                    }

                    m_ctx = new InstanceContext(this);

                    m_logger.Trace("Create UccServerConnectionClient");
                    m_uccServerConnection = new ConnectionApiClientBase(m_ctx, m_binding, m_endpointAddress);
                    // Runs before any callback is registered; if reading the telephony settings
                    // throws, the whole Connect fails and the connected flag stays false.
                    SetTelephonySettings();

                    m_logger.Trace("Create UccContactResolverClient");
                    m_uccContactResolverClient = new ContactResolverApiClientBase(m_ctx, m_binding, m_endpointAddress);

                    _uccCalendarStateApiClient = new CalendarStateApiClientBase(m_ctx, m_binding, m_endpointAddress);

                    m_logger.Trace("Register event callback");
                    m_uccServerConnection.RegisterCallback(4126);

                    m_logger.Trace("Register resolver callback");
                    m_uccContactResolverClient.RegisterResolverCallback("Cyteren.OutlookAddIn");

                    _uccCalendarStateApiClient.RegisterCalendarStateCallback("Cyteren.OutlookAddIn");

                    // Set before the remaining calls so that ReceiveConnectionState below can make
                    // IsConnected true. The catch blocks reset it if a later step throws.
                    m_connectedToUcClient = true;

                    var language = m_uccServerConnection.GetUiCulture();
                    m_logger.Trace($"Client culture: {language}");

                    if (!string.IsNullOrEmpty(language))
                    {
                        m_logger.Trace("Save client culture");
                        AddInModule.CurrentInstance.Settings.UiCulture = language;

                        try
                        {
                            m_logger.Trace("Apply client culture");
                            // CultureInfo throws for an unknown name, which is caught so the
                            // connection still completes. CurrentUICulture affects only the thread
                            // running Connect, which may be the constructor, the timer or the
                            // watcher thread.
                            OutlookAddInStrings.Culture = new System.Globalization.CultureInfo(language);
                            Thread.CurrentThread.CurrentUICulture = OutlookAddInStrings.Culture;
                            m_logger.Info(
                                "Changed Culture: {0}",
                                OutlookAddInStrings.Culture.TwoLetterISOLanguageName);
                        }
                        catch (Exception ex)
                        {
                            m_logger.ErrorException("", ex);
                        }
                    }

                    m_logger.Trace("Get connection state");
                    var uccConnectionState = m_uccServerConnection.ConnectionState();
                    m_logger.Trace("Connection state: {0}", uccConnectionState);
                    // Publishes the server state and, when it is Connected, already triggers the
                    // calendar-interest check, so that check runs again at the end of this method.
                    ReceiveConnectionState(uccConnectionState);

                    m_logger.Trace("Get log configuration");
                    var logLevel = m_uccServerConnection.GetLogLevel();
                    // The client's log level takes effect right away and is persisted, together
                    // with the archive file count, through StoreSettings.
                    NLogConfigurator.SetLogLevel(logLevel);
                    var maxCountArchiveFiles = m_uccServerConnection.GetMaxCountArchiveFiles();

                    m_logger.Trace("Apply log configuration");
                    AddInModule.CurrentInstance.Settings.MaxCountArchiveFiles = maxCountArchiveFiles;
                    AddInModule.CurrentInstance.Settings.LogLevel = logLevel;
                    AddInModule.CurrentInstance.StoreSettings();

                    // signal ready state if the resolver is ready   
                    if (m_phoneNumberCache.IsInitialized)
                    {
                        m_uccContactResolverClient.ResolverReady(true);
                    }

                    DetermineIfClientIsInterestedInCalendarStateAndTriggerRefresh();
                }
                catch (EndpointNotFoundException ex)
                {
                    m_connectedToUcClient = false;
                    m_logger.Warn("Endpoint not found.");
                    var inner = ex.InnerException;
                    if (inner != null) m_logger.WarnException("Inner exception", inner);
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("Connect failed", ex);
                    m_connectedToUcClient = false;
                    var inner = ex.InnerException;
                    if (inner != null) m_logger.InfoException("Inner exception", inner);
                }
            }
        }

        /// <summary>
        /// Uses a separate, short-lived telephony client on the current binding and endpoint; the
        /// three values overwrite the defaults or the values from the last line-config event.
        /// </summary>
        private void SetTelephonySettings()
        {
            m_logger.Trace("");

            var telephonyServiceApi = new TelephonyApiClient(m_binding, m_endpointAddress);
            CountryCode = telephonyServiceApi.GetCountryCode();
            AreaCode = telephonyServiceApi.GetAreaCode();
            InternalNumberLength = telephonyServiceApi.GetInternalNumberLength();
            m_logger.Trace(
                "Country code: {0}, area code: {1}, internal number lenght: {2}",
                CountryCode,
                AreaCode,
                InternalNumberLength);
        }

        /// <summary>
        /// Null until the first LineConfigChanged event; afterwards each event replaces it with a
        /// new list, which is empty when the event carries no ranges.
        /// </summary>
        internal List<UccLineConfigNumberRange> NumberRanges { get; private set; }

        /// <summary>
        /// Probes the server-connection, resolver and calendar-state callbacks in that order and
        /// stops at the first one that fails. It writes m_connectedToUcClient directly as well as
        /// returning the result. A missing resolver or calendar client counts as disconnected, and
        /// a FaultException or any other exception also counts as lost.
        /// </summary>
        private bool KeepAlive()
        {
            try
            {
                m_connectedToUcClient = m_uccServerConnection.IsCallbackRegistered();
                m_logger.Trace($"ServerConnection callback registered: {m_connectedToUcClient}");
            }
            catch (FaultException ex)
            {
                m_logger.Warn("Connection to client lost. " + ex.Message);
                m_connectedToUcClient = false;
            }
            catch (Exception ex)
            {
                m_logger.WarnException("Keep alive failed for connection callback", ex);
                m_connectedToUcClient = false;
            }

            if (!m_connectedToUcClient)
            {
                m_logger.Debug($"Connected to client: {m_connectedToUcClient}");
                return false;
            }

            try
            {
                m_connectedToUcClient = m_uccContactResolverClient != null
                                        && m_uccContactResolverClient.IsResolverCallbackRegistered();
                if (!m_connectedToUcClient)
                {
                    m_logger.Warn("Contact resolver callback not registered");
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Keep alive failed for resolver callback", ex);
                m_connectedToUcClient = false;
            }

            if (!m_connectedToUcClient)
            {
                return false;
            }

            try
            {
                m_connectedToUcClient = _uccCalendarStateApiClient != null
                                        && _uccCalendarStateApiClient.IsCalendarStateCallbackRegistered();
                if (!m_connectedToUcClient)
                {
                    m_logger.Warn("Contact calendar state callback not registered");
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Keep alive failed for calendar state callback", ex);
                m_connectedToUcClient = false;
            }

            m_logger.Trace($"Connected to client: {m_connectedToUcClient}");
            return m_connectedToUcClient;
        }

        /// <summary>
        /// Both conditions are needed: the callbacks registered by this side and the server
        /// reporting Connected.
        /// </summary>
        internal bool IsConnected()
        {
            return m_connectedToUcClient && m_connectionState == UccServerConnectionState.Connected;
        }

        /// <summary>
        /// PlaceCallAsync, EndCallAsync and GetCallListAsync only enqueue the real call through
        /// EnqueueSequentialAction under a label and return immediately.
        /// </summary>
        internal void PlaceCallAsync(string number)
        {
            EnqueueSequentialAction(
                () => {PlaceCall(number);},
                "PlaceCallAsync");
        }

        /// <summary>
        /// Rejects the request when not connected. The lambda builds a new telephony client on each
        /// attempt, so a retry after TryExecute's reconnect uses the refreshed binding and
        /// endpoint; the number is sent unchanged and tagged with the ExchangeCalendar source.
        /// </summary>
        internal void PlaceCall(string number)
        {
            m_logger.Info("Place call to {0}", number);

            if (!IsConnected())
            {
                m_logger.Error("PlaceCall failed - not connected");
                return;
            }

            if (!TryExecute(
                () =>
                {
                    var telephonyServiceApi = new TelephonyApiClient(m_binding, m_endpointAddress);
                    telephonyServiceApi.PlaceCallEx(number, UccPhoneNumberSource.ExchangeCalendar);
                },
                out var exception))
            {
                m_logger.ErrorException("AcceptCall threw an exception.", exception);
            }
        }

        internal void EndCallAsync(string callId)
        {
            EnqueueSequentialAction(
                () => {EndCall(callId);},
                "EndCallAsync");
        }

        private void EndCall(string callId)
        {
            m_logger.Info("EndCall {0} ", callId);
            if (!IsConnected())
            {
                m_logger.Error("HangUpCall failed - not connected");
                return;
            }

            if (!TryExecute(
                () =>
                {
                    var telephonyServiceApi = new TelephonyApiClient(m_binding, m_endpointAddress);
                    telephonyServiceApi.HangupCall(callId);
                },
                out var exception))
            {
                m_logger.ErrorException("HangUpCall threw an exception.", exception);
            }
        }

        internal void GetCallListAsync(int maxCount, bool showGroupCalls, bool isManualRequest)
        {
            EnqueueSequentialAction(
                () => {GetCallList(maxCount, showGroupCalls, isManualRequest);},
                "GetCallListAsync");
        }

        /// <summary>
        /// Only starts the request; a fresh GUID is passed each time, and the entries arrive later
        /// as a RedialListUpdated event that HandleUccEvent turns into NewCdrEntries.
        /// </summary>
        private void GetCallList(int maxCount, bool showGroupCalls, bool isManualRequest)
        {
            m_logger.Info("GetCallList");

            if (!IsConnected())
            {
                m_logger.Trace("GetCallList failed - not connected");
                return;
            }

            if (!TryExecute(
                () =>
                {
                    var callListService = new CallListApiClient(m_binding, m_endpointAddress);
                    callListService.RequestCallProtocolAsync(
                        maxCount,
                        showGroupCalls,
                        true,
                        Guid.NewGuid().ToString(),
                        isManualRequest);
                },
                out var exception))
            {
                m_logger.ErrorException("GetCallList threw an exception.", exception);
            }
        }

        /// <summary>
        /// Entry point for server events on the duplex channel; it only logs and hands the event to
        /// EnqueueSequentialAction.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent)
        {
            m_logger.Info("Received UccEvent");

            EnqueueSequentialAction(() => {HandleUccEvent(uccEvent);}, "OnUccEvent");
        }

        /// <summary>
        /// The first four cases cast directly and expect the object to match its EventType.
        /// CdrListUpdated, RedialListUpdated and LineConfigChanged use as-casts, and the first two
        /// skip a mismatched object. Event types without a case are ignored.
        /// </summary>
        private void HandleUccEvent(UccEventBase uccEvent)
        {
            m_logger.Trace("");

            switch (uccEvent.EventType)
            {
                case UccEventType.ConnectionStateChanged:
                    var connectionStateEvent = (UccServerConnectionStateEvent)uccEvent;
                    ReceiveConnectionState(connectionStateEvent.ConnectionState);
                    break;
                case UccEventType.NewCall:
                    var newCallEvent = (UccNewCallEvent)uccEvent;
                    OnNewCall(newCallEvent.CallEventParams);
                    break;
                case UccEventType.CallRemoved:
                    var callRemovedEvent = (UccCallRemovedEvent)uccEvent;
                    OnCallRemoved(callRemovedEvent.CallId);
                    break;
                case UccEventType.CallStateChanged:
                    var callStateChangedEvent = (UccCallStateChangedEvent)uccEvent;
                    OnCallStateChanged(callStateChangedEvent.CallEventParams);
                    break;
                case UccEventType.CdrListUpdated:
                    var cdrListChangedEvent = uccEvent as UccCdrListChangedEvent;

                    // One update can carry both a new entry and deleted ids; both events are
                    // raised, the new entry first.
                    if (cdrListChangedEvent?.NewEntry != null)
                        OnNewCallListEntry(cdrListChangedEvent.NewEntry);

                    if (cdrListChangedEvent?.DeletedEntryIds != null)
                        OnCallListEntriesDeleted(cdrListChangedEvent.DeletedEntryIds);

                    break;
                case UccEventType.RedialListUpdated:
                    var redialListChangedEvent = uccEvent as UccRedialListChangedEvent;

                    if (redialListChangedEvent == null)
                        return;

                    // ToList copies the entries into a new list that is handed to subscribers
                    // along with the more-data flag.
                    OnReceivedCallProtocol(
                        redialListChangedEvent.CallListEntries.ToList(),
                        redialListChangedEvent.MoreDataAvailable);
                    break;

                case UccEventType.ClientSettingsChanged:

                    OnClientSettingsChanged();
                    break;
                case UccEventType.LineConfigChanged:

                    ReceiveLineConfigChanged(uccEvent as UccLineConfigChangedEvent);
                    break;
            }
        }

        /// <summary>
        /// The state is stored before ConnectionStateChanged fires, so handlers calling IsConnected
        /// already see the new value. Only Connected triggers the calendar-interest refresh.
        /// </summary>
        private void ReceiveConnectionState(UccServerConnectionState connectionState)
        {
            m_logger.Info($"Connection state: {connectionState}");

            m_connectionState = connectionState;
            ConnectionStateChanged?.Invoke(connectionState == UccServerConnectionState.Connected);

            if (connectionState != UccServerConnectionState.Connected) return;

            DetermineIfClientIsInterestedInCalendarStateAndTriggerRefresh();
        }

        /// <summary>
        /// Overwrites the telephony values that SetTelephonySettings read during Connect and copies
        /// the ranges into a new list before notifying listeners.
        /// </summary>
        private void ReceiveLineConfigChanged(UccLineConfigChangedEvent lineConfigChangedEvent)
        {
            m_logger.Debug("");

            CountryCode = lineConfigChangedEvent.CountryCode;
            AreaCode = lineConfigChangedEvent.AreaCode;
            InternalNumberLength = lineConfigChangedEvent.InternalNumberLength;

            List<UccLineConfigNumberRange> numberRanges = new List<UccLineConfigNumberRange>();
            if (lineConfigChangedEvent.NumberRanges != null)
            {
                foreach (var range in lineConfigChangedEvent.NumberRanges)
                {
                    numberRanges.Add(range);
                }
            }
            this.NumberRanges = numberRanges;
            OnLineConfigChanged();
        }

        private void OnLineConfigChanged()
        {
            LineConfigChanged?.Invoke();
        }

        private void OnNewCall(UccCall call)
        {
            m_logger.Info($"{call.UciCallId}, {call.CallState}");
            NewCall?.Invoke(call);
        }

        private void OnCallStateChanged(UccCall call)
        {
            m_logger.Info($"{call.UciCallId}, {call.CallState}");
            CallStateChanged?.Invoke(call);
        }

        private void OnCallRemoved(string callId)
        {
            m_logger.Info(callId ?? "");
            CallRemoved?.Invoke(callId);
        }

        private void OnNewCallListEntry(UccCallListEntry callListEntry)
        {
            m_logger.Trace("");
            NewCdrEntry?.Invoke(callListEntry);
        }

        private void OnCallListEntriesDeleted(IEnumerable<string> deletedEntryIds)
        {
            m_logger.Trace("");
            DeletedCdrEntries?.Invoke(deletedEntryIds);
        }

        private void OnReceivedCallProtocol(List<UccCallListEntry> callListEntries, bool moreDataAvailable)
        {
            m_logger.Trace("");
            NewCdrEntries?.Invoke(callListEntries, moreDataAvailable);
        }

        /// <summary>
        /// Close(false) returns immediately, so the finalizer only logs; the calendar handlers are
        /// detached only through Dispose.
        /// </summary>
        ~CallController()
        {
            m_logger.Info("~CallController");
            Close(false);
        }

        /// <summary>
        /// With disposing true, detaches all three handlers from each stored Items object, then
        /// drops those references and the calendar folder.
        /// </summary>
        private void Close(bool disposing)
        {
            if (!disposing)
                return;

            foreach (var items in m_subscribedItemCollections)
            {
                items.ItemAdd -= Items_ItemAddOrChange;
                items.ItemChange -= Items_ItemAddOrChange;
                items.ItemRemove -= Items_ItemRemove;
            }

            m_subscribedItemCollections.Clear();
            m_calendarFolder = null;
        }

        /// <summary>
        /// The base processor is disposed first, then the watcher so no further running-state
        /// events start a reconnect. After that come the calendar handlers and both timers.
        /// SuppressFinalize skips the finalizer that would otherwise only log.
        /// </summary>
        public void Dispose()
        {
            m_logger.Info("");

            base.Dispose();

            m_watcher.Dispose();
            Close(true);
            m_keepAliveTimer.Dispose();
            m_checkBusyStatusTimer.Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Up to three attempts to read the new settings. Attempt 0 uses the current connection,
        /// attempt 1 replaces only the server-connection client on the same context, and attempt 2
        /// runs a full Connect. Any exception moves to the next attempt and success breaks out.
        /// After the third failure the change is only logged.
        /// </summary>
        private void OnClientSettingsChanged()
        {
            m_logger.Trace("");

            for (var i = 0; i < 3; i++)
            {
                try
                {
                    if (i == 1)
                    {
                        m_logger.Info("Create UccSoftPhoneClient");
                        m_uccServerConnection = new ConnectionApiClientBase(m_ctx, m_binding, m_endpointAddress);
                    }
                    else if (i == 2)
                    {
                        m_logger.Warn("Communication error. Try reconnect");
                        // Connect swallows its own exceptions, so this attempt continues with
                        // whichever server-connection client is then assigned.
                        Connect();
                    }

                    var logLevel = m_uccServerConnection.GetLogLevel();
                    NLogConfigurator.SetLogLevel(logLevel);
                    AddInModule.CurrentInstance.Settings.LogLevel = logLevel;
                    var maxCountArchiveFiles = m_uccServerConnection.GetMaxCountArchiveFiles();
                    AddInModule.CurrentInstance.Settings.MaxCountArchiveFiles = maxCountArchiveFiles;

                    var language = m_uccServerConnection.GetUiCulture();
                    m_logger.Trace($"Client culture: {language}");

                    if (!string.IsNullOrEmpty(language))
                    {
                        AddInModule.CurrentInstance.Settings.UiCulture = language;

                        try
                        {
                            OutlookAddInStrings.Culture = new System.Globalization.CultureInfo(language);
                            Thread.CurrentThread.CurrentUICulture = OutlookAddInStrings.Culture;
                        }
                        catch (Exception ex)
                        {
                            m_logger.ErrorException("", ex);
                        }
                    }

                    // Stored once, after log level, archive count and culture have all been
                    // updated, then listeners are told.
                    AddInModule.CurrentInstance.StoreSettings();

                    ClientSettingsChanged?.Invoke();

                    // trigger a calendar refresh in case Outlook calendar should be used as CalendarState source instead of Lync status
                    DetermineIfClientIsInterestedInCalendarStateAndTriggerRefresh();
                }
                catch (CommunicationException ex)
                {
                    if (i == 0)
                    {
                        m_logger.Trace("WCF connection timed out. Reconnect interface.");
                    }
                    else
                    {
                        m_logger.ErrorException("", ex);
                    }

                    continue;
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("", ex);
                    continue;
                }

                break;
            }
        }

        /// <summary>
        /// Asks the server whether it wants calendar state; a missing calendar client counts as not
        /// interested. When not interested and the cached status is non-free, it resets the cache
        /// to olFree and notifies the server, so when interest returns the next busy appointment is
        /// reported as a change. When interested, it schedules an evaluation in 5 s.
        /// </summary>
        private void DetermineIfClientIsInterestedInCalendarStateAndTriggerRefresh()
        {
            try
            {
                m_isClientInterestedInCalendarStatus =
                    _uccCalendarStateApiClient != null
                    && _uccCalendarStateApiClient.IsClientInterestedInCalendarState();
                if (!m_isClientInterestedInCalendarStatus)
                {
                    if (m_currentBusyStatus == OlBusyStatus.olFree)
                    {
                        // nothing to do - we are already in free state
                        return;
                    }

                    m_currentBusyStatus = OlBusyStatus.olFree;
                    _uccCalendarStateApiClient?.OfficeCalendarStateChanged(
                        UccOfficeCalendarState.Free,
                        ConvertCalendarState(m_currentBusyStatus),
                        "Cyteren.OutlookAddIn");

                    return;
                }

                CheckFreeBusyConditionDelayed();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetLogLevel threw an exception.", ex);
            }
        }

        /// <summary>
        /// Server callback for number lookup; returns null when the cache has no match for the
        /// number.
        /// </summary>
        public UccResolvedContact ResolveNumberToName(string number)
        {
            if (!m_phoneNumberCache.GetContactForNumber(number, null, out _, out var resolvedContact, true))
                return null;

            return resolvedContact;
        }

        /// <summary>
        /// Returns null, not an empty array, when the cache search does not succeed.
        /// </summary>
        public UccResolvedContact[] FindContactsByName(string searchString)
        {
            if (m_phoneNumberCache.GetContactsForSearchString(out var contacts, searchString))
            {
                return contacts;
            }

            return null;
        }

        /// <summary>
        /// Reads the cache's own state directly, so the answer holds even before any ResolverReady
        /// call reached the server.
        /// </summary>
        public bool IsResolverReady()
        {
            return m_phoneNumberCache.IsInitialized;
        }

        /// <summary>
        /// Only olBusy and olOutOfOffice map to non-free states; olTentative, olWorkingElsewhere
        /// and anything else fall to the default branch and become Free.
        /// </summary>
        private UccOfficeCalendarState ConvertCalendarState(OlBusyStatus olBusyStatus)
        {
            switch (olBusyStatus)
            {
                case OlBusyStatus.olBusy:
                    return UccOfficeCalendarState.Busy;
                case OlBusyStatus.olOutOfOffice:
                    return UccOfficeCalendarState.Away;
                case OlBusyStatus.olFree:
                default:
                    return UccOfficeCalendarState.Free;
            }
        }

        /// <summary>
        /// Returns the last evaluated status without querying the calendar again, so it can lag up
        /// to the current timer interval.
        /// </summary>
        public UccOfficeCalendarState GetOfficeCalendarState()
        {
            return ConvertCalendarState(m_currentBusyStatus);
        }

        /// <summary>
        /// Always returns a list, never null: it is empty when disconnected, when the search fails
        /// or when the result has no function keys.
        /// </summary>
        internal async Task<List<UccFunctionKey>> SearchInBusyLampFieldsFunctionKeys(string searchString)
        {
            var uccFunctionKeys = new List<UccFunctionKey>();
            if (!IsConnected())
            {
                m_logger.Trace("Search in BLFs failed - not connected");
                return uccFunctionKeys;
            }

            var (succeeded, functionKeysArray, exception) = await this.TryExecuteAsync(
                async () =>
                    {
                        var searchService = new SearchApiClient(m_binding, m_endpointAddress);
                        var blfSearchResult = await searchService.SearchFunctionKeysAsync(searchString, false);
                        return blfSearchResult?.FunctionKeys;
                    });

            if (succeeded)
                uccFunctionKeys.AddRange(functionKeysArray ?? new UccFunctionKey[0]);
            else
                m_logger.ErrorException("SearchFunctionKeys threw an exception.", exception);

            return uccFunctionKeys;
        }

        /// <summary>
        /// At most two attempts. Only a CommunicationException on the first attempt leads to a
        /// retry, preceded by Connect; any other exception, or a second CommunicationException,
        /// returns false with that exception and the result at its default. Example: attempt 0
        /// throws, tryCount becomes 1, Connect runs, and the action is awaited again.
        /// </summary>
        private async Task<Tuple<bool, T, Exception>> TryExecuteAsync<T>(Func<Task<T>> action)
        {
            T result = default;

            var tryCount = 0;
            while (tryCount <= 1)
            {
                try
                {
                    if (tryCount >= 1)
                        Connect();

                    result = await action();
                }
                catch (CommunicationException ex)
                {
                    if (tryCount == 0)
                    {
                        m_logger.Trace("WCF connection timed out. Reconnect.");
                    }
                    else
                    {
                        return new Tuple<bool, T, Exception>(false, result, ex);
                    }

                    tryCount += 1;
                    continue;
                }
                catch (Exception ex)
                {
                    return new Tuple<bool, T, Exception>(false, result, ex);
                }

                break;
            }

            return new Tuple<bool, T, Exception>(true, result, null);
        }

        /// <summary>
        /// Synchronous twin of TryExecuteAsync with the same two-attempt rule: the second attempt
        /// runs only after a CommunicationException and always reconnects first; the final failure
        /// is returned through exception.
        /// </summary>
        private bool TryExecute(Action action, out Exception exception)
        {
            exception = null;

            var tryCount = 0;
            while (tryCount <= 1)
            {
                try
                {
                    if (tryCount >= 1)
                        Connect();

                    action();
                }
                catch (CommunicationException ex)
                {
                    if (tryCount == 0)
                    {
                        m_logger.Trace("WCF connection timed out. Reconnect.");
                    }
                    else
                    {
                        exception = ex;
                        return false;
                    }

                    tryCount += 1;
                    continue;
                }
                catch (Exception ex)
                {
                    exception = ex;
                    return false;
                }

                break;
            }

            return true;
        }
    }
}
