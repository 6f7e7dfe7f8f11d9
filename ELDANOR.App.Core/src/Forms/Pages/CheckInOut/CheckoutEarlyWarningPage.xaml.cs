/*
 * Shows an early-checkout warning; continuing resolves the reason page and pushes it onto the
 * navigation stack.
 */
using ELDANOR.App.Core.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.CheckInOut
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckoutEarlyWarningPage : BaseContentPage
    {
        private readonly IResolver resolver;

        public CheckoutEarlyWarningPage(IResolver resolver)
        {
            this.resolver = resolver;
            InitializeComponent();
        }

        private async void BtnContinue_Clicked(object sender, System.EventArgs e)
        {
            var page = resolver.Get<CheckoutReasonPage>();
            // Handing over this page's binding context lets the reason page bind to the same
            // object, so it does not need its own.
            page.BindingContext = BindingContext;
            await Navigation.PushAsync(page);
        }
    }
}
