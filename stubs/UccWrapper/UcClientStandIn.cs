// Stand-in for the UC client (the telephony client the add-in talks to): an in-process service behind the UccWrapper
// clients. It keeps its own settings, registered callbacks, function keys, active calls and call history, and sends its
// events to the registered callbacks on its own thread, one after another, as WCF callbacks would arrive.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using UccWrapper.UccWcfService;

namespace UccWrapper
{
    /// <summary>
    /// Serves the UC client inside this process, with no socket. Start files the instance in a
    /// static table under its endpoint URI, and Find gives it back for that address or throws
    /// EndpointNotFoundException when none is filed. Calls, history, function keys and settings
    /// live only in memory and are lost when the process ends.
    /// </summary>
    public class UcClientStandIn
    {
        private class ActiveCall
        {
            public UccCall Call;
            public DateTime Started = DateTime.Now;
            public DateTime? ConnectedAt;
        }

        private static readonly Dictionary<string, UcClientStandIn> s_endpoints = new Dictionary<string, UcClientStandIn>();

        /// <summary>The last started UC client that still runs; the watcher reports it.</summary>
        internal static UcClientStandIn Running { get; private set; }

        internal static event Action<bool, EndpointAddress> RunningStateChanged;

        private readonly object m_lock = new object();
        private Task m_delivery = Task.CompletedTask;
        private readonly Dictionary<ConnectionApiCallback, int> m_eventCallbacks = new Dictionary<ConnectionApiCallback, int>();
        private readonly Dictionary<ContactResolverApiCallback, string> m_resolverCallbacks = new Dictionary<ContactResolverApiCallback, string>();
        private readonly Dictionary<CalendarStateApiCallback, string> m_calendarCallbacks = new Dictionary<CalendarStateApiCallback, string>();
        private readonly List<ActiveCall> m_calls = new List<ActiveCall>();
        private readonly List<UccCallListEntry> m_history = new List<UccCallListEntry>();
        private readonly List<UccFunctionKey> m_functionKeys = new List<UccFunctionKey>();
        private int m_lastId;
        private string m_sentCalendarState = "none";

        public UcClientStandIn(int port = 8732)
        {
            // Nothing listens on this net.tcp address; it is only the key under which Start and
            // Find keep the instance.
            EndpointAddress = new EndpointAddress($"net.tcp://localhost:{port}/UccService");
        }

        public EndpointAddress EndpointAddress { get; }

        internal string UiCulture { get; private set; } = CultureInfo.CurrentUICulture.Name;
        internal int LogLevel { get; private set; } = 3;
        internal int MaxCountArchiveFiles { get; private set; } = 5;
        internal string CountryCode { get; private set; } = "49";
        internal string AreaCode { get; private set; } = "721";
        internal int InternalNumberLength { get; private set; } = 3;
        internal UccServerConnectionState ServerConnectionState { get; private set; } = UccServerConnectionState.Connected;
        internal bool UseOfficeCalendarState { get; private set; } = true;
        internal bool ResolverReady { get; set; }

        public void Start()
        {
            lock (s_endpoints)
            {
                s_endpoints[EndpointAddress.Uri.ToString()] = this;
                Running = this;
            }
            Post(() => RunningStateChanged?.Invoke(true, EndpointAddress));
        }

        /// <summary>Like the UC client process ending: it stops listening and forgets the registered callbacks and the resolver state.</summary>
        public void Stop()
        {
            lock (s_endpoints)
            {
                s_endpoints.Remove(EndpointAddress.Uri.ToString());
                if (Running == this)
                    Running = null;
            }
            lock (m_lock)
            {
                m_eventCallbacks.Clear();
                m_resolverCallbacks.Clear();
                m_calendarCallbacks.Clear();
                ResolverReady = false;
            }
            Post(() => RunningStateChanged?.Invoke(false, EndpointAddress));
        }

        internal static UcClientStandIn Find(EndpointAddress address)
        {
            lock (s_endpoints)
            {
                if (address != null && s_endpoints.TryGetValue(address.Uri.ToString(), out var client))
                    return client;
            }
            throw new EndpointNotFoundException($"There was no endpoint listening at {address?.Uri} that could accept the message.");
        }

