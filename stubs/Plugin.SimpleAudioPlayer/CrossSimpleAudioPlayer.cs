// Stand-in for the Xam.Plugin.SimpleAudioPlayer package (not served here): there is no sound
// device, so the player keeps what was loaded and what was played in public statics that a
// device program can show.
using System.Collections.Generic;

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
        private static readonly object Sync = new object();
        private static readonly List<string> played = new List<string>();

        /// <summary>The file last loaded, or null.</summary>
        public static string Loaded { get; private set; }

        /// <summary>Every file played so far, oldest first.</summary>
        public static IReadOnlyList<string> Played
        {
            get
            {
                lock (Sync)
                {
                    return played.ToArray();
                }
            }
        }

        public bool Load(string fileName)
        {
            Loaded = fileName;
            return true;
        }

        /// <summary>Plays the loaded file; nothing happens when none is loaded.</summary>
        public void Play()
        {
            var file = Loaded;
            if (file == null)
            {
                return;
            }

            lock (Sync)
            {
                played.Add(file);
            }
        }
    }
}
