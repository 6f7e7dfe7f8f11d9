using System;
using System.Threading.Tasks;
using ELDANOR.Data.Api.Interfaces;
using Newtonsoft.Json;

namespace ELDANOR.App.Core.Models
{
    /// <summary>
    /// App-wide settings that outlive a restart, stored as JSON in FilePaths.Statics.GlobalConfig:
    /// the address of the school's server, a forced language and the demo flag. Initialize must
    /// run before Config is changed, because every change is written straight back.
    /// </summary>
    public static class GlobalConfig
    {
        private static IFileManager fileManager;
        private static string fallbackUrl;

        public static Configuration Config { get; private set; } = new Configuration();

        /// <summary>
        /// Reads the stored config. Without one, every value is at its default and Uri is the
        /// fallback address.
        /// </summary>
        public static async Task Initialize(IFileManager fileManager, string fallbackUrl)
        {
            GlobalConfig.fileManager = fileManager;
            GlobalConfig.fallbackUrl = fallbackUrl;

            var json = await fileManager.ReadFromFile(FilePaths.Statics.GlobalConfig);
            Config = string.IsNullOrEmpty(json) ? new Configuration() : JsonConvert.DeserializeObject<Configuration>(json);
        }

        /// <summary>
        /// Only the private fields are stored, so reading the file back does not run the setters
        /// and write it again.
        /// </summary>
        [JsonObject(MemberSerialization.OptIn)]
        public class Configuration
        {
            [JsonProperty("Uri")]
            private Uri uri;

            [JsonProperty("ForcedLanguage")]
            private int forcedLanguage;

            [JsonProperty("Demo")]
            private bool demo;

            /// <summary>
            /// The server every API call goes to; the fallback address until a school is chosen.
            /// </summary>
            public Uri Uri
            {
                get => uri ?? new Uri(fallbackUrl);
                set
                {
                    uri = value;
                    Save();
                }
            }

            /// <summary>
            /// An LCID that overrides the device language; 0 means none.
            /// </summary>
            public int ForcedLanguage
            {
                get => forcedLanguage;
                set
                {
                    forcedLanguage = value;
                    Save();
                }
            }

            public bool IsDemo() => demo;

            public void SetDemo()
            {
                demo = true;
                Save();
            }

            /// <summary>
            /// Forgets the school, the forced language and demo mode, and deletes the stored file.
            /// </summary>
            public async Task LogOut()
            {
                uri = null;
                forcedLanguage = 0;
                demo = false;
                await fileManager.DeleteFile(FilePaths.Statics.GlobalConfig);
            }

            /// <summary>
            /// Because this is async void, a setter does not wait for the write.
            /// </summary>
            private async void Save() => await fileManager.SaveFile(this, FilePaths.Statics.GlobalConfig);
        }
    }
}