        internal void RegisterCallback(ConnectionApiCallback callback, int eventMask) { lock (m_lock) m_eventCallbacks[callback] = eventMask; }
        internal void RegisterCallback(ContactResolverApiCallback callback, string clientName) { lock (m_lock) m_resolverCallbacks[callback] = clientName; }
        internal void RegisterCallback(CalendarStateApiCallback callback, string clientName) { lock (m_lock) m_calendarCallbacks[callback] = clientName; }
        internal bool IsRegistered(ConnectionApiCallback callback) { lock (m_lock) return m_eventCallbacks.ContainsKey(callback); }
        internal bool IsRegistered(ContactResolverApiCallback callback) { lock (m_lock) return m_resolverCallbacks.ContainsKey(callback); }
        internal bool IsRegistered(CalendarStateApiCallback callback) { lock (m_lock) return m_calendarCallbacks.ContainsKey(callback); }

        internal void OfficeCalendarStateChanged(UccOfficeCalendarState oldState, UccOfficeCalendarState newState, string source)
        {
            lock (m_lock) m_sentCalendarState = $"{oldState} -> {newState} (from {source})";
        }

        internal UccCall PlaceCall(string number, bool isCaller, string name)
        {
            var call = new UccCall
            {
                UciCallId = (++m_lastId).ToString(),
                CallState = isCaller ? UccCallState.Dialing : UccCallState.Ringing,
                IsCaller = isCaller,
                IsInternalCall = number.Length <= InternalNumberLength,
                PeerNumberOutlook = number,
                PeerName = name ?? string.Empty
            };
            lock (m_lock) m_calls.Add(new ActiveCall { Call = call });
            Send(new UccNewCallEvent { CallEventParams = Copy(call) });
            if (isCaller)
                SetCallState(call.UciCallId, UccCallState.Ringing);
            return call;
        }

        internal bool SetCallState(string callId, UccCallState state)
        {
            UccCall copy;
            lock (m_lock)
            {
                var active = m_calls.FirstOrDefault(c => c.Call.UciCallId == callId);
                if (active == null)
                    return false;
                active.Call.CallState = state;
                if (state == UccCallState.Connected && active.ConnectedAt == null)
                    active.ConnectedAt = DateTime.Now;
                copy = Copy(active.Call);
            }
            Send(new UccCallStateChangedEvent { CallEventParams = copy });
            return true;
        }

        internal bool HangupCall(string callId)
        {
            UccCallListEntry entry;
            lock (m_lock)
            {
                var active = m_calls.FirstOrDefault(c => c.Call.UciCallId == callId);
                if (active == null)
                    return false;
                m_calls.Remove(active);
                entry = new UccCallListEntry
                {
                    Id = callId,
                    PhoneNumber = active.Call.PeerNumberOutlook,
                    Name = active.Call.PeerName,
                    Timestamp = active.Started,
                    Duration = active.ConnectedAt.HasValue ? DateTime.Now - active.ConnectedAt.Value : TimeSpan.Zero,
                    GroupName = string.Empty,
                    Inbound = !active.Call.IsCaller,
                    CallResult = active.ConnectedAt.HasValue ? UccCdrCallResult.Connected : UccCdrCallResult.NotConnected
                };
                m_history.Insert(0, entry);
            }
            Send(new UccCallRemovedEvent { CallId = callId });
            Send(new UccCdrListChangedEvent { NewEntry = entry });
            return true;
        }

        internal void RequestCallProtocol(int maxCount, bool showGroupCalls)
        {
            var answer = new UccRedialListChangedEvent();
            lock (m_lock)
            {
                var entries = m_history.Where(e => showGroupCalls || string.IsNullOrEmpty(e.GroupName)).ToList();
                answer.CallListEntries = entries.Take(maxCount).ToArray();
                answer.MoreDataAvailable = entries.Count > maxCount;
            }
            Send(answer);
        }

        internal UccFunctionKeySearchResult SearchFunctionKeys(string searchString, bool exactMatch)
        {
            bool Matches(string text) => exactMatch
                ? string.Equals(text, searchString, StringComparison.OrdinalIgnoreCase)
                : text.IndexOf(searchString, StringComparison.OrdinalIgnoreCase) >= 0;
            lock (m_lock)
                return new UccFunctionKeySearchResult { FunctionKeys = m_functionKeys.Where(k => Matches(k.Name) || Matches(k.Number)).ToArray() };
        }

