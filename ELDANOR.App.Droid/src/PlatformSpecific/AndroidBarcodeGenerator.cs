using System;
using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ZXing;
using ZXing.Common;

namespace ELDANOR.App.Droid.PlatformSpecific
{
    /// <summary>
    /// Draws the barcode with ZXing and returns it as PNG bytes through an Android bitmap.
    /// </summary>
    public class AndroidBarcodeGenerator : BaseBarcodeGenerator
    {
        public AndroidBarcodeGenerator(IAuthService authService) : base(authService)
        {
        }

        protected override Task<byte[]> GenerateImage(string barcodeValue, int width, int height, BarcodeFormat format)
        {
            var writer = new BarcodeWriterPixelData
            {
                Format = format,
                Options = new EncodingOptions { Width = width, Height = height, Margin = 0 }
            };
            var pixelData = writer.Write(barcodeValue);

            // The pixels are BGRA bytes, which read as one little-endian ARGB int each.
            var colors = new int[pixelData.Width * pixelData.Height];
            Buffer.BlockCopy(pixelData.Pixels, 0, colors, 0, pixelData.Pixels.Length);

            using (var bitmap = Bitmap.CreateBitmap(colors, pixelData.Width, pixelData.Height, Bitmap.Config.Argb8888))
            using (var stream = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                return Task.FromResult(stream.ToArray());
            }
        }
    }
}
