/*
 * Runs a named worker thread that handles three kinds of work one at a time: signals from
 * sendSignal, expired one-shot timers from startTimer, and event handlers from invokeLater. Code
 * on any thread adds work under that queue's own lock and then sets one shared AutoResetEvent. The
 * worker wakes, empties the signal queue, then the timer queue, then the handler queue, and waits
 * again. Subclasses plug in by overriding signalHandler, timerHandler, initInThread and
 * shutdownInThread, all of which run on the worker thread. Call startThread before expecting any
 * work to run, and stopThread to end it; stopThread drops whatever is still queued.
 */
namespace Common
{
    using NLog;
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Threading;

    internal class AamThread
    {
        private Thread myThread;
        /// <summary>
        /// Each queue is non-generic and also serves as its own lock, taken with Monitor around
        /// every Enqueue, Dequeue, Count, Contains and Clear.
        /// </summary>
        private Queue mySignalQueue;
        private Queue myTimerQueue;
        private Queue myEventHandlerQueue;
        /// <summary>
        /// One event serves all three queues: several Set calls before a wake collapse into one,
        /// which is harmless because each wake empties every queue.
        /// </summary>
        private AutoResetEvent myWaitHandle;
        private bool myIsAlive;
        private static Logger ourLogger = LogManager.GetCurrentClassLogger();

        private void threadFunction()
        {
            ourLogger.Info("Thread " + this.name + " is running");
            this.initInThread();
            ourLogger.Info("Thread " + this.name + " is initialized");
            // stopThread may already have cleared myIsAlive while initInThread ran; in that case
            // the loop is skipped and the thread goes straight to shutdownInThread.
            if (this.myIsAlive)
            {
                do
                {
                    this.myWaitHandle.WaitOne();
                    Monitor.Enter(this.mySignalQueue);
                    if (this.mySignalQueue.Count > 0)
                    {
                        // The lock is released around each handler call so other threads can
                        // enqueue while it runs, and myIsAlive is checked again before every
                        // dequeue so a stop abandons the rest. Every way out of this loop leaves
                        // the lock held for the Exit below.
                        while (this.myIsAlive)
                        {
                            object signal = this.mySignalQueue.Dequeue();
                            Monitor.Exit(this.mySignalQueue);
                            this.signalHandler(signal);
                            Monitor.Enter(this.mySignalQueue);
                            if (this.mySignalQueue.Count <= 0)
                            {
                                break;
                            }
                        }
                    }
                    Monitor.Exit(this.mySignalQueue);
                    Monitor.Enter(this.myTimerQueue);
                    if (this.myTimerQueue.Count > 0)
                    {
                        while (this.myIsAlive)
                        {
                            AamTimerId signal = (AamTimerId)this.myTimerQueue.Dequeue();
                            Monitor.Exit(this.myTimerQueue);
                            this.timerHandler(signal);
                            // The handled timer is disposed here, so a one-shot timer needs no
                            // stopTimer after it fires; disposeTimer nulls theTimer, so a later
                            // stopTimer does nothing to it.
                            this.disposeTimer(signal);
                            Monitor.Enter(this.myTimerQueue);
                            if (this.myTimerQueue.Count <= 0)
                            {
                                break;
                            }
                        }
                    }
                    Monitor.Exit(this.myTimerQueue);
                    Monitor.Enter(this.myEventHandlerQueue);
                    if (this.myEventHandlerQueue.Count > 0)
                    {
                        while (this.myIsAlive)
                        {
                            DelTuple tuple = (DelTuple)this.myEventHandlerQueue.Dequeue();
                            Monitor.Exit(this.myEventHandlerQueue);
                            this.delegateHandler(tuple.myEventHandler, tuple.myEventArgs);
                            Monitor.Enter(this.myEventHandlerQueue);
                            if (this.myEventHandlerQueue.Count <= 0)
                            {
                                break;
                            }
                        }
                    }
                    Monitor.Exit(this.myEventHandlerQueue);
                }
                while (this.myIsAlive);
            }
            this.shutdownInThread();
            ourLogger.Info("Thread " + this.name + " is shutdown");
        }

        /// <summary>
        /// Runs on a thread-pool thread when a timer expires; obj is the AamTimerId passed as the
        /// timer's state, handed to the worker through the timer queue.
        /// </summary>
        private void timerCallback(object obj)
        {
            Monitor.Enter(this.myTimerQueue);
            this.myTimerQueue.Enqueue(obj);
            Monitor.Exit(this.myTimerQueue);
            this.myWaitHandle.Set();
        }

        public AamThread(string name)
        {
            this.name = name;
            this.mySignalQueue = new Queue(10);
            this.myEventHandlerQueue = new Queue(10);
            this.myTimerQueue = new Queue(10);
            // Created signalled, so the worker's first WaitOne returns at once and handles
            // anything queued before startThread.
            this.myWaitHandle = new AutoResetEvent(true);
            this.myThread = null;
            this.myIsAlive = true;
        }

        /// <summary>
        /// A call while a thread already exists is ignored; the new thread runs in a
        /// single-threaded apartment.
        /// </summary>
        public void startThread(ThreadPriority prio)
        {
            if (this.myThread == null)
            {
                this.myIsAlive = true;
                this.myThread = new Thread(new ThreadStart(this.threadFunction))
                {
                    ApartmentState = ApartmentState.STA,
                    Name = this.name,
                    Priority = prio
                };
                this.myThread.Start();
            }
        }

        public void startThread()
        {
            this.startThread(ThreadPriority.Normal);
        }

