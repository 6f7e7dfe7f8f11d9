// Stand-in for Xamarin.Essentials' MainThread (the served package throws): runs the action on
// Xamarin.Forms' main thread when a Forms platform is installed, else at once on the caller's
// thread.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static Task InvokeOnMainThreadAsync(Action action)
        {
            bool formsReady;
            try
            {
                formsReady = Device.PlatformServices != null;
            }
            catch (InvalidOperationException)
            {
                // Forms throws here until Forms.Init has installed a platform.
                formsReady = false;
            }

            if (formsReady)
            {
                return Device.InvokeOnMainThreadAsync(action);
            }

            action();
            return Task.CompletedTask;
        }
    }
}
