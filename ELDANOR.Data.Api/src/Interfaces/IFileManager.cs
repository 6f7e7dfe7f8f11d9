using System.Threading.Tasks;

namespace ELDANOR.Data.Api.Interfaces
{
    /// <summary>
    /// Provides methods for managing files.
    /// </summary>
    public interface IFileManager
    {
        /// <summary>
        /// Saves the json.
        /// </summary>
        /// <param name="objectToSave">The object to save.</param>
        /// <param name="fileName">File name.</param>
        Task SaveFile(object objectToSave, string fileName);

        /// <summary>
        /// Reads the contents of the file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        Task<string> ReadFromFile(string fileName);

        /// <summary>
        /// Deletes the file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        Task DeleteFile(string fileName);

        /// <summary>
        /// Checks if file exists.
        /// </summary>
        /// <param name="fileName">File name.</param>
        Task<bool> ExistsFile(string fileName);
    }
}
