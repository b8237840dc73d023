/*
 * Runs one named background thread that blocks until woken, then loops until it is told to stop or
 * a check on Module1 data fails. startThread creates the thread only if none exists, and wakeUp
 * releases its first wait. suspendBeforeShutdown makes it sleep in 10 ms steps, and stopThread
 * clears the alive flag, signals the event and joins. Both flags are plain fields that the worker
 * reads and callers write.
 */
using System.Windows.Forms;
using System.Threading;
using NLog;
using App;

namespace Driver
{
    class SocketThread
    {
        private static SocketThread ourInstance;
        private static NLog.Logger ourLogger = NLog.LogManager.GetCurrentClassLogger();

        private Thread myThread;
        private bool myIsAlive;     // flagge quit (init: true)
        private bool myIsSuspended; // flagge pause (init: false)

        private string name;

        // socket adapter
        private System.Net.Sockets.Socket mySocket;

        /// <summary>
        /// Auto-reset, so each Set releases one WaitOne and then clears itself; the worker waits
        /// only before entering its inner loop.
        /// </summary>
        private AutoResetEvent myWaitHandle;


        /// <summary>
        /// Once past the first wait, the worker leaves both loops together, because the inner loop
        /// ends only when the alive flag is false.
        /// </summary>
        private unsafe void threadFunction()
        {

            string name1 = this.name;
            ourLogger.Info("Socket thread " + name1 + (char)32 + "is running");

            this.initInThread();
            // optional initialisieren weitere Threads

            name1 = this.name;
            ourLogger.Info("Socket thread " + name1 + (char)32 + "is initialized");
            // testen, ob eigene Alive-Schleife verlassen werden muss ? (vorher signalisiert)
            if (this.myIsAlive)
            {
                do
                {

                    // Released by wakeUp or stopThread; a stop signalled while waiting is caught
                    // by the alive check that follows.
                    this.myWaitHandle.WaitOne();

                    // testen, ob eigene Alive-Schleife verlassen werden muss ? (vorher signalisiert)
                    if (this.myIsAlive)
                    {
                        // Alive-Schleife, bis ein Eingangssignal alive == 0 signalisiert
                        do
                        {

                            // testen, ob eigene Suspend-Schleife verlassen werden muss ? (vorher signalisiert)
                            if (this.myIsSuspended)
                            {
                                Thread currentThread = System.Threading.Thread.CurrentThread;

                                // While suspended, the worker only sleeps and skips the checksum
                                // test.
                                System.Threading.Thread.Sleep(10);
                            }
                            else if ((Module1.mip()->chksum != 0) && !Module1.lyk(Module1.mip()->chksum))
                            {
                                // Reached when the chksum from Module1.mip() is nonzero and
                                // Module1.lyk returns false for it; a zero checksum is never
                                // tested, and a passing check loops again at once without waiting.
                                this.myIsAlive = false;
                            }
                        }
                        while (this.myIsAlive);
                    }
                }
                while (this.myIsAlive);
            }


            // optional beenden weitere Threads
            this.shutdownInThread();

            name1 = this.name;
            ourLogger.Info("Socket thread " + name1 + (char)32 + "is shutdown");
        }

        public SocketThread(string name)
        {
            this.name = name;
            this.myThread = null;
            this.myIsSuspended = false;
            this.myIsAlive = true;


            this.mySocket = null;

            // Starts unsignalled, so the worker blocks at its first wait until wakeUp or
            // stopThread.
            this.myWaitHandle = new AutoResetEvent(false);
        }

        // default: ThreadPriority.Normal
        public void startThread(ThreadPriority prio)
        {
            // A repeated call does nothing while myThread is set, even if that thread has already
            // ended; only stopThread clears it.
            if (this.myThread == null)
            {
                this.myThread = new Thread(new ThreadStart(this.threadFunction));

                this.myThread.ApartmentState = System.Threading.ApartmentState.STA;

                this.myThread.Name = this.name;
                // Reset here because stopThread leaves the alive flag false, and the suspend flag
                // stays set until a new thread starts.
                this.myIsSuspended = false;
                this.myIsAlive = true;

                this.myThread.Priority = prio;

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
                this.myIsAlive = false;
                // Wakes a worker still in its first wait, so it sees the cleared flag and exits.
                this.myWaitHandle.Set();

                Thread workerThread = this.myThread;
                // Join erfolgt nur, wenn SCWorkerThread ungleich this-Thread
                if (workerThread != System.Threading.Thread.CurrentThread)
                {
                    // Skipped when called from the worker itself, since joining the current thread
                    // would block forever.
                    workerThread.Join();
                }

                this.myThread = null;
                // Clears a signal the worker never consumed, for example when it was already past
                // its wait, so the next worker waits again.
                this.myWaitHandle.Reset();
            }
        }


        public void wakeUp()
        {
            this.myWaitHandle.Set();
        }
        /// <summary>
        /// Takes effect once the worker is past its first wait; it then sleeps until stopThread.
        /// </summary>
        public void suspendBeforeShutdown()
        {
            this.myIsSuspended = true;
        }



        public static SocketThread getInstance()
        {
            // Created on the first call; later calls return the same object.
            if (SocketThread.ourInstance == null)
            {
                SocketThread.ourInstance = new SocketThread("SocketThread");
            }
            return SocketThread.ourInstance;
        }

        protected void initInThread()
        {
        }

        protected void shutdownInThread()
        {
        }


        /// <summary>
        /// Logs an error, without throwing, when called from any thread other than the worker.
        /// </summary>
        protected void assertThread()
        {
            Thread localThread = this.myThread;

            if (localThread != System.Threading.Thread.CurrentThread)
            {
                ourLogger.Error("assertThread failed in " + localThread.Name);
            }
        }
    }
}
