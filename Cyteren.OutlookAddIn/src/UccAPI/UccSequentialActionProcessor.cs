/*
 * Runs queued delegates in the background one at a time, in enqueue order, on two independent
 * lanes, actions and events. Each lane has its own queue and at most one worker task, so an action
 * and an event can run at the same time. Enqueueing into an empty, idle lane starts a pool task
 * that drains the queue and clears its task field once it finds the queue empty under the lock.
 * Shutdown sets IsTerminating, which blocks new items and makes workers skip non-essential ones,
 * then sends a last-order marker to each busy worker and waits for both to finish.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NLog;

namespace UccAPI
{
    /// <summary>
    /// One queued unit of work, holding the delegate and the flags that the workers read during
    /// shutdown.
    /// </summary>
    internal class UccAction
    {
        internal UccAction(Action action, string info, bool isEssential)
        {
            LastOrder = false;
            IsEssential = isEssential;
            m_action = action;
            Info = info;
        }
        /// <summary>
        /// The marker runs no delegate and is essential, so a terminating worker does not skip it;
        /// reaching it sends the worker to its exit check.
        /// </summary>
        internal UccAction(bool lastOrder)
        {
            LastOrder = lastOrder;
            IsEssential = lastOrder;
            m_action = null;
            Info = "lastOrder";
        }

        internal void Run()
        {
            m_action?.Invoke();

        }

        internal bool LastOrder { get; }
        internal bool IsEssential { get; }
        internal string Info { get; }

        private readonly Action m_action;
    }

    public class UccSequentialActionProcessor : IDisposable
    {
        private readonly Queue<UccAction> m_actionQueue = new Queue<UccAction>();
        private readonly Queue<UccAction> m_eventQueue = new Queue<UccAction>();
        private Task m_processActionsTask;
        private Task m_processEventTask;

        private Logger m_logger = LogManager.GetCurrentClassLogger();

        internal UccSequentialActionProcessor()
        {

        }

        public void Dispose()
        {
            UnInitializeActionProcessor();
        }

        /// <summary>
        /// Only UnInitializeActionProcessor sets this, and nothing resets it, so an instance cannot
        /// be restarted after shutdown.
        /// </summary>
        protected bool IsTerminating { get; private set; }

        protected void UnInitializeActionProcessor()
        {
            Task processActionsTask = null;
            Task processEventsTask = null;

            IsTerminating = true;

            lock (m_actionQueue)
            {
                // The last-order marker is queued after IsTerminating is set, so it is the only
                // new item accepted; the worker runs it and then exits. An idle worker needs none.
                if (m_processActionsTask != null)
                {
                    EnqueueSequentialAction(new UccAction(true));
                }
                processActionsTask = m_processActionsTask;
                m_processActionsTask = null;
            }
            lock (m_eventQueue)
            {
                if (m_processEventTask != null)
                {
                    EnqueueSequentialEvent(new UccAction(true));
                }
                processEventsTask = m_processEventTask;
                m_processEventTask = null;
            }

            // The joins happen after both locks are released: each worker takes its queue lock
            // before exiting, so waiting while holding that lock would block both sides.
            processEventsTask?.Wait();
            processActionsTask?.Wait();
        }

        /// <summary>
        /// Queues an ordinary action that is dropped when it is still waiting at shutdown.
        /// </summary>
        protected void EnqueueSequentialAction(Action action, string info)
        {
            EnqueueSequentialAction(action, info, false);
        }

        protected void EnqueueSequentialAction(Action action, string info, bool isEssential)
        {
            if(action == null)
            {
                return;
            }
            EnqueueSequentialAction(new UccAction(action, info, isEssential));
        }

        protected void EnqueueSequentialEvent(Action action, string info, bool isEssential)
        {
            if (action == null)
            {
                return;
            }
            EnqueueSequentialEvent(new UccAction(action, info, isEssential));
        }

        private void EnqueueSequentialAction(UccAction uccAction)
        {
            if (uccAction == null)
            {
                return;
            }

            // Once terminating, only the last-order marker gets in; ordinary and essential items
            // alike are silently dropped.
            if (IsTerminating)
            {
                if (!uccAction.LastOrder)
                {
                    return;
                }
            }

            lock (m_actionQueue)
            {
                m_actionQueue.Enqueue(uccAction);
                // More than one item means an earlier enqueue already found or started a worker
                // that has not yet emptied the queue, so that worker will reach this item.
                if (m_actionQueue.Count > 1)
                {
                    return;
                }

                // With exactly one item, the worker may still be alive between its last dequeue
                // and its locked exit check; that check will see this item and continue.
                if (m_processActionsTask != null)
                {
                    return;
                }

                // The task is recorded under the lock, so concurrent enqueuers see it and do not
                // start a second worker.
                m_processActionsTask = Task.Factory.StartNew(ProcessTasks);
            }
        }

        private void EnqueueSequentialEvent(UccAction uccAction)
        {
            if (uccAction == null)
            {
                return;
            }

            if (IsTerminating)
            {
                if (!uccAction.LastOrder)
                {
                    return;
                }
            }
            lock (m_eventQueue)
            {
                m_eventQueue.Enqueue(uccAction);
                if (m_eventQueue.Count > 1)
                {
                    return;
                }

                if (m_processEventTask != null)
                {
                    return;
                }

                m_processEventTask = Task.Factory.StartNew(ProcessEvents);
            }
        }

        private UccAction DequeueAction()
        {
            UccAction uccAction = null;
            lock (m_actionQueue)
            {
                if (m_actionQueue.Count > 0)
                {
                    uccAction = m_actionQueue.Dequeue();
                }
            }

            return uccAction;
        }

        private UccAction DequeueEvent()
        {
            UccAction uccAction = null;
            lock (m_eventQueue)
            {
                if (m_eventQueue.Count > 0)
                {
                    uccAction = m_eventQueue.Dequeue();
                }
            }

            return uccAction;
        }

        private void ProcessTasks()
        {
            while (true)
            {
                var uccAction = DequeueAction();
                if (uccAction != null)
                {
                    // Items queued before shutdown still drain here: non-essential ones are
                    // discarded, while essential ones and the marker run.
                    if (IsTerminating)
                    {
                        if (!uccAction.IsEssential)
                        {
                            continue;
                        }
                    }
                    try
                    {
                        uccAction.Run();
                    }
                    catch (Exception exc)
                    {
                        // A throwing delegate is logged and the loop moves on, so one failure does
                        // not stop later items.
                        m_logger.ErrorException("Async action faulted.", exc);
                    }
                    // After the marker the worker goes straight to the exit check instead of
                    // dequeuing more.
                    if (!uccAction.LastOrder)
                    {
                        continue;
                    }
                }
                
                // The exit decision uses the same lock as the enqueuers. An item added before this
                // point is picked up, and one added afterwards sees a null task and starts a new
                // worker.
                lock (m_actionQueue)
                {
                    if(m_actionQueue.Count > 0)
                    {
                        continue;
                    }
                    
                    m_processActionsTask = null;
                }
                break;
            }
        }

        /// <summary>
        /// Mirror of ProcessTasks for the event queue, with its own lock, task field and log
        /// message.
        /// </summary>
        private void ProcessEvents()
        {
            while (true)
            {
                var uccAction = DequeueEvent();
                if (uccAction != null)
                {
                    if (IsTerminating)
                    {
                        if (!uccAction.IsEssential)
                        {
                            continue;
                        }
                    }
                    try
                    {
                        uccAction.Run();
                    }
                    catch (Exception exc)
                    {
                        m_logger.ErrorException("Async event faulted.", exc);
                    }
                    if (!uccAction.LastOrder)
                    {
                        continue;
                    }
                }
                
                lock (m_eventQueue)
                {
                    if(m_eventQueue.Count > 0)
                    {
                        continue;
                    }
                    
                    m_processEventTask = null;
                }
                break;
            }
        }
    }
}
