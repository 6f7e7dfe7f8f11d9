namespace ELDANOR.App.Core.Models
{
    /// <summary>
    /// Something that reached the app from outside, held by INotificationService until the menu
    /// handles it.
    /// </summary>
    public abstract class BaseNotificationItem
    {
    }
}
