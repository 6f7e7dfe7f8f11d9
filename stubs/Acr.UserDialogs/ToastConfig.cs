// Stand-in for the Acr.UserDialogs package (not served here): what a toast shows and what a tap
// on it runs.
using System;
using System.Drawing;

namespace Acr.UserDialogs
{
    public enum ToastPosition
    {
        Bottom,
        Top
    }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; set; }

        /// <summary>
        /// Null keeps the default background. Xamarin.Forms colors convert to it implicitly.
        /// </summary>
        public Color? BackgroundColor { get; set; }

        public Color? MessageTextColor { get; set; }

        public TimeSpan Duration { get; set; } = TimeSpan.FromSeconds(2.5);

        public ToastPosition Position { get; set; } = ToastPosition.Bottom;

        public ToastAction Action { get; set; }
    }

    public class ToastAction
    {
        public Action Action { get; set; }
    }
}
