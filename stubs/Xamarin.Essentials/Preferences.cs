// Stand-in for Xamarin.Essentials' Preferences (the served package throws): values are kept in
// Preferences.json in the app's data folder (ELDANOR_DATA when set, else
// LocalApplicationData/ELDANOR, the same rule as the PCLStorage stand-in), one section per shared
// name, so they survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly object Sync = new object();

        /// <summary>The file the preferences live in: DataFolder/Preferences.json.</summary>
        public static string FilePath
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("ELDANOR_DATA");
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ELDANOR");
                }

                return Path.Combine(root, "Preferences.json");
            }
        }

        public static int Get(string key, int defaultValue)
        {
            return Get(key, defaultValue, null);
        }

        public static int Get(string key, int defaultValue, string sharedName)
        {
            var text = Read(key, sharedName);
            // Values are stored as text whatever their type, so text that does not parse as the
            // asked type, such as a bool read back as an int, gives defaultValue in this stub; the
            // real class on Android keeps typed values in SharedPreferences.
            return text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;
        }

        public static bool Get(string key, bool defaultValue, string sharedName)
        {
            var text = Read(key, sharedName);
            return text != null && bool.TryParse(text, out var value) ? value : defaultValue;
        }

        public static void Set(string key, string value)
        {
            Write(key, value, null);
        }

        public static void Set(string key, int value, string sharedName)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture), sharedName);
        }

        public static void Set(string key, bool value, string sharedName)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture), sharedName);
        }

        /// <summary>The stored text, or null when the key is not stored.</summary>
        private static string Read(string key, string sharedName)
        {
            lock (Sync)
            {
                return Load().TryGetValue(sharedName ?? string.Empty, out var section) && section.TryGetValue(key, out var text)
                    ? text
                    : null;
            }
        }

        /// <summary>Stores the text; a null value removes the key, as the real Set does.</summary>
        private static void Write(string key, string value, string sharedName)
        {
            lock (Sync)
            {
                var all = Load();
                if (!all.TryGetValue(sharedName ?? string.Empty, out var section))
                {
                    section = all[sharedName ?? string.Empty] = new Dictionary<string, string>();
                }

                if (value == null)
                {
                    section.Remove(key);
                }
                else
                {
                    section[key] = value;
                }

                var path = FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonConvert.SerializeObject(all, Formatting.Indented));
            }
        }

        private static Dictionary<string, Dictionary<string, string>> Load()
        {
            var path = FilePath;
            return File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path))
                  ?? new Dictionary<string, Dictionary<string, string>>()
                : new Dictionary<string, Dictionary<string, string>>();
        }
    }
}
