using System;
using System.Threading;

namespace msclr
{
    /// <summary>Holds the monitor of an object from construction until disposed.</summary>
    public sealed class @lock : IDisposable
    {
        private readonly object myObject;
        private bool myLocked;

        public @lock(object o)
        {
            myObject = o;
            Monitor.Enter(myObject);
            myLocked = true;
        }

        public void Dispose()
        {
            if (myLocked) Monitor.Exit(myObject);
            myLocked = false;
        }
    }
}
