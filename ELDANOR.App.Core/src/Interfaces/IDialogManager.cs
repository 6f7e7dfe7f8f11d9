/*
 * Declares user-facing dialogs: toasts, confirmations, text input, action sheets, a loading
 * indicator and a numeric picker between bounds; toast and loading calls are synchronous.
 */
using System;
using System.Threading.Tasks;
using ELDANOR.App.Core.ViewModels.Base;

namespace ELDANOR.App.Core.Interfaces
{
    public interface IDialogManager
    {
        /// <summary>
        /// The toast is handed back as an IDisposable, so the caller holds a handle to it.
        /// </summary>
        IDisposable ShowToast(string message, TimeSpan duration, ToastLevel level);

        Task<bool> ShowDialog(string title, string message, string okButton, string cancelButton = null);

        Task<string> ShowInputDialog(string title, string message, string okButton, string cancelButton, string placeholder, string text);

        Task<string> ShowActionSheet(string title, string cancel, params string[] buttons);

        void HideLoading();

        void ShowLoading(string loadingText);

        /// <summary>
        /// Returns int?, so callers must handle a result that has no value.
        /// </summary>
        Task<int?> ShowTimeDialog(string title, string cancel, int min, int max);
    }
}
