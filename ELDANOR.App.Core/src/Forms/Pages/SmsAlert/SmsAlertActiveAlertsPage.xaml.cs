/*
 * Page code-behind that loads its XAML-defined layout when constructed and, when its close button
 * is clicked, pops the top page from the modal navigation stack.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SmsAlert
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmsAlertActiveAlertsPage : ContentPage
    {
        public SmsAlertActiveAlertsPage()
        {
            InitializeComponent();
        }

        private async void BtnClose_OnClicked(object sender, System.EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
