// Stand-in for Xamarin.Essentials' MediaPicker (the served package throws): there is no camera
// here, so a photo request waits in Pending until the device program hands it a picture file (or
// nothing, when the user cancels).
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class MediaPicker
    {
        /// <summary>
        /// The photo the app is waiting for, or null.
        /// </summary>
        public static TaskCompletionSource<FileResult> Pending { get; private set; }

        public static Task<FileResult> CapturePhotoAsync()
        {
            Pending = new TaskCompletionSource<FileResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            return Pending.Task;
        }

        /// <summary>
        /// Answers the waiting request with the picture at path, or with null when path is null.
        /// </summary>
        public static void Deliver(string path)
        {
            var pending = Pending;
            Pending = null;
            pending?.TrySetResult(path == null ? null : new FileResult(path));
        }
    }

    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }
}
