// Stand-in for the PCLStorage package (not served here): the app's storage as real folders and
// files on disk, under one data folder that a device program or a test can move.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PCLStorage
{
    public class FileSystem : IFileSystem
    {
        /// <summary>Name of the environment variable that moves the app's data folder.</summary>
        public const string DataFolderVariable = "ELDANOR_DATA";

        private static readonly FileSystem current = new FileSystem();

        public static IFileSystem Current => current;

        /// <summary>
        /// The app's data folder: ELDANOR_DATA when set, else LocalApplicationData/ELDANOR. Read on
        /// every use, so changing the variable moves the storage from then on.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                var fromEnvironment = Environment.GetEnvironmentVariable(DataFolderVariable);
                return string.IsNullOrEmpty(fromEnvironment)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ELDANOR")
                    : fromEnvironment;
            }
        }

        /// <summary>The folder behind LocalStorage: DataFolder/LocalStorage.</summary>
        public static string LocalStoragePath => Path.Combine(DataFolder, "LocalStorage");

        public IFolder LocalStorage
        {
            get
            {
                Directory.CreateDirectory(LocalStoragePath);
                return new FileSystemFolder(LocalStoragePath);
            }
        }

        public Task<IFolder> GetFolderFromPathAsync(string path, CancellationToken cancellationToken = default(CancellationToken))
        {
            IFolder folder = Directory.Exists(path) ? new FileSystemFolder(path) : null;
            return Task.FromResult(folder);
        }
    }
}
