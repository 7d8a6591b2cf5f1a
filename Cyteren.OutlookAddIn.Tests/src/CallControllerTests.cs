/*
 * Tests CallController end to end against a UC client that is driven by text commands through the
 * host's HandleCommand, and also tests private controller members through reflection and
 * UccSequentialActionProcessor through a small subclass. StartAddIn starts the add-in once for the
 * whole fixture, with XDG_CONFIG_HOME pointing at a fresh temporary directory. It subscribes to
 * the controller's events, storing each one as a formatted line in m_events, and then waits until
 * the controller is connected and the UC client reports the resolver ready. Tests drive the UC
 * client or the controller and then poll m_events through WaitFor, Seen and CallId. All tests
 * share one add-in and one event list, so each call test uses its own phone number to keep its
 * events apart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Outlook;
using NUnit.Framework;
using OutlookHost;
using UccAPI;
using UccWrapper.UccWcfService;

namespace Cyteren.OutlookAddIn.Tests
{
    /// <summary>
    /// The telephony jobs of CallController against the UC client stand-in, with the add-in started as the host example
    /// starts it, and the rules they rest on.
    /// </summary>
    [TestFixture]
    public class CallControllerTests
    {
        /// <summary>
        /// Temporary config directory for the fixture, deleted with everything in it by StopAddIn.
        /// </summary>
        private string m_dir;
        private AddInHost m_host;
        private CallController m_controller;
        /// <summary>
        /// Holds every controller event as a line such as "NewCall &lt;id&gt; &lt;state&gt;
        /// &lt;number&gt;". Handlers may append from any thread, so every read and write locks the
        /// list itself.
        /// </summary>
        private readonly List<string> m_events = new List<string>();

        [OneTimeSetUp]
        public void StartAddIn()
        {
            m_dir = Path.Combine(Path.GetTempPath(), "call-controller-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_dir);
            // Set before Start so that files placed under the XDG config directory go into the
            // temporary directory. The variable stays set for the rest of the process.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_dir);
            m_host = AddInHost.Start(Path.Combine(TestContext.CurrentContext.TestDirectory, "sample-data.xml"));
            // The controller is read from a static field of AddInModule, so it is only available
            // after Start has returned.
            m_controller = AddInModule.m_callController;
            // Handlers are attached before waiting for the connection, so events raised while
            // connecting are recorded too.
            m_controller.NewCall += c => Record($"NewCall {c.UciCallId} {c.CallState} {c.PeerNumberOutlook}");
            m_controller.CallStateChanged += c => Record($"CallStateChanged {c.UciCallId} {c.CallState} {c.PeerNumberOutlook}");
            m_controller.CallRemoved += id => Record($"CallRemoved {id}");
            m_controller.NewCdrEntry += e => Record($"NewCdrEntry {e.Id} {e.PhoneNumber} {e.CallResult}");
            m_controller.ClientSettingsChanged += () => Record("ClientSettingsChanged");
            WaitFor(() => m_controller.IsConnected());
            // The add-in tells the UC client once its cache has loaded (and stored its file).
            WaitFor(() => Uc("callbacks").Contains("resolver ready reported: True"));
        }

        [OneTimeTearDown]
        public void StopAddIn()
        {
            m_host.Dispose();
            Directory.Delete(m_dir, true);
        }

        [Test]
        public void Connect_RegistersTheAddInsCallbacksAtTheUcClient()
        {
            var callbacks = Uc("callbacks");

            // The three registrations are matched as substrings of one listing, so their order in
            // it does not matter.
            StringAssert.Contains("event callback CallController, mask 4126", callbacks);
            StringAssert.Contains("resolver callback CallController, Cyteren.OutlookAddIn", callbacks);
            StringAssert.Contains("calendar callback CallController, Cyteren.OutlookAddIn", callbacks);
        }

        [Test]
        public void PlaceCall_ComesBackAsNewCallThenRinging()
        {
            m_controller.PlaceCallAsync("07219876100");

            // PlaceCallAsync is not awaited. CallId polls for the NewCall line carrying this
            // number and takes the id from it.
            var id = CallId("07219876100");
            WaitFor(() => Seen($"CallStateChanged {id} Ringing 07219876100"));
            // IndexOf returns -1 for a missing line. Both lines are already known to be present,
            // from CallId and from the wait, so the assert only checks their order.
            lock (m_events)
                Assert.Less(m_events.IndexOf($"NewCall {id} Dialing 07219876100"), m_events.IndexOf($"CallStateChanged {id} Ringing 07219876100"));
        }

        [Test]
        public void EndCall_RemovesTheCallAndAddsACdrEntry()
        {
            m_controller.PlaceCallAsync("07219876210");
            var id = CallId("07219876210");
            // The call is connected before it is ended, so the CDR entry later records Connected
            // as its result.
            Uc("connect " + id);
            WaitFor(() => Seen($"CallStateChanged {id} Connected 07219876210"));

            m_controller.EndCallAsync(id);

            // Both events are required, but their order is not checked.
            WaitFor(() => Seen($"CallRemoved {id}") && Seen($"NewCdrEntry {id} 07219876210 Connected"));
        }

        [Test]
        public void ResolveAndFind_FromTheUcClientAnswerFromTheAddInsCache()
        {
            // The UC client asks the add-in's resolver callback, so the name must come from the
            // sample data held in the cache.
            StringAssert.Contains("Bernd Meier", Uc("resolve +497219876543"));
            StringAssert.Contains("Bernd Meier", Uc("find Meier"));
        }

        [Test]
        public void ClientSettingsChange_AppliesAndStoresTheUcClientsLogLevelArchivesAndCulture()
        {
            // Each command is expected to raise one ClientSettingsChanged, so the test waits for
            // three before reading the applied values.
            Uc("settings change loglevel 2");
            Uc("settings change archives 7");
            Uc("settings change culture en-GB");

            WaitFor(() => { lock (m_events) return m_events.Count(e => e == "ClientSettingsChanged") == 3; });
            // Log level 2 is expected to map to NLog's Warn global threshold.
            Assert.AreEqual(NLog.LogLevel.Warn, NLog.LogManager.GlobalThreshold);
            Assert.AreEqual("en-GB", OutlookAddInStrings.Culture.Name);
            // A new SettingsStore reads the stored values back, which shows they were written out
            // and not only applied in memory.
            var stored = new SettingsStore().Load("none");
            Assert.AreEqual(2, stored.LogLevel);
            Assert.AreEqual(7, stored.MaxCountArchiveFiles);
            Assert.AreEqual("en-GB", stored.UiCulture);
        }

        [Test]
        public void Connection_IsRestoredAfterTheUcClientRestarts()
        {
            Uc("uc stop");
            // The controller must notice that the UC client stopped before it is started again.
            // Otherwise the later wait could pass on the old connection.
            WaitFor(() => !m_controller.IsConnected());

            Uc("uc start");

            WaitFor(() => m_controller.IsConnected());
            // Once the controller is connected again, its event callback must be listed again.
            StringAssert.Contains("event callback CallController", Uc("callbacks"));
        }

        [Test]
        public void IsConnected_NeedsTheUcClientsServerConnectionToo()
        {
            Uc("settings change state Disconnected");
            WaitFor(() => !m_controller.IsConnected());
            // The private flag is read by reflection. The link to the UC client is still up, so
            // IsConnected turned false only because of the server state.
            Assert.IsTrue((bool)typeof(CallController).GetField("m_connectedToUcClient", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_controller));

            Uc("settings change state Connected");

            WaitFor(() => m_controller.IsConnected());
        }

        [Test]
        public void TryExecute_RetriesOnceAfterACommunicationExceptionOnly()
        {
            var attempts = 0;
            // Invoke writes the out or ref argument back into args[1]. The array is reused so each
            // case's reported exception can be read from it.
            var args = new object[] { (System.Action)(() => { if (++attempts == 1) throw new CommunicationException("lost"); }), null };
            // The first attempt throws CommunicationException and the retry succeeds, so the
            // result is true with attempts at 2.
            Assert.IsTrue((bool)Private("TryExecute", args));
            Assert.AreEqual(2, attempts);

            attempts = 0;
            // Every attempt throws CommunicationException: two attempts, then false, with the
            // exception handed back in args[1].
            args[0] = (System.Action)(() => { ++attempts; throw new CommunicationException("lost"); });
            Assert.IsFalse((bool)Private("TryExecute", args));
            Assert.AreEqual(2, attempts);
            Assert.IsInstanceOf<CommunicationException>(args[1]);

            attempts = 0;
            // Any other exception type is not retried, giving one attempt and false.
            args[0] = (System.Action)(() => { ++attempts; throw new InvalidOperationException("bad"); });
            Assert.IsFalse((bool)Private("TryExecute", args));
            Assert.AreEqual(1, attempts);
        }

        [Test]
        public void ConvertCalendarState_ReportsBusyAndOutOfOfficeOnly()
        {
            Assert.AreEqual(UccOfficeCalendarState.Busy, Private("ConvertCalendarState", OlBusyStatus.olBusy));
            Assert.AreEqual(UccOfficeCalendarState.Away, Private("ConvertCalendarState", OlBusyStatus.olOutOfOffice));
            // Tentative counts as free.
            Assert.AreEqual(UccOfficeCalendarState.Free, Private("ConvertCalendarState", OlBusyStatus.olTentative));
        }

        /// <summary>
        /// The sample calendar's busy meeting runs from 30 min ago to 60 min from now. Under Mono the check stops at the
        /// first Marshal.ReleaseComObject (it throws for managed objects), so only the found status and remaining time are
        /// checked, not the result nor the interval CheckFreeBusyCondition derives from them.
        /// </summary>
        [Test]
        public void CalendarCheck_FindsTheBusyMeetingRunningNowInTheDefaultCalendar()
        {
            // Invoke writes all three by-reference slots back: busy status, remaining time and a
            // bool flag. They start at free, zero and false.
            var args = new object[] { OlBusyStatus.olFree, TimeSpan.Zero, false };

            Private("GetFreeBusyInfoForDefaultCalendar", args);

            Assert.AreEqual(OlBusyStatus.olBusy, args[0]);
            // The meeting ends 60 minutes after the data was loaded at fixture start, so the time
            // left is under 60 minutes. The lower bound of 50 allows up to ten minutes of elapsed
            // test time.
            Assert.That((TimeSpan)args[1], Is.InRange(TimeSpan.FromMinutes(50), TimeSpan.FromMinutes(60)));
        }

        [Test]
        public void SequentialActionProcessor_RunsActionsOneAfterAnotherInOrder()
        {
            var ran = new List<int>();
            var processor = new Processor();

            for (var i = 0; i < 5; i++)
            {
                // n is copied per iteration so each lambda adds its own value rather than the
                // final i.
                var n = i;
                // The first action sleeps 50 ms, so later actions would overtake it if they ran in
                // parallel.
                processor.Enqueue(() => { Thread.Sleep(n == 0 ? 50 : 0); lock (ran) ran.Add(n); }, false);
            }

            WaitFor(() => { lock (ran) return ran.Count == 5; });
            CollectionAssert.AreEqual(new[] { 0, 1, 2, 3, 4 }, ran);
        }

        [Test]
        public void SequentialActionProcessor_DropsWaitingNonEssentialActionsWhenTerminating()
        {
            var ran = new List<string>();
            var started = new ManualResetEventSlim();
            var gate = new ManualResetEventSlim();
            var processor = new Processor();
            // The first action signals that it has started and then blocks on gate, which keeps
            // the second action waiting in the queue.
            processor.Enqueue(() => { started.Set(); gate.Wait(); lock (ran) ran.Add("running"); }, false);
            processor.Enqueue(() => { lock (ran) ran.Add("waiting"); }, false);
            processor.Enqueue(() => { lock (ran) ran.Add("essential"); }, true);

            // Dispose starts only once the first action is running, so "waiting" is surely still
            // queued behind it.
            started.Wait();
            // Dispose runs on another task because it blocks until the running action ends.
            var disposing = Task.Run(() => processor.Dispose());
            WaitFor(() => processor.Terminating);
            // This action is enqueued after termination began, so it must not run even though it
            // is marked essential.
            processor.Enqueue(() => { lock (ran) ran.Add("late"); }, true);
            // Dispose waits for the running action and the essential one.
            Assert.IsFalse(disposing.Wait(200));
            gate.Set();

            // Once the gate opens, the running action finishes, the queued non-essential action is
            // dropped and the essential one runs. Dispose then returns, and ran holds exactly
            // those two, in that order.
            Assert.IsTrue(disposing.Wait(5000));
            CollectionAssert.AreEqual(new[] { "running", "essential" }, ran);
        }

        [Test]
        public void SequentialActionProcessor_RunsEventsPastOneThatThrows_AndDisposeWaitsForThem()
        {
            var ran = new List<string>();
            var processor = new Processor();
            // The first event throws, but the second must still run. Dispose must not return
            // before its 200 ms sleep ends, because ran is checked right after.
            processor.Event(() => throw new InvalidOperationException("test"));
            processor.Event(() => { Thread.Sleep(200); lock (ran) ran.Add("event"); });

            processor.Dispose();

            CollectionAssert.AreEqual(new[] { "event" }, ran);
        }

        /// <summary>
        /// Exposes the processor's protected enqueue methods and IsTerminating to the tests,
        /// tagging each piece of work "test".
        /// </summary>
        private class Processor : UccSequentialActionProcessor
        {
            public void Enqueue(System.Action action, bool isEssential) => EnqueueSequentialAction(action, "test", isEssential);

            public void Event(System.Action action) => EnqueueSequentialEvent(action, "test", true);

            public bool Terminating => IsTerminating;
        }

        /// <summary>
        /// Invokes a private instance method on the running controller. Exceptions thrown by that
        /// method arrive wrapped in TargetInvocationException.
        /// </summary>
        private object Private(string method, params object[] args) =>
            typeof(CallController).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_controller, args);

        /// <summary>
        /// Sends one text command to the UC client and returns what it wrote. The test fails, with
        /// the command as the message, when HandleCommand returns false.
        /// </summary>
        private string Uc(string command)
        {
            var output = new StringWriter();
            Assert.IsTrue(m_host.UcClient.HandleCommand(command, output), command);
            return output.ToString();
        }

        private void Record(string text)
        {
            lock (m_events)
                m_events.Add(text);
        }

        private bool Seen(string text)
        {
            lock (m_events)
                return m_events.Contains(text);
        }

        /// <summary>The id of the call to or from the number, once the add-in got it as a new call.</summary>
        private string CallId(string number)
        {
            string id = null;
            WaitFor(() =>
            {
                lock (m_events)
                    id = m_events.FirstOrDefault(e => e.StartsWith("NewCall ") && e.EndsWith(" " + number))?.Split(' ')[1];
                return id != null;
            });
            return id;
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls every 20 ms. The deadline is only checked after a failed check, so a condition
            // that is already true returns at once.
            var until = DateTime.Now.AddSeconds(15);
            while (!condition())
            {
                Assert.Less(DateTime.Now, until, "timed out");
                Thread.Sleep(20);
            }
        }
    }
}
