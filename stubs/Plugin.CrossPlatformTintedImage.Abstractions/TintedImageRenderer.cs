// Stand-in for the Plugin.CrossPlatformTintedImage package (not served here): the Android host's
// start-up call, which on a phone registers the renderer. It lives in this project because the
// real Android assembly (Plugin.CrossPlatformTintedImage.Android) holds nothing else the app uses.
namespace Plugin.CrossPlatformTintedImage.Android
{
    public class TintedImageRenderer
    {
        public static void Init()
        {
        }
    }
}
