/*
 * Sizes a barcode request before handing it to a subclass's GenerateImage. The format defaults to
 * the current user's setting, each side is at least 100, and square two-dimensional formats use
 * the shorter side on both axes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Interfaces.Services;
using ZXing;

namespace ELDANOR.App.Core.Interfaces
{
    public abstract class BaseBarcodeGenerator : IBarcodeGenerator
    {
        private readonly IAuthService authService;

        public BaseBarcodeGenerator(IAuthService authService)
        {
            this.authService = authService;
        }

        public async Task<byte[]> CreateBitmap(string barcodeValue, int maxWidth, int maxHeight, BarcodeFormat? f = null)
        {
            // The stored setting is cast directly to a ZXing BarcodeFormat.
            var format = f ?? (BarcodeFormat)authService.CurrentUser.AppSettings.BarcodeFormat;
            var resWidth = Math.Max(100, maxWidth);
            var resHeight = Math.Max(100, maxHeight);

            // For example, a QR code at 300x180 becomes 180x180, while at 50x400 the width first
            // rises to 100 and then both sides become 100.
            if (new[] { BarcodeFormat.AZTEC, BarcodeFormat.DATA_MATRIX, BarcodeFormat.MAXICODE, BarcodeFormat.QR_CODE }.Contains(format))
            {
                resWidth = Math.Min(resWidth, resHeight);
                resHeight = Math.Min(resWidth, resHeight);
            }

            return await GenerateImage(barcodeValue, resWidth, resHeight, format);
        }

        protected abstract Task<byte[]> GenerateImage(string barcodeValue, int width, int height, BarcodeFormat format);
    }
}
