// Stand-in for the Acr.UserDialogs package (not served here): toasts and the loading indicator.
// What a phone would show is kept in public statics (Loading, CurrentToast) for the
// console device to print, and the device taps a toast with TapToast.
using System;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IDisposable Toast(ToastConfig config);

        void ShowLoading(string title);

        void HideLoading();
    }

    public class UserDialogs : IUserDialogs
    {
        private static readonly object Gate = new object();

        public static IUserDialogs Instance { get; } = new UserDialogs();

        /// <summary>
        /// The text of the loading indicator on screen, or null when none is shown.
        /// </summary>
        public static string Loading { get; private set; }

        /// <summary>
        /// The toast on screen, or null; it goes away after its Duration, when disposed or when
        /// tapped.
        /// </summary>
        public static ToastConfig CurrentToast { get; private set; }

        /// <summary>
        /// Takes the current activity as the host passes it (an Android Activity on a phone); the
        /// stand-in shows nothing on it.
        /// </summary>
        public static void Init(Func<object> topActivityFactory)
        {
        }

        /// <summary>
        /// What a tap on the toast does on a phone: runs its action and hides it. Returns false
        /// when no toast is on screen.
        /// </summary>
        public static bool TapToast()
        {
            ToastConfig toast;
            lock (Gate)
            {
                toast = CurrentToast;
                CurrentToast = null;
            }

            if (toast == null)
            {
                return false;
            }

            toast.Action?.Action?.Invoke();
            return true;
        }

        public IDisposable Toast(ToastConfig config)
        {
            lock (Gate)
            {
                CurrentToast = config;
            }

            var handle = new ToastHandle(config);
            if (config.Duration > TimeSpan.Zero)
            {
                System.Threading.Tasks.Task.Delay(config.Duration).ContinueWith(t => handle.Dispose());
            }

            return handle;
        }

        public void ShowLoading(string title)
        {
            lock (Gate)
            {
                Loading = title ?? string.Empty;
            }
        }

        public void HideLoading()
        {
            lock (Gate)
            {
                Loading = null;
            }
        }

        private sealed class ToastHandle : IDisposable
        {
            private readonly ToastConfig config;

            public ToastHandle(ToastConfig config)
            {
                this.config = config;
            }

            public void Dispose()
            {
                lock (Gate)
                {
                    if (CurrentToast == config)
                    {
                        CurrentToast = null;
                    }
                }
            }
        }
    }
}
