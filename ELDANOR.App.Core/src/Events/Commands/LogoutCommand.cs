namespace ELDANOR.App.Core.Events.Commands
{
    /// <summary>
    /// Sent after the user has been signed out; the app then starts again from its first page.
    /// </summary>
    public class LogoutCommand
    {
    }
}
