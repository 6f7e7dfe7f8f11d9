// Stand-in for the ZXing.Net.Mobile package (not served here): what the scanner looks for. A
// scan is delivered only if its format is among PossibleFormats (or the list is empty).
using System.Collections.Generic;
using ZXing;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();

        public bool? AutoRotate { get; set; }

        public bool? TryHarder { get; set; }

        public bool UseNativeScanning { get; set; }
    }
}
