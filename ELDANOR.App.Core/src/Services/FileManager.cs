/*
 * Stores objects as JSON text files under the file system's local storage, and reads, deletes and
 * checks them by a name that may hold folder segments. SaveFile, ReadFromFile and DeleteFile each
 * hold one shared AsyncLock for their file work, so those operations on one instance run one at a
 * time. ExistsFile takes no lock, and ReadFromFile calls it while already holding the lock. Every
 * locked operation logs any exception with the file name and swallows it, so callers get null or a
 * completed task instead of an error. Names are resolved to files through GetFileDirectory,
 * GetFolder and GetFile.
 */
using Newtonsoft.Json;
using PCLStorage;
using System;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.Data.Api.Interfaces;

namespace ELDANOR.App.Core.Services
{
    public class FileManager : IFileManager
    {
        /// <summary>
        /// SaveFile, ReadFromFile and DeleteFile share this lock; ExistsFile and the private
        /// helpers never take it.
        /// </summary>
        private readonly AsyncLock lockObj;
        private readonly IFileSystem fileSystem;

        public FileManager(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
            this.lockObj = new AsyncLock();
        }

        /// <summary>
        /// Save file as a json string
        /// </summary>
        /// <param name="objectToSave">Object to save</param>
        /// <param name="fileName">File name</param>
        /// <returns>Task</returns>
        public async Task SaveFile(object objectToSave, string fileName)
        {
            // A null object deletes the file instead of writing "null". DeleteFile takes the lock
            // itself, so this branch runs before SaveFile acquires the lock.
            if (objectToSave == null)
            {
                await DeleteFile(fileName);
                return;
            }

            using (await lockObj.LockAsync())
            {
                try
                {
                    // GetFile opens an existing file or creates an empty one, so a first save
                    // needs no separate create step.
                    IFile file = await GetFile(fileName);
                    string objectToSaveString = JsonConvert.SerializeObject(objectToSave);
                    await file.WriteAllTextAsync(objectToSaveString);
                }
                catch (Exception e)
                {
                    // Not able to save file
                    EldanorApp.LogException(e, new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "File name", fileName }
                    });
                }
            }
        }

        /// <summary>
        /// Reads the content of the file as a string
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <returns>Returns null if file is empty or cannot be read else its content</returns>
        public async Task<string> ReadFromFile(string fileName)
        {
            using (await lockObj.LockAsync())
            {
                try
                {
                    // A missing file yields null without being created, never an error.
                    if (!await ExistsFile(fileName))
                    {
                        return null;
                    }
                    IFile file = await GetFile(fileName);
                    string returnString = await file.ReadAllTextAsync();
                    // Empty content is reported the same way as a missing file.
                    return string.IsNullOrEmpty(returnString) ? null : returnString;
                }
                catch (Exception e)
                {
                    // Not able to read file
                    EldanorApp.LogException(e, new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "File name", fileName }
                    });
                }
            }

            // Reached only when reading threw; the error has already been logged.
            return null;
        }

        /// <summary>
        /// Deletes the file from the device
        /// </summary>
        /// <param name="fileName">File name</param>
        public async Task DeleteFile(string fileName)
        {
            using (await lockObj.LockAsync())
            {
                try
                {
                    // GetFile creates the file when it is absent, so deleting a missing name first
                    // creates an empty file and then removes it.
                    var file = await GetFile(fileName);
                    if (file != null)
                    {
                        await file.DeleteAsync();
                    }
                }
                catch (Exception e)
                {
                    // Not able to delete file
                    EldanorApp.LogException(e, new System.Collections.Generic.Dictionary<string, string>
                    {
                        { "File name", fileName }
                    });
                }
            }
        }

        /// <summary>
        /// Checks if file exists or not
        /// </summary>
        /// <returns>Boolean if file exist or not</returns>
        /// <param name="fileName">File name</param>
        public async Task<bool> ExistsFile(string fileName)
        {
            var fPaths = GetFileDirectory(fileName);
            var folder = await GetFolder(fPaths);
            // With no separator in the name, the whole name is the file name and the folder is
            // local storage itself. Only a file of that name counts as existing, not a folder.
            var existance = await folder.CheckExistsAsync(fPaths.Any() ? fPaths.Last() : fileName);
            return existance == ExistenceCheckResult.FileExists;
        }

        private async Task<IFile> GetFile(string fileName)
        {
            var fPaths = GetFileDirectory(fileName);
            var folder = await GetFolder(fPaths);
            if (fPaths.Any())
            {
                fileName = fPaths.Last();
            }
            // OpenIfExists keeps any existing content; a missing file is created empty.
            return await folder.CreateFileAsync(fileName, CreationCollisionOption.OpenIfExists);
        }

        /// <summary>
        /// Splits on '/' when the name contains one, otherwise on '\\', so a name with both
        /// separators is split only on '/'. For example, "data/user.json" gives ["data",
        /// "user.json"], while a plain "user.json" gives an empty array.
        /// </summary>
        private static string[] GetFileDirectory(string fileName)
        {
            var fPaths = new string[0];
            if (fileName.Contains("/"))
            {
                fPaths = fileName.Split('/');
            }
            else if (fileName.Contains("\\"))
            {
                fPaths = fileName.Split('\\');
            }

            return fPaths;
        }

        private async Task<IFolder> GetFolder(string[] fPaths)
        {
            IFolder returnFolder = fileSystem.LocalStorage;
            // Walks every segment except the last, which is the file name. For ["a", "b",
            // "f.json"] it descends from local storage into a and then into b.
            for (int i = 0; i < fPaths.Length - 1; i++)
            {
                var path = fPaths[i];
                // If local storage is null, the first segment is resolved as a path from the file
                // system instead.
                if (returnFolder == null)
                {
                    returnFolder = await fileSystem.GetFolderFromPathAsync(path);
                }
                else
                {
                    returnFolder = await returnFolder.GetFolderAsync(path);
                }
            }

            return returnFolder;
        }
    }
}
