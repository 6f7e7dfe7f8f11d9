/*
 * Maps Android's ringer mode onto the app's DeviceAudioState, and the assembly attribute registers
 * the class as the Xamarin.Forms dependency for IAudioState.
 */
using Android.Content;
using Android.Media;
using Android.Runtime;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Droid.PlatformSpecific;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidAudioState))]

namespace ELDANOR.App.Droid.PlatformSpecific
{
    /// <summary>
    /// The phone's ringer mode, which decides whether the check-in and check-out sounds play.
    /// </summary>
    public class AndroidAudioState : IAudioState
    {
        public DeviceAudioState GetState()
        {
            // The AudioManager is fetched on every call, so each call reads the ringer mode as it
            // is now.
            var audioManager = Android.App.Application.Context.GetSystemService(Context.AudioService).JavaCast<AudioManager>();
            switch (audioManager.RingerMode)
            {
                case RingerMode.Normal:
                    return DeviceAudioState.Sound;
                case RingerMode.Vibrate:
                    return DeviceAudioState.Vibrate;
                // Silent, and any ringer mode besides Normal and Vibrate, gives Silence.
                default:
                    return DeviceAudioState.Silence;
            }
        }
    }
}
