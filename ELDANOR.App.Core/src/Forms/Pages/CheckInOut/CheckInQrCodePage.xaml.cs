/*
 * Runs a camera QR scan for check-in, scanning only while the page is visible. Each decoded code
 * goes to the bound view model, which extracts a user identifier and attempts the check-in. A
 * success shows a confirmation and pops the page. A failure shows a dialog that can retry the same
 * identifier. Scanning is paused during the attempt and turned back on afterwards.
 */
using System;
using System.Collections.Generic;
using ELDANOR.App.Core.ViewModels.CheckInOut;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Mobile;

namespace ELDANOR.App.Core.Forms.Pages.CheckInOut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckInQrCodePage : ContentPage
    {
        public CheckInQrCodePage()
        {
            InitializeComponent();

            // Only QR codes are decoded. TryHarder makes ZXing search each frame more thoroughly,
            // at some cost in speed.
            Scanner.Options = new MobileBarcodeScanningOptions
            {
                PossibleFormats = { ZXing.BarcodeFormat.QR_CODE },
                AutoRotate = true,
                TryHarder = true,
                UseNativeScanning = true,
            };
        }

        public CheckInOutViewModel ViewModel => BindingContext as CheckInOutViewModel;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Scanning starts each time the page appears and stops when it disappears, so the
            // camera does not keep running after the user navigates away.
            Scanner.IsScanning = true;
        }

        protected override void OnDisappearing()
        {
            Scanner.IsScanning = false;
            base.OnDisappearing();
        }

        private void ZXingScannerView_OnScanResult(ZXing.Result scanResult)
        {
            // The handler is marshalled to the main thread because it touches the scanner,
            // dialogs, navigation and Content.
            Device.BeginInvokeOnMainThread(async () =>
            {
                string userGuid;
                try
                {
                    userGuid = ViewModel.ExtractQrCode(scanResult.Text);
                }
                catch (System.InvalidOperationException ex)
                {
                    EldanorApp.LogException(ex, new Dictionary<string, string>
                    {
                        { "status", "QR Parsing failed" },
                        { "code_value", scanResult.Text },
                        { "code_type", scanResult.BarcodeFormat.ToString("G") },
                    });
                    // An unparseable code returns before scanning is stopped, so the scanner keeps
                    // reading later frames.
                    return;
                }

                // Stopping the scanner keeps further frames from starting more check-ins while
                // this attempt and its dialogs are pending.
                Scanner.IsScanning = false;

                try
                {
                    // The same userGuid is retried until a check-in succeeds or the failure dialog
                    // returns anything other than DismissOk.
                    while (true)
                    {
                        if (await ViewModel.CheckInWithQr(userGuid))
                        {
                            await CheckInOutHelper.ShowCheckInSuccess(this, ViewModel);
                            await Navigation.PopAsync(true);
                            break;
                        }

                        var result = await CheckInOutHelper.ShowCheckInFailed(this, ViewModel);
                        if (result != Dialogs.AnimDialog.DialogResult.DismissOk)
                        {
                            break;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any exception from the check-in, dialogs or navigation is logged and
                    // swallowed, so scanning is still turned back on below.
                    EldanorApp.LogException(exception, new Dictionary<string, string>
                    {
                        { "status", "QR Scan failed" },
                        { "code_value", scanResult.Text },
                        { "code_type", scanResult.BarcodeFormat.ToString("G") },
                        { "Exception", exception.ToString() },
                    });
                }

                // https://github.com/Redth/ZXing.Net.Mobile/issues/984#issuecomment-721829488
                Scanner.IsScanning = true;
                var content = Content;
                Content = null;
                Content = content;
            });
        }
    }
}
