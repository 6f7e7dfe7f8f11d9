/*
 * One push notification configuration: an id and description, a server API key for
 * Android/Firebase, and the package SID, client secret and WNS token values for Windows Phone.
 */
namespace ELDANOR.Data.Models
{
    public class PushNotificationSettings
    {
        public int Id { get; set; }
        public string Description { get; set; }

        // Android/Firebase
        public string FcmServerApiKey { get; set; }

        // Windows Phone
        public string PackageSid { get; set; }
        public string ClientSecret { get; set; }
        public string WnsAccessToken { get; set; }
        public string WnsTokenType { get; set; }
    }
}
