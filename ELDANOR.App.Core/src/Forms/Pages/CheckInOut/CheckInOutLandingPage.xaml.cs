/*
 * Backs a page with three tappable options (QR check-in, manual numeric check-in and check-out),
 * all sharing one resolved CheckInOutViewModel. The QR option pushes a separate page bound to that
 * same view model. The manual option collects a number in a popup, passes it to the view model and
 * shows a success or failure dialog. Check-out repeats the view model call while the user accepts
 * retry, or opens a reason page for one specific response code. Each handler sets its tapped
 * control InputTransparent while it runs, so repeated taps cannot start a second flow.
 */
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using ELDANOR.App.Core.Forms.Dialogs;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.CheckInOut;
using ELDANOR.Data.Api.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.CheckInOut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckInOutLandingPage : BaseContentPage
    {
        private readonly IResolver resolver;
        
        public CheckInOutLandingPage(IResolver resolver)
        {
            this.resolver = resolver;

            InitializeComponent();
            
            // ViewModel casts this BindingContext, so it yields null if BindingContext is later
            // replaced with another type.
            BindingContext = resolver.Get<CheckInOutViewModel>();
        }

        public CheckInOutViewModel ViewModel => BindingContext as CheckInOutViewModel;

        private async void GestureCheckinQr_Tapped(object sender, System.EventArgs e)
        {
            checkinQR.InputTransparent = true;
            var checkinControl = resolver.Get<CheckInQrCodePage>();
            // Handing over the same BindingContext lets the QR page act on this page's view model
            // instance.
            checkinControl.BindingContext = BindingContext;
            await this.Navigation.PushAsync(checkinControl, true);
            checkinQR.InputTransparent = false;
        }

        private async void GestureCheckinManual_Tapped(object sender, System.EventArgs e)
        {
            CheckinManual.InputTransparent = true;
            var input = new InputDialog
            {
                Title = ViewModel.TextSource.GetText("CheckinEnterManual"),
                Text = string.Empty,
                OkButton = ViewModel.Translate("Continue"),
                CancelButton = ViewModel.Translate("Cancel"),
                Keyboard = Keyboard.Numeric
            };

            await Navigation.PushPopupAsync(input, true);

            // A false result means the dialog was cancelled, so the control is re-enabled before
            // returning without a check-in attempt.
            if (!await input.Dismiss.Task)
            {
                CheckinManual.InputTransparent = false;
                return;
            }

            await CheckInNumeric(input);
            CheckinManual.InputTransparent = false;
        }

        private async Task CheckInNumeric(InputDialog input)
        {
            // On failure the method calls itself with the same entered text only when the dialog
            // returns DismissOk, so retrying never asks for a new number.
            bool checkedIn = await ViewModel.CheckInWithNumeric(input.Text);
            if (checkedIn)
            {
                await CheckInOutHelper.ShowCheckInSuccess(this, this.ViewModel);
                return;
            }

            var result = await CheckInOutHelper.ShowCheckInFailed(this, this.ViewModel);

            if (result == AnimDialog.DialogResult.DismissOk)
                await CheckInNumeric(input);
        }

        private async void GestureCheckout_OnTapped(object sender, System.EventArgs e)
        {
            Checkout.InputTransparent = true;
            while (true)
            {
                var response = await ViewModel.CheckOut();

                if (EldanorExceptionCodeHelper.IsSuccessful(response))
                {
                    await CheckInOutHelper.ShowCheckOutSuccess(this, this.ViewModel);
                    break;
                }

                // This code counts as handled: the reason page takes over and the loop ends
                // without a failure dialog.
                if (response == ELDANORExceptionCode.CheckOutButRewiewReason)
                {
                    var page = this.resolver.Get<CheckoutReasonPage>();
                    page.BindingContext = this.ViewModel;
                    await this.Navigation.PushAsync(page);
                    break;
                }

                // Only these two codes get a toast; every other failure goes straight to the
                // failure dialog.
                if (response == ELDANORExceptionCode.CheckInAfterCheckOut)
                    ViewModel.ShowToast(ELDANORExceptionCode.CheckInAfterCheckOut);
                else if (response == ELDANORExceptionCode.CheckInPeriodTooShort)
                    ViewModel.ShowToast(ELDANORExceptionCode.CheckInPeriodTooShort);

                var result = await CheckInOutHelper.ShowCheckOutFailed(this, this.ViewModel);

                // DismissOk repeats the CheckOut call; any other dialog result ends the loop.
                if (result != AnimDialog.DialogResult.DismissOk) break;
            }
            Checkout.InputTransparent = false;
        }
    }
}
