/*
 * Dispose runs the subclass's DisposeCore and suppresses finalization. The finalizer path only
 * marks the object disposed, without calling DisposeCore.
 */
namespace Braradex.DataAccess.EF
{
    using System;

    public class Disposable : IDisposable
    {
        bool isDisposed;

        ~Disposable() 
        {
            Dispose(false);
        }

        public void Dispose() 
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing) 
        {
            if (!isDisposed && disposing) 
            {
                DisposeCore();
            }

            isDisposed = true;
        }

        protected virtual void DisposeCore()
        {
        }
    }
}
