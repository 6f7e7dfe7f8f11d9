using System.Linq;
using ELDANOR.App.Core.Interfaces.Services;
using MaterialDesign;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Resources.Image
{
    /// <summary>
    /// Checks downloaded pictures and supplies the picture shown when a person has none.
    /// </summary>
    public static class ImageHelper
    {
        private static readonly byte[][] Signatures =
        {
            new byte[] { 0x89, 0x50, 0x4E, 0x47 }, // PNG
            new byte[] { 0xFF, 0xD8, 0xFF }, // JPEG
            new byte[] { 0x47, 0x49, 0x46, 0x38 }, // GIF
            new byte[] { 0x42, 0x4D }, // BMP
            new byte[] { 0x52, 0x49, 0x46, 0x46 } // WebP (RIFF container)
        };

        /// <summary>
        /// True when the bytes start like a PNG, JPEG, GIF, BMP or WebP file; null, empty or
        /// anything else (such as an HTML error page) is not an image.
        /// </summary>
        public static bool IsImageValid(byte[] bytes)
        {
            return bytes != null && Signatures.Any(signature => bytes.Length >= signature.Length && signature.SequenceEqual(bytes.Take(signature.Length)));
        }

        /// <summary>
        /// The picture shown for a person without one: the account icon of the Material font in
        /// the light text colour of the theme.
        /// </summary>
        public static ImageSource LoadDefaultImage(IDeviceInfoService deviceInfo)
        {
            return new FontImageSource
            {
                FontFamily = "Material",
                Glyph = MaterialDesignIcons.AccountCircle,
                Color = (Color)Application.Current.Resources["ThemeTextLight"],
                Size = 76
            };
        }
    }
}
