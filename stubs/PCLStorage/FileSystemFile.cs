// Stand-in for the PCLStorage package (not served here): a file on disk, plus the text helpers
// the app calls on IFile.
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PCLStorage
{
    public class FileSystemFile : IFile
    {
        public FileSystemFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Task<Stream> OpenAsync(FileAccess fileAccess, CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.Run<Stream>(() => fileAccess == FileAccess.Read
                ? File.Open(Path, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite)
                : File.Open(Path, FileMode.Open, System.IO.FileAccess.ReadWrite, FileShare.Read), cancellationToken);
        }

        public Task DeleteAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return Task.Run(() =>
            {
                if (!File.Exists(Path))
                {
                    throw new FileNotFoundException("File does not exist: " + Path, Path);
                }

                File.Delete(Path);
            }, cancellationToken);
        }
    }

    public static class FileExtensions
    {
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        public static async Task<string> ReadAllTextAsync(this IFile file)
        {
            using (var stream = await file.OpenAsync(FileAccess.Read))
            using (var reader = new StreamReader(stream, Utf8))
            {
                return await reader.ReadToEndAsync();
            }
        }

        /// <summary>Replaces the whole content of the file with the text.</summary>
        public static async Task WriteAllTextAsync(this IFile file, string contents)
        {
            using (var stream = await file.OpenAsync(FileAccess.ReadAndWrite))
            {
                stream.SetLength(0);
                var bytes = Utf8.GetBytes(contents ?? string.Empty);
                await stream.WriteAsync(bytes, 0, bytes.Length);
            }
        }
    }
}
