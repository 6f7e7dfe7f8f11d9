namespace ELDANOR.App.Core.Models
{
    /// <summary>
    /// A QR code the app was opened with, to be used for checking in.
    /// </summary>
    public class QrNotificationItem : BaseNotificationItem
    {
        public string QrCode { get; set; }
    }
}
