// Stand-in for Mono.Android (not available here): Android.Media, the phone's ringer mode.
namespace Android.Media
{
    public enum RingerMode
    {
        Silent = 0,
        Vibrate = 1,
        Normal = 2
    }

    /// <summary>
    /// The phone's sound settings; the ringer is on (Normal) unless set otherwise.
    /// </summary>
    public class AudioManager : Java.Lang.Object
    {
        public RingerMode RingerMode { get; set; } = RingerMode.Normal;
    }
}
