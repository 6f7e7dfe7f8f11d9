namespace ELDANOR.App.Core.Events.Commands
{
    /// <summary>
    /// Sent after the user's profile has been changed, so the views showing it load it again.
    /// </summary>
    public class UserInfoChangedCommand
    {
    }
}
