namespace ELDANOR.App.Core.Helpers
{
    /// <summary>
    /// The user's push choice, stored as the number in the "PushChoice" preference of the current
    /// customer. 0 means no choice has been stored yet.
    /// </summary>
    public enum PushChoice
    {
        /// <summary>
        /// Push was accepted, so notifications are always active.
        /// </summary>
        AlwaysActive = 1
    }
}
