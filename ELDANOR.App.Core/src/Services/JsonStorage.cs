using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.Data.Api.Interfaces;

namespace ELDANOR.App.Core.Services
{
    /// <summary>
    /// Abstract class with json file system implementation for creating files that store data
    /// </summary>
    public abstract class JsonStorage<T> : IStorage<T>
        where T : class, new()
    {
        /// <summary>
        /// All loads and saves of this store go through the file manager, which serializes access
        /// with its lock.
        /// </summary>
        private readonly IFileManager fileManager;
        private readonly string filePath;

        public JsonStorage(IFileManager fileManager, string filePath)
        {
            this.fileManager = fileManager;
            this.filePath = filePath;
        }

        /// <summary>
        /// Load the data from the file and casting it to the T class
        /// </summary>
        /// <returns>Data from the file</returns>
        public async Task<T> Load()
        {
            var jsonString = await fileManager.ReadFromFile(filePath);
            // A missing, empty or unreadable file loads as null, not as a new T.
            if (string.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            // Invalid JSON throws here; read failures, by contrast, are already turned into null.
            return JsonConvert.DeserializeObject<T>(jsonString);
        }

        /// <summary>
        /// Saves the data to the file, if data is null it deletes the file
        /// </summary>
        /// <param name="data">Data to save</param>
        public async Task Save(T data)
        {
            // Saving null deletes the file, so a later Load returns null.
            if (data == null)
            {
                await fileManager.DeleteFile(filePath);
            }
            else
            {
                await fileManager.SaveFile(data, filePath);
            }
        }
    }
}