        private static UccCall Copy(UccCall call) => new UccCall
        {
            UciCallId = call.UciCallId,
            CallState = call.CallState,
            IsCaller = call.IsCaller,
            IsInternalCall = call.IsInternalCall,
            PeerNumberOutlook = call.PeerNumberOutlook,
            PeerName = call.PeerName
        };

        private void Send(UccEventBase uccEvent)
        {
            ConnectionApiCallback[] callbacks;
            lock (m_lock) callbacks = m_eventCallbacks.Keys.ToArray();
            Post(() =>
            {
                foreach (var callback in callbacks)
                    callback.OnUccEvent(uccEvent);
            });
        }

        private void Post(Action action)
        {
            lock (m_lock) m_delivery = m_delivery.ContinueWith(_ => action(), TaskScheduler.Default);
        }

        /// <summary>Asks the add-in through the first registered callback, from another thread as the service would.</summary>
        private T Ask<TCallback, T>(Dictionary<TCallback, string> callbacks, Func<TCallback, T> question)
        {
            TCallback callback;
            lock (m_lock) callback = callbacks.Keys.FirstOrDefault();
            if (callback == null)
                throw new InvalidOperationException("no callback registered");
            return Task.Run(() => question(callback)).Result;
        }

        private static string Describe(UccResolvedContact contact) =>
            contact == null ? "no match" : $"{contact.Name} ({contact.CompanyName}) {contact.Number} [{contact.NumberType}]";

