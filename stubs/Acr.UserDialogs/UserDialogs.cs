// Stand-in for the Acr.UserDialogs package (not served here): toasts and the loading indicator.
// What a phone would show is kept in public statics (Loading, CurrentToast, Toasts) for the
// console device to print, and the device taps a toast with TapToast.
using System;
using System.Collections.Generic;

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
        /// The current activity as the host passes it (an Android Activity on a phone); typed
        /// object because the stand-in has no Android types.
        /// </summary>
        public static Func<object> CurrentActivity { get; private set; }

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
        /// Every toast shown since start, oldest first, so the device can print ones it missed.
        /// </summary>
        public static List<ToastConfig> Toasts { get; } = new List<ToastConfig>();

        public static void Init(Func<object> topActivityFactory)
        {
            CurrentActivity = topActivityFactory;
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
                Toasts.Add(config);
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
