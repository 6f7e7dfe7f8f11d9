/*
 * Provides mutual exclusion for async code using a semaphore created with one slot. LockAsync
 * waits for the slot and yields a Releaser whose Dispose frees it, so callers wrap a critical
 * section in using (await lock.LockAsync()).
 */
using System.Threading;
using System.Threading.Tasks;

namespace ELDANOR.App.Core.Helpers
{
    public class AsyncLock
    {
        private readonly AsyncSemaphore m_semaphore;
        private readonly Task<Releaser> m_releaser;

        public AsyncLock()
        {
            m_semaphore = new AsyncSemaphore(1);
            // This completed task is reused whenever the slot is taken without waiting, so that
            // path creates no new task.
            m_releaser = Task.FromResult(new Releaser(this));
        }

        public Task<Releaser> LockAsync()
        {
            Task wait = m_semaphore.WaitAsync();
            if (wait.IsCompleted)
            {
                return m_releaser;
            }

            // The continuation runs synchronously on whichever thread finishes the wait and gets
            // this as its state to build the Releaser.
            return wait.ContinueWith(
                (_, state) => new Releaser((AsyncLock) state),
                this,
                CancellationToken.None,
                TaskContinuationOptions.ExecuteSynchronously,
                TaskScheduler.Default
            );
        }

        public struct Releaser : System.IDisposable
        {
            private readonly AsyncLock m_toRelease;

            internal Releaser(AsyncLock toRelease)
            {
                m_toRelease = toRelease;
            }

            public void Dispose()
            {
                // A default Releaser holds no lock, so disposing it does nothing.
                if (m_toRelease != null)
                {
                    m_toRelease.m_semaphore.Release();
                }
            }
        }
    }
}
