using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Models;
using PCLStorage;

namespace ELDANOR.App.Core.Services
{
    /// <summary>
    /// Hands out files in local storage with one lock per path, so every handle to the same file
    /// waits for the others' Open sessions to end.
    /// </summary>
    public class LockedFileFactory : ILockedFileFactory
    {
        private readonly IFileSystem fileSystem;
        private readonly Dictionary<string, AsyncLock> locks = new Dictionary<string, AsyncLock>();

        public LockedFileFactory(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public ILockedFile GetFile(string fileName, params string[] subDirectories)
        {
            var path = string.Join("/", subDirectories) + "/" + fileName;
            AsyncLock fileLock;
            lock (locks)
            {
                if (!locks.TryGetValue(path, out fileLock))
                {
                    fileLock = new AsyncLock();
                    locks[path] = fileLock;
                }
            }

            return new LockedFile(fileSystem, fileLock, fileName, subDirectories);
        }

        private class LockedFile : ILockedFile
        {
            private readonly IFileSystem fileSystem;
            private readonly AsyncLock fileLock;
            private readonly string fileName;
            private readonly string[] subDirectories;

            public LockedFile(IFileSystem fileSystem, AsyncLock fileLock, string fileName, string[] subDirectories)
            {
                this.fileSystem = fileSystem;
                this.fileLock = fileLock;
                this.fileName = fileName;
                this.subDirectories = subDirectories;
            }

            /// <summary>
            /// Set by Open; null before the first session and after Dispose.
            /// </summary>
            public IFile File { get; private set; }

            /// <summary>
            /// Waits for the lock, then creates the folders and the file if they are missing.
            /// </summary>
            public async Task<IDisposable> Open()
            {
                var releaser = await fileLock.LockAsync();
                try
                {
                    IFolder folder = fileSystem.LocalStorage;
                    foreach (var subDirectory in subDirectories)
                    {
                        folder = await folder.CreateFolderAsync(subDirectory, CreationCollisionOption.OpenIfExists);
                    }

                    File = await folder.CreateFileAsync(fileName, CreationCollisionOption.OpenIfExists);
                    return releaser;
                }
                catch
                {
                    // A failed open must not keep the file locked for everyone else.
                    releaser.Dispose();
                    throw;
                }
            }

            public void Dispose()
            {
                File = null;
            }
        }
    }
}
