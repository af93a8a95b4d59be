// Stand-in for the host's disposable base class.
using System;

namespace torneTec.PlatformManagement.Foundation.Utils
{
    public abstract class DisposableClass : IDisposable
    {
        public bool Disposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            Disposed = true;
        }
    }
}
