namespace ELDANOR.App.Droid.PlatformSpecific.Fcm
{
    public static class FirebaseService
    {
        /// <summary>
        /// The intent extra that carries a push notification's JSON.
        /// </summary>
        public const string NOTIFICATION = "notification";
    }
}
