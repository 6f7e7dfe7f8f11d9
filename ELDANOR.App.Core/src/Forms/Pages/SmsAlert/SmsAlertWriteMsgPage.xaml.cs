/*
 * Page where the user writes a custom SMS alert. After appearing, it focuses the text entry. The
 * next button wraps the entry's text as the selected message on the shared SmsAlertViewModel, then
 * pushes a confirm page bound to the same context.
 */
using System.CodeDom.Compiler;
using System.Threading.Tasks;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Services;
using ELDANOR.App.Core.ViewModels;
using ELDANOR.App.Core.ViewModels.Sms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SmsAlert
{
    public partial class SmsAlertWriteMsgPage : ContentPage
    {
        private readonly IResolver resolver;

        public SmsAlertWriteMsgPage(IResolver resolver)
        {
            this.resolver = resolver;
            this.InitializeComponent();
        }

        public SmsAlertViewModel ViewModel => BindingContext as SmsAlertViewModel;

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // OnAppearing returns to its caller at this await, so Focus runs half a second after
            // the base appearing logic.
            await Task.Delay(500);

            this.TxtEntry.Focus();
        }

        private void BtnNext_OnClicked(object sender, System.EventArgs e)
        {
            // ViewModel is null when BindingContext is not an SmsAlertViewModel, which would throw
            // here.
            ViewModel.SelectedMessage = new SmsAlertMessage()
                                            {
                                                Id = -1,
                                                LocationId = -1,
                                                Title = Translator.Instance.GetText("SmsAlert_Custom"),
                                                Message = TxtEntry.Text
                                            };
            SmsAlertConfirmPage page = resolver.Get<SmsAlertConfirmPage>();
            // Sharing the binding context lets the confirm page read the SelectedMessage set
            // above.
            page.BindingContext = BindingContext;
            Navigation.PushAsync(page);
        }

    }
}
