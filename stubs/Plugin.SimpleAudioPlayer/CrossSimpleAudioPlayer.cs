// Stand-in for the Xam.Plugin.SimpleAudioPlayer package (not served here): there is no sound
// device, so loading succeeds and playing does nothing.
namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer
    {
        bool Load(string fileName);

        void Play();
    }

    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer Current { get; } = new SimpleAudioPlayer();
    }

    public class SimpleAudioPlayer : ISimpleAudioPlayer
    {
        public bool Load(string fileName)
        {
            return true;
        }

        public void Play()
        {
        }
    }
}
