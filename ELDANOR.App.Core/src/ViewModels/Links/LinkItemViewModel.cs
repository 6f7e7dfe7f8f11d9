/*
 * Wraps one link record for binding, exposing its fields read-only and loading its picture on
 * demand. LoadImage downloads the bytes through the auth service and, when they form a valid
 * image, sets PictureSource, which raises a change notification so the view updates.
 */
using System.IO;
using System.Threading.Tasks;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Resources.Image;
using ELDANOR.Data.Models;
using Xamarin.Forms;

namespace ELDANOR.App.Core.ViewModels.Links
{
    public class LinkItemViewModel : ViewModel
    {
        private readonly LinkItem item;
        private readonly IAuthService authService;
        /// <summary>
        /// Stays null until LoadImage succeeds; a failed or invalid download leaves any earlier
        /// value unchanged.
        /// </summary>
        private ImageSource pictureSource;

        public LinkItemViewModel(IAuthService authService, LinkItem item)
        {
            this.authService = authService;
            this.item = item;
        }

        public int Id => item.Id;
        public string Description => item.Description;
        public string LinkText => item.LinkText;
        public string Url => item.Url;
        public bool Sso => item.Sso;
        public bool Written2WebFolder => item.Written2WebFolder;
        public string System => item.System;
        public bool HasPicture => item.Picture;
        public int PictureId => item.PictureId;
        public int SortOrder => item.SortOrder;

        public string PicturePath => item.PicturePath;

        public ImageSource PictureSource
        {
            get => pictureSource;
            private set
            {
                if (Equals(pictureSource, value))
                    return;

                pictureSource = value;
                OnPropertyChanged(nameof(PictureSource));
            }
        }

        public async Task LoadImage()
        {
            // Nothing is fetched unless the record both flags a picture and carries a non-empty
            // path.
            if (!HasPicture || string.IsNullOrEmpty(PicturePath))
                return;

            var bytes = await ImageDownloader.GetImageBytes(authService, PicturePath);

            if (ImageHelper.IsImageValid(bytes))
            {
                // The factory builds a new stream over the same byte array on each call, so the
                // image can be read again after an earlier stream was consumed.
                PictureSource = ImageSource.FromStream(() => new MemoryStream(bytes));
            }
        }
    }
}
