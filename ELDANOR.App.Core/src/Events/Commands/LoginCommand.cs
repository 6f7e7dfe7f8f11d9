namespace ELDANOR.App.Core.Events.Commands
{
    /// <summary>
    /// Sent after a successful sign-in; the app then shows its main page.
    /// </summary>
    public class LoginCommand
    {
    }
}
