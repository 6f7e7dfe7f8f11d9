/*
 * A disk cache keyed by type: each type T has one file named after T in a Cache folder, opened
 * through a lock from the file factory. InsertObjects replaces the whole file with the
 * dictionary's values and one shared expiry. GetObjects returns those values until that expiry
 * passes, and ClearCache deletes the folder.
 */
using Newtonsoft.Json;
using PCLStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Models;

namespace ELDANOR.App.Core.Interfaces
{
    public class FileDataCache : IDataCache
    {
        private readonly ILockedFileFactory fileFactory;

        public FileDataCache(ILockedFileFactory fileFactory)
        {
            this.fileFactory = fileFactory;
        }

        public async Task InsertObjects<T>(Dictionary<string, T> items, DateTimeOffset expiration)
        {
            var name = typeof(T).Name;
            var cachedFile = fileFactory.GetFile($"{name}.cache", "Cache");

            // The lock returned by Open is held for the whole write and released when the using
            // block ends.
            using (await cachedFile.Open())
            {
                // Dictionary keys are not written; only the values and the expiry are kept.
                var cache = new FileCache<T>
                        {
                            Expiration = expiration,
                            Items = items.Select(p => p.Value).ToArray()
                        };

                var json = JsonConvert.SerializeObject(cache);

                await cachedFile.File.WriteAllTextAsync(json);
            }
        }

        public async Task<IEnumerable<T>> GetObjects<T>(string keyPrefix)
        {
            var name = typeof(T).Name;
            var cachedFile = fileFactory.GetFile($"{name}.cache", "Cache");

            using (await cachedFile.Open())
            {
                var txt = await cachedFile.File.ReadAllTextAsync();

                // An empty file reads as an empty result rather than failing in deserialization.
                if (string.IsNullOrEmpty(txt))
                {
                    return Array.Empty<T>();
                }
                
                var cached = JsonConvert.DeserializeObject<FileCache<T>>(txt);

                // Time.Now is a local DateTime that converts to a DateTimeOffset with the local
                // offset, so the comparison is by instant. Once the data has expired it is not
                // returned, though the file stays.
                if (cached.Expiration < Time.Now)
                {
                    return Array.Empty<T>();
                }

                return cached.Items;
            }
        }

        public async Task ClearCache()
        {
            try
            {
                var storageFolder = FileSystem.Current.LocalStorage;

                // Returns early when the folder has never been created.
                if (await storageFolder.CheckExistsAsync("Cache") != ExistenceCheckResult.FolderExists)
                {
                    return;
                }

                var cacheFolder = await storageFolder.GetFolderAsync("Cache");
                await cacheFolder.DeleteAsync();
            }
            catch (Exception ex)
            {
                // Failures are logged as an analytics event and not rethrown, so callers always
                // see the clear succeed.
                EldanorApp.LogAnalytic($"{nameof(FileDataCache)}.{nameof(ClearCache)}",
                                   new System.Collections.Generic.Dictionary<string, string>
                                   {
                                       {"Exception", ex.ToString()}
                                   });
            }
        }

        /// <summary>
        /// The shape of the JSON file: the item array plus its expiry.
        /// </summary>
        private class FileCache<T>
        {
            public T[] Items { get; set; }

            public DateTimeOffset Expiration { get; set; }
        }
    }
}
