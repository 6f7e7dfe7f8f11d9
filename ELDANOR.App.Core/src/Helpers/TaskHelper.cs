using System.Threading.Tasks;
using ELDANOR.App.Core.ViewModels.Base;
using System;

namespace ELDANOR.App.Core.Helpers
{
    public static class TaskHelper
    {
        /// <summary>Wait for the task op while showing loading on parent.
        /// </summary>
        /// <returns>Returns a task that can be awaited or ignored.</returns>
        public static async Task<T> LongRunLoading<T>(this Task<T> op, BaseViewModel parent, double time = 400)
        {
            // Status <= Running covers Created, WaitingForActivation, WaitingToRun and Running.
            // Tasks that have already finished skip the indicator.
            if (op.Status <= TaskStatus.Running)
            {
                // Wait before showing the loading animation
                var delayTask = Task.Delay(TimeSpan.FromMilliseconds(time));

                // The indicator appears only if op is still running after time milliseconds, 400
                // by default, so quick operations never flash it.
                await Task.WhenAny(op, delayTask);
                if (!op.IsCompleted && !op.IsCanceled && !op.IsFaulted)
                {
                    parent.ShowLoading();
                    try
                    {
                        return await op;
                    }
                    finally
                    {
                        // The indicator is hidden even when op throws.
                        parent.HideLoading();
                    }
                }
            }

            return await op;
        }

        /// <summary>Wait for the task op while showing loading on parent.
        /// </summary>
        /// <returns>Returns a task that can be awaited or ignored.</returns>
        public static Task LongRunLoading(this Task op, BaseViewModel parent, double time = 400)
        {
            // Wraps op as a Task<bool> to reuse the generic path. Task.Run starts the wrapper at
            // once.
            return Task.Run(async () =>
            {
                await op;
                return true;
            }).LongRunLoading(parent, time);
        }
    }
}
