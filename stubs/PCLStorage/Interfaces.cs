// Stand-in for the PCLStorage package (not served here): the file system, folder and file
// contracts the app uses.
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PCLStorage
{
    /// <summary>
    /// Unlike PCLStorage's IFileSystem, this one has no RoamingStorage and no GetFileFromPathAsync.
    /// </summary>
    public interface IFileSystem
    {
        IFolder LocalStorage { get; }

        /// <summary>Returns null when no folder exists at the path.</summary>
        Task<IFolder> GetFolderFromPathAsync(string path, CancellationToken cancellationToken = default(CancellationToken));
    }

    /// <summary>
    /// Unlike PCLStorage's IFolder, this one has no Name and cannot list its files or folders.
    /// </summary>
    public interface IFolder
    {
        string Path { get; }

        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken));

        Task<IFile> GetFileAsync(string name, CancellationToken cancellationToken = default(CancellationToken));

        Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option, CancellationToken cancellationToken = default(CancellationToken));

        Task<IFolder> GetFolderAsync(string name, CancellationToken cancellationToken = default(CancellationToken));

        Task<ExistenceCheckResult> CheckExistsAsync(string name, CancellationToken cancellationToken = default(CancellationToken));

        Task DeleteAsync(CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface IFile
    {
        string Path { get; }

        Task<Stream> OpenAsync(FileAccess fileAccess, CancellationToken cancellationToken = default(CancellationToken));

        Task DeleteAsync(CancellationToken cancellationToken = default(CancellationToken));
    }
}
