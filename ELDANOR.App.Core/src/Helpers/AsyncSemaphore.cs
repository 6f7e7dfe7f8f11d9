using System.Collections.Generic;
using System.Threading.Tasks;

namespace ELDANOR.App.Core.Helpers
{
    /// <summary>
    /// A semaphore that is waited on asynchronously. Waiters are let in one at a time in the order
    /// they started waiting.
    /// </summary>
    public class AsyncSemaphore
    {
        private static readonly Task Completed = Task.FromResult(true);
        private readonly Queue<TaskCompletionSource<bool>> waiters = new Queue<TaskCompletionSource<bool>>();
        private int currentCount;

        public AsyncSemaphore(int initialCount)
        {
            currentCount = initialCount;
        }

        /// <summary>
        /// Returns a completed task while a slot is free; otherwise a task that completes when
        /// Release hands this waiter a slot.
        /// </summary>
        public Task WaitAsync()
        {
            lock (waiters)
            {
                if (currentCount > 0)
                {
                    currentCount--;
                    return Completed;
                }

                var waiter = new TaskCompletionSource<bool>();
                waiters.Enqueue(waiter);
                return waiter.Task;
            }
        }

        /// <summary>
        /// Hands the slot straight to the oldest waiter, or frees it when nobody waits.
        /// </summary>
        public void Release()
        {
            TaskCompletionSource<bool> toRelease = null;
            lock (waiters)
            {
                if (waiters.Count > 0)
                    toRelease = waiters.Dequeue();
                else
                    currentCount++;
            }

            // Completed outside the lock, since the waiter's continuation may run synchronously.
            toRelease?.SetResult(true);
        }
    }
}
