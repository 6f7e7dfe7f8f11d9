using Acr.UserDialogs;
using System;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms.Dialogs;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Base;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace ELDANOR.App.Core.Services
{
    /// <summary>
    /// Service for handling core UI interactions with user.
    /// </summary>
    public class DialogManager : IDialogManager
    {
        /// <summary>
        /// Holds the last toast so a new one can replace it; only one toast is kept on screen at a
        /// time.
        /// </summary>
        private IDisposable toast;

        /// <summary>
        /// Displays the toast.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="duration">Duration.</param>
        /// <param name="level">Level.</param>
        public IDisposable ShowToast(string message, TimeSpan duration, ToastLevel level)
        {
            // Dismisses the previous toast before showing the next, so toasts never stack.
            toast?.Dispose();

            // Stays null for any level not listed below, which leaves the toast with its default
            // background and white text.
            Color? color = null;

            switch (level)
            {
                case ToastLevel.Info:
                    color = Color.LightSkyBlue;
                    break;
                case ToastLevel.Success:
                    color = Color.ForestGreen;
                    break;
                case ToastLevel.Warning:
                    color = Color.Orange;
                    break;
                case ToastLevel.Error:
                    color = Color.OrangeRed;
                    break;
            }

            var wait = new TaskCompletionSource<bool>();

            // Create and display the alert.
            var toastConfig = new ToastConfig(message)
            {
                BackgroundColor = color,
                MessageTextColor = (color.HasValue && ColorHelper.IsBrightColor(color.Value)) ? Color.Black : Color.White,
                Duration = duration,
                Position = ToastPosition.Top,
                Action = new ToastAction
                {
                    Action = () => wait.TrySetResult(true)
                }
            };

            // The returned handle is the same one stored in the field, so disposing it outside
            // also hides the current toast.
            toast = UserDialogs.Instance.Toast(toastConfig);
            return toast;
        }

        /// <summary>
        /// Displays the dialog.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        /// <param name="okButton">Ok button.</param>
        /// <param name="cancelButton">Cancel button.</param>
        public async Task<bool> ShowDialog(string title, string message, string okButton, string cancelButton = null)
        {
            // With no cancel button the alert can only be acknowledged, so this path always
            // returns true.
            if (string.IsNullOrEmpty(cancelButton))
            {
                // Only display ok dialog.
                await Application.Current.MainPage.DisplayAlert(title, message, okButton);
                return true;
            }

            // Display ok/cancel dialog.
            return await Application.Current.MainPage.DisplayAlert(title, message, okButton, cancelButton);
        }

        /// <summary>
        /// Displays the action sheet.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="cancel">Cancel.</param>
        /// <param name="buttons">Buttons.</param>
        public Task<string> ShowActionSheet(string title, string cancel, params string[] buttons)
        {
            return Application.Current.MainPage.DisplayActionSheet(title, cancel, null, buttons: buttons);
        }

        /// <summary>
        /// Displays the actions with value dialog.
        /// </summary>
        /// <returns>The actions with value dialog.</returns>
        /// <param name="title">Title.</param>
        /// <param name="cancel">Cancel.</param>
        /// <param name="min">Minimum</param>
        /// <param name="max">Maximum</param>
        public async Task<int?> ShowTimeDialog(string title, string cancel, int min, int max)
        {
            // Swaps nothing but clamps a reversed range to one value: with min 10 and max 5, both
            // become 10 and one item is shown.
            max = Math.Max(max, min);
            min = Math.Min(min, max);
            var translatedMinutesWord = Translator.Instance.GetText("TimeDialogMinutesSelector");
            // One item per minute, inclusive: min 5, max 7 gives "5 …", "6 …", "7 …" (three
            // entries).
            var items = Enumerable.Range(min, max - min + 1).Select(i => Tuple.Create(i, $"{i} {translatedMinutesWord}")).ToArray();
            var result = await ShowActionSheet(title, cancel, items.Select(t => t.Item2).ToArray());
            // A cancel tap returns the cancel text itself, which maps to null here.
            if (result == cancel)
            {
                return null;
            }
            else
            {
                // Maps the chosen label back to its number; a result matching no label, such as a
                // dismissed sheet, yields null.
                return items.FirstOrDefault(t => t.Item2 == result)?.Item1;
            }
        }

        /// <summary>
        /// Displays the input dialog.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="message">Message.</param>
        /// <param name="okButton">Ok button.</param>
        /// <param name="cancelButton">Cancel button.</param>
        /// <param name="placeholder">Placeholder.</param>
        /// <param name="text">Text.</param>
        public async Task<string> ShowInputDialog(string title, string message, string okButton, string cancelButton, string placeholder, string text)
        {
            var dialog = new InputDialog
            {
                Title = title,
                Message = message,
                OkButton = okButton,
                CancelButton = cancelButton,
                Placeholder = placeholder,
                Text = text
            };

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(dialog);
            // Waits until the popup completes its Dismiss task; true returns the entered text and
            // false returns null.
            return await dialog.Dismiss.Task ? dialog.Text : null;
        }

        /// <summary>
        /// Hides the loading.
        /// </summary>
        public void HideLoading()
        {
            // Loading UI must change on the main thread, so calls from other threads are re-posted
            // there.
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(() => HideLoading());
            }
            else
            {
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Shows the loading.
        /// </summary>
        /// <param name="loadingText">Loading text.</param>
        public void ShowLoading(string loadingText)
        {
            // Re-posts to the main thread; the call returns before the loading indicator appears.
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(() => ShowLoading(loadingText));
            }
            else
            {
                UserDialogs.Instance.ShowLoading(loadingText);
            }
        }
    }
}
