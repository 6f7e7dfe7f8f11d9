// Stand-in for the ZXing.Net.Mobile.Forms package (not served here): the camera scanner view. There
// is no camera; the console device finds the scanning view in ZXingScannerView.Current and hands it
// a typed-in code with RaiseScanResult, which reaches OnScanResult as a scan would on a phone.
using Xamarin.Forms;
using ZXing;
using ZXing.Mobile;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public static readonly BindableProperty IsScanningProperty =
            BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false,
                propertyChanged: (b, o, n) => ((ZXingScannerView)b).OnIsScanningChanged((bool)n));

        public delegate void ScanResultDelegate(Result result);

        public event ScanResultDelegate OnScanResult;

        /// <summary>
        /// The view whose camera is on, or null when none scans.
        /// </summary>
        public static ZXingScannerView Current { get; private set; }

        public MobileBarcodeScanningOptions Options { get; set; } = new MobileBarcodeScanningOptions();

        public bool IsScanning
        {
            get => (bool)GetValue(IsScanningProperty);
            set => SetValue(IsScanningProperty, value);
        }

        /// <summary>
        /// A code seen by the camera. Ignored, as by the decoder, while not scanning or when its
        /// format is not among Options.PossibleFormats; returns whether it was delivered.
        /// </summary>
        public bool RaiseScanResult(Result result)
        {
            if (!IsScanning || result == null)
            {
                return false;
            }

            var formats = Options?.PossibleFormats;
            if (formats != null && formats.Count > 0 && !formats.Contains(result.BarcodeFormat))
            {
                return false;
            }

            OnScanResult?.Invoke(result);
            return true;
        }

        /// <summary>
        /// The same for a typed-in text, as a QR code unless told otherwise.
        /// </summary>
        public bool RaiseScanResult(string text, BarcodeFormat format = BarcodeFormat.QR_CODE)
        {
            return RaiseScanResult(new Result(text, null, null, format));
        }

        private void OnIsScanningChanged(bool scanning)
        {
            if (scanning)
            {
                Current = this;
            }
            else if (Current == this)
            {
                Current = null;
            }
        }
    }
}
