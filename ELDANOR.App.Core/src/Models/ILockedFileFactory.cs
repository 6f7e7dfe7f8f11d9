/*
 * Creates a locked file by name under optional nested subdirectories.
 */
namespace ELDANOR.App.Core.Models
{
    public interface ILockedFileFactory
    {
        ILockedFile GetFile(string fileName, params string[] subDirectories);
    }
}
