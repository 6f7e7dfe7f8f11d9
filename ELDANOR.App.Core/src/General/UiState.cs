/*
 * Four visual outcome states for UI elements, with Default as the zero value.
 */
namespace ELDANOR.App.Core.General
{
    public enum UiState
    {
        Default,
        Success,
        Warning,
        Error
    }
}
