using System;
using System.Threading.Tasks;

namespace ELDANOR.App.Core.Helpers
{
    public static class AsyncHelpers
    {
        /// <summary>
        /// Runs the operation and passes any exception to handleException. When it returns true
        /// the exception counts as handled and the returned task completes normally; when it
        /// returns false the exception is thrown again.
        /// </summary>
        public static async Task ExecuteAndCatch(Func<Task> operation, Func<Exception, bool> handleException)
        {
            try
            {
                await operation();
            }
            catch (Exception e) when (handleException(e))
            {
                // Handled; the task completes without an exception.
            }
        }
    }
}