        public void stopThread()
        {
            if (this.myThread != null)
            {
                // The order matters: clear the flag first so the worker stops dequeuing, drop
                // pending work, then wake it so it leaves WaitOne. Join is skipped when called
                // from the worker itself, which would otherwise wait on itself forever.
                this.myIsAlive = false;
                this.clearQueues();
                this.myWaitHandle.Set();
                Thread thread = this.myThread;
                if (thread != Thread.CurrentThread)
                {
                    thread.Join();
                }
                this.myThread = null;
            }
        }

        public void sendSignal(object signal)
        {
            Monitor.Enter(this.mySignalQueue);
            this.mySignalQueue.Enqueue(signal);
            Monitor.Exit(this.mySignalQueue);
            this.myWaitHandle.Set();
        }

        public void invokeLater(EventHandler inEventHandler, EventArgs inEventArgs)
        {
            Monitor.Enter(this.myEventHandlerQueue);
            this.myEventHandlerQueue.Enqueue(new DelTuple(inEventHandler, inEventArgs));
            Monitor.Exit(this.myEventHandlerQueue);
            this.myWaitHandle.Set();
        }

        public AamTimerId startTimer(object signal, int duration)
        {
            AamTimerId state = new AamTimerId(signal);
            TimerCallback callback = new TimerCallback(this.timerCallback);
            // Period 0 makes the timer fire once, duration milliseconds from now.
            state.theTimer = new System.Threading.Timer(callback, state, duration, 0);
            return state;
        }

        public void stopTimer(AamTimerId timerId)
        {
            if (timerId != null)
            {
                Monitor.Enter(this.myTimerQueue);
                // A timer that already fired but was not yet handled is still queued and must be
                // removed. The queue is rotated once: with [A, T, B] and timerId T, A is
                // re-enqueued, T dropped and B re-enqueued, leaving [A, B] in the original order.
                if (this.myTimerQueue.Contains(timerId))
                {
                    ourLogger.Warn("myTimerQueue contains a timer to be stopped");
                    int count = this.myTimerQueue.Count;
                    for (int i = 0; i < count; i++)
                    {
                        object o = this.myTimerQueue.Dequeue();
                        if (timerId != o)
                        {
                            this.myTimerQueue.Enqueue(o);
                        }
                    }
                }
                Monitor.Exit(this.myTimerQueue);
                this.disposeTimer(timerId);
            }
        }

        protected virtual void signalHandler(object signal)
        {
        }

        protected virtual void timerHandler(AamTimerId signal)
        {
            NLog.LogManager.GetCurrentClassLogger().Trace("Timer handler {0} {1} {2}", Thread.CurrentThread.Name, Thread.CurrentThread.GetHashCode(), signal.getId());
        }

        /// <summary>
        /// The AamThread itself is passed as the sender.
        /// </summary>
        protected virtual void delegateHandler(EventHandler inEventHandler, EventArgs inEventArgs)
        {
            NLog.LogManager.GetCurrentClassLogger().Trace("delegateHandler {0} {1} {2}", Thread.CurrentThread.Name, Thread.CurrentThread.GetHashCode(), inEventHandler.ToString());
            inEventHandler(this, inEventArgs);
        }

        protected virtual void initInThread()
        {
        }

        protected virtual void shutdownInThread()
        {
        }

        /// <summary>
        /// Only logs on a mismatch; it does not throw.
        /// </summary>
        protected void assertThread()
        {
            Thread thread = this.myThread;
            if (thread != Thread.CurrentThread)
            {
                ourLogger.Error("assertThread failed in " + thread.Name);
            }
        }

        protected void clearQueues()
        {
            Monitor.Enter(this.mySignalQueue);
            this.mySignalQueue.Clear();
            Monitor.Exit(this.mySignalQueue);
            Monitor.Enter(this.myTimerQueue);
            this.myTimerQueue.Clear();
            Monitor.Exit(this.myTimerQueue);
            Monitor.Enter(this.myEventHandlerQueue);
            this.myEventHandlerQueue.Clear();
            Monitor.Exit(this.myEventHandlerQueue);
        }

        private void disposeTimer(AamTimerId timerId)
        {
            System.Threading.Timer theTimer = timerId.theTimer;
            if (theTimer != null)
            {
                theTimer.Dispose();
                timerId.theTimer = null;
            }
        }

        private string name { get; set; }

        /// <summary>
        /// Pairs a handler with its arguments so both fit in one slot of the untyped queue.
        /// </summary>
        private class DelTuple
        {
            public EventHandler myEventHandler;
            public EventArgs myEventArgs;

            public DelTuple(EventHandler inEventHandler, EventArgs inEventArgs)
            {
                this.myEventHandler = inEventHandler;
                this.myEventArgs = inEventArgs;
            }
        }

        /// <summary>
        /// Identifies one startTimer call and carries its signal; the id comes from a static
        /// counter starting at 0. Dispose does not touch theTimer, which is released only through
        /// stopTimer or after the timer is handled.
        /// </summary>
        public class AamTimerId : IDisposable
        {
            public System.Threading.Timer theTimer;
            private int myId;
            private object mySignal;
            private static int counter = 0;

            public AamTimerId(object signal)
            {
                this.myId = counter;
                counter++;
                this.mySignal = signal;
            }

            protected virtual void Dispose(bool disposing)
            {
            }

            public void Dispose()
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }

            public object getSignal()
            {
                return this.mySignal;
            }

            public int getId()
            {
                return this.myId;
            }
        }
    }
}
