// Stand-in for the PCLStorage package (not served here): a folder on disk.
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PCLStorage
{
    public class FileSystemFolder : IFolder
    {
        public FileSystemFolder(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.Run<IFile>(() =>
            {
                Directory.CreateDirectory(Path);
                var filePath = System.IO.Path.Combine(Path, desiredName);
                // Any option other than ReplaceExisting opens an existing file here. PCLStorage
                // makes a new name for GenerateUniqueName and throws for FailIfExists.
                if (option == CreationCollisionOption.ReplaceExisting || !File.Exists(filePath))
                {
                    // Creating truncates any existing file.
                    File.Create(filePath).Dispose();
                }

                return new FileSystemFile(filePath);
            }, cancellationToken);
        }

        public Task<IFile> GetFileAsync(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.Run<IFile>(() =>
            {
                var filePath = System.IO.Path.Combine(Path, name);
                if (!File.Exists(filePath))
                {
                    throw new FileNotFoundException("File does not exist: " + filePath, filePath);
                }

                return new FileSystemFile(filePath);
            }, cancellationToken);
        }

        public Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.Run<IFolder>(() =>
            {
                var folderPath = System.IO.Path.Combine(Path, desiredName);
                if (option == CreationCollisionOption.ReplaceExisting && Directory.Exists(folderPath))
                {
                    Directory.Delete(folderPath, true);
                }

                // As with files, FailIfExists and GenerateUniqueName reuse an existing folder
                // here.
                Directory.CreateDirectory(folderPath);
                return new FileSystemFolder(folderPath);
            }, cancellationToken);
        }

        public Task<IFolder> GetFolderAsync(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.Run<IFolder>(() =>
            {
                var folderPath = System.IO.Path.Combine(Path, name);
                if (!Directory.Exists(folderPath))
                {
                    throw new DirectoryNotFoundException("Folder does not exist: " + folderPath);
                }

                return new FileSystemFolder(folderPath);
            }, cancellationToken);
        }

        public Task<ExistenceCheckResult> CheckExistsAsync(string name, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.Run(() =>
            {
                var path = System.IO.Path.Combine(Path, name);
                if (File.Exists(path))
                {
                    return ExistenceCheckResult.FileExists;
                }

                return Directory.Exists(path) ? ExistenceCheckResult.FolderExists : ExistenceCheckResult.NotFound;
            }, cancellationToken);
        }

        public Task DeleteAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.Run(() =>
            {
                if (Directory.Exists(Path))
                {
                    Directory.Delete(Path, true);
                }
            }, cancellationToken);
        }
    }
}