        /// <summary>The host example's commands for the UC client; false for a line that is not one of them.</summary>
        public bool HandleCommand(string line, TextWriter output)
        {
            var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var rest = string.Join(" ", words.Skip(1));
            try
            {
                switch (words.Length == 0 ? string.Empty : words[0].ToLowerInvariant())
                {
                    case "incoming" when words.Length > 1:
                        var call = PlaceCall(words[1], false, words.Length > 2 ? string.Join(" ", words.Skip(2)) : null);
                        output.WriteLine($"UC: incoming call {call.UciCallId} from {call.PeerNumberOutlook}");
                        return true;
                    case "connect" when words.Length == 2:
                        output.WriteLine(SetCallState(words[1], UccCallState.Connected) ? $"UC: call {words[1]} connected" : $"UC: no call {words[1]}");
                        return true;
                    case "hangup" when words.Length == 2:
                        output.WriteLine(HangupCall(words[1]) ? $"UC: call {words[1]} ended" : $"UC: no call {words[1]}");
                        return true;
                    case "calls" when words.Length == 1:
                        lock (m_lock)
                        {
                            foreach (var active in m_calls)
                                output.WriteLine($"UC: call {active.Call.UciCallId} {(active.Call.IsCaller ? "to" : "from")} {active.Call.PeerNumberOutlook} {active.Call.PeerName} {active.Call.CallState}");
                            foreach (var entry in m_history)
                                output.WriteLine($"UC: history {entry.Id} {(entry.Inbound ? "from" : "to")} {entry.PhoneNumber} {entry.Timestamp:g} {entry.Duration:hh\\:mm\\:ss} {entry.CallResult}");
                        }
                        return true;
                    case "resolve" when words.Length > 1:
                        output.WriteLine("UC: resolved " + Describe(Ask(m_resolverCallbacks, c => c.ResolveNumberToName(rest))));
                        return true;
                    case "find" when words.Length > 1:
                        var contacts = Ask(m_resolverCallbacks, c => c.FindContactsByName(rest)) ?? new UccResolvedContact[0];
                        output.WriteLine($"UC: found {contacts.Length}");
                        foreach (var contact in contacts)
                            output.WriteLine("UC:   " + Describe(contact));
                        return true;
                    case "calendar" when words.Length == 1:
                        lock (m_lock) output.WriteLine($"UC: calendar state sent: {m_sentCalendarState}");
                        output.WriteLine($"UC: calendar state asked: {Ask(m_calendarCallbacks, c => c.GetOfficeCalendarState())}");
                        return true;
                    case "callbacks" when words.Length == 1:
                        lock (m_lock)
                        {
                            foreach (var callback in m_eventCallbacks)
                                output.WriteLine($"UC: event callback {callback.Key.GetType().Name}, mask {callback.Value}");
                            foreach (var callback in m_resolverCallbacks)
                                output.WriteLine($"UC: resolver callback {callback.Key.GetType().Name}, {callback.Value}");
                            foreach (var callback in m_calendarCallbacks)
                                output.WriteLine($"UC: calendar callback {callback.Key.GetType().Name}, {callback.Value}");
                        }
                        output.WriteLine($"UC: resolver ready reported: {ResolverReady}");
                        if (m_resolverCallbacks.Count > 0)
                            output.WriteLine($"UC: resolver ready asked: {Ask(m_resolverCallbacks, c => c.IsResolverReady())}");
                        return true;
                    case "settings" when words.Length > 1 && words[1] == "change":
                        return ChangeSettings(words, output);
                    case "lineconfig" when words.Length > 1 && words[1] == "change":
                        if (words.Length > 4)
                        {
                            CountryCode = words[2];
                            AreaCode = words[3];
                            InternalNumberLength = int.Parse(words[4]);
                        }
                        Send(new UccLineConfigChangedEvent
                        {
                            CountryCode = CountryCode,
                            AreaCode = AreaCode,
                            InternalNumberLength = InternalNumberLength,
                            NumberRanges = words.Skip(5).Select(r => r.Split('-')).Select(r => new UccLineConfigNumberRange { From = r[0], To = r[r.Length - 1] }).ToArray()
                        });
                        output.WriteLine($"UC: line config sent: country {CountryCode}, area {AreaCode}, internal length {InternalNumberLength}");
                        return true;
                    case "uc" when words.Length == 2 && words[1] == "start":
                        Start();
                        output.WriteLine($"UC: client running at {EndpointAddress.Uri}");
                        return true;
                    case "uc" when words.Length == 2 && words[1] == "stop":
                        Stop();
                        output.WriteLine("UC: client stopped");
                        return true;
                    case "key" when words.Length > 3 && words[1] == "add":
                        lock (m_lock) m_functionKeys.Add(new UccFunctionKey { Name = string.Join(" ", words.Skip(2).Take(words.Length - 3)), Number = words.Last() });
                        output.WriteLine($"UC: function key added: {words.Last()}");
                        return true;
                    case "cdr" when words.Length == 3 && words[1] == "delete":
                        lock (m_lock) m_history.RemoveAll(e => e.Id == words[2]);
                        Send(new UccCdrListChangedEvent { DeletedEntryIds = new[] { words[2] } });
                        output.WriteLine($"UC: call list entry {words[2]} deleted");
                        return true;
                }
            }
            catch (Exception ex)
            {
                output.WriteLine("UC: failed: " + (ex.InnerException ?? ex).Message);
                return true;
            }
            return false;
        }

        /// <summary>settings change [culture|loglevel|archives|calendar|state value]: changes one setting (if given) and tells the add-in.</summary>
        private bool ChangeSettings(string[] words, TextWriter output)
        {
            var value = words.Length > 3 ? words[3] : null;
            switch (words.Length > 2 ? words[2] : null)
            {
                case null: break;
                case "culture": UiCulture = value; break;
                case "loglevel": LogLevel = int.Parse(value); break;
                case "archives": MaxCountArchiveFiles = int.Parse(value); break;
                case "calendar": UseOfficeCalendarState = bool.Parse(value); break;
                case "state":
                    ServerConnectionState = (UccServerConnectionState)Enum.Parse(typeof(UccServerConnectionState), value, true);
                    Send(new UccServerConnectionStateEvent { ConnectionState = ServerConnectionState });
                    output.WriteLine($"UC: server connection state sent: {ServerConnectionState}");
                    return true;
                default: return false;
            }
            Send(new UccClientSettingsChangedEvent());
            output.WriteLine($"UC: settings changed sent (culture {UiCulture}, log level {LogLevel}, archives {MaxCountArchiveFiles}, calendar {UseOfficeCalendarState})");
            return true;
        }
    }
}
