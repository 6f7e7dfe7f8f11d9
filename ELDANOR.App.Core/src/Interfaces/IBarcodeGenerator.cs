/*
 * Renders a barcode value into image bytes within maximum size bounds, with an optional ZXing
 * format.
 */
using System.Threading.Tasks;
using ZXing;

namespace ELDANOR.App.Core.Interfaces
{
    public interface IBarcodeGenerator
    {
        Task<byte[]> CreateBitmap(string barcodeValue, int maxWidth, int maxHeight, BarcodeFormat? f = null);
    }
}
