/*
 * Severity of a toast, passed to IDialogManager.ShowToast; Info is the zero default.
 */
namespace ELDANOR.App.Core.ViewModels.Base
{
    public enum ToastLevel
    {
        Info,
        Success,
        Warning,
        Error
    }
}
