// Stand-in for the Xam.Plugins.Settings package (not served here): settings kept in a JSON file
// in the app's data folder (ELDANOR_DATA when set, else LocalApplicationData/ELDANOR, the same rule
// as the PCLStorage stand-in), so they survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    public class FileSettings : ISettings
    {
        private readonly object sync = new object();

        /// <summary>The file the values live in: DataFolder/Settings.json.</summary>
        public static string FilePath
        {
            get
            {
                // The variable is read on every call, so changing ELDANOR_DATA moves the settings
                // file from then on; the package itself on Android keeps settings in
                // SharedPreferences, which no environment variable moves.
                var root = Environment.GetEnvironmentVariable("ELDANOR_DATA");
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ELDANOR");
                }

                return Path.Combine(root, "Settings.json");
            }
        }

        public int GetValueOrDefault(string key, int defaultValue)
        {
            lock (sync)
            {
                return Load().TryGetValue(key, out var text)
                       && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)
                    ? value
                    : defaultValue;
            }
        }

        public bool AddOrUpdateValue(string key, int value)
        {
            lock (sync)
            {
                var values = Load();
                values[key] = value.ToString(CultureInfo.InvariantCulture);
                var path = FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonConvert.SerializeObject(values, Formatting.Indented));
                return true;
            }
        }

        private static Dictionary<string, string> Load()
        {
            var path = FilePath;
            return File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }
    }
}
