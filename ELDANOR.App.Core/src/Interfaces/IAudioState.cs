/*
 * Reports the device's ringer mode as Silence, Vibrate or Sound.
 */
namespace ELDANOR.App.Core.Interfaces
{
    public enum DeviceAudioState
    {
        Silence = 0,
        Vibrate = 1,
        Sound = 2
    }

    public interface IAudioState
    {
        DeviceAudioState GetState();
    }
}
