/*
 * Sends an SMS alert after the user completes a slide gesture: it asks the bound view model to
 * confirm, sends only if confirmed, then shows a success or failure dialog.
 */
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Core.ViewModels.Sms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SmsAlert
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmsAlertConfirmPage : ContentPage
    {
        public SmsAlertConfirmPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null unless BindingContext is an SmsAlertViewModel, so the binding context must be set
        /// before the slide completes.
        /// </summary>
        public SmsAlertViewModel ViewModel => BindingContext as SmsAlertViewModel;

        private async void Handle_SlideCompleted(object sender, System.EventArgs e)
        {
            bool confirm = await ViewModel.ConfirmAlert();

            // Declining sends nothing and shows no dialog.
            if (!confirm)
            {
                return;
            }

            if (await ViewModel.SendAlert())
            {
                await ViewModel.ShowDialogBox((TranslationString)"SmsAlert_SendAlertSuccess", (TranslationString)"Success", (TranslationString)"Continue", null);
            }
            else
            {
                await ViewModel.ShowDialogBox((TranslationString)"SmsAlert_SendAlertFailed", (TranslationString)"Error", (TranslationString)"Back", null);
            }
        }
    }
}
