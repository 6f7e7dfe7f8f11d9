using System;

namespace ELDANOR.App.Core.Helpers
{
    /// <summary>
    /// Runs an action when disposed, for instance to unsubscribe. Only the first Dispose runs it.
    /// </summary>
    public class DisposableAction : IDisposable
    {
        private Action action;

        public DisposableAction(Action action)
        {
            this.action = action;
        }

        public void Dispose()
        {
            var toRun = action;
            action = null;
            toRun?.Invoke();
        }
    }
}
