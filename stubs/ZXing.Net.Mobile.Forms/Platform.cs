// Stand-in for the ZXing.Net.Mobile.Forms package (not served here): the Android host's start-up
// call, which on a phone registers the scanner's renderer. Nothing is rendered here.
namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        public static void Init()
        {
        }
    }
}
