/*
 * Lists departments for an SMS alert and shares one SmsAlertViewModel, resolved in the
 * constructor, with every page it opens. Each time the page appears, the view model is initialized
 * again. Only on the first appearance does the page either offer to show existing alerts in a
 * modal or, when there is just one department, open message selection for it. Tapping a department
 * does the same navigation.
 */
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Sms;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Sms.Alert;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SmsAlert
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmsAlertDepartmentPage : ContentPage
    {
        private readonly IResolver resolver;
        /// <summary>
        /// Cleared on the first OnAppearing, so the dialog and auto-select run once. Coming back
        /// from pushed pages still re-initializes the view model.
        /// </summary>
        private bool             initialAppear = true;

        public SmsAlertDepartmentPage(IResolver resolver)
        {
            this.resolver = resolver;
            InitializeComponent();
            BindingContext = resolver.Get<SmsAlertViewModel>();
        }

        public SmsAlertViewModel ViewModel => BindingContext as SmsAlertViewModel;

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await ViewModel.Initialize();

            if (!initialAppear)
                return;

            initialAppear = false;
            if (ViewModel.Alerts?.Any() == true)
            {
                if (await ViewModel.ShowDialogBox("SmsAlert_DepartmentPage_ExistingAlertsInfo", "Warning", "Show",
                        "Back"))
                    await ShowActiveAlerts();
                // When alerts exist, the single-department auto-select is skipped, whether the
                // user picks Show or Back.
                return;
            }

            // For example, with exactly one department that entry is selected and the message page
            // opens without a tap.
            if (ViewModel.Departments.Length == 1)
            {
                await SelectItem(ViewModel.Departments[0]);
            }
        }

        private async void LstDepartment_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (!(e.Item is LstItem lstItem))
                return;

            // Clearing the selection lets the same row be tapped again.
            LstDepartment.SelectedItem = null;

            await SelectItem(lstItem);
        }

        private async Task SelectItem(LstItem lstItem)
        {
            ViewModel.SelectedDepartment = lstItem;

            var page = resolver.Get<SmsAlertSelectMsgPage>();
            // Sharing the view model carries SelectedDepartment to the message page.
            page.BindingContext = ViewModel;
            await Navigation.PushAsync(page);
        }

        private async Task ShowActiveAlerts()
        {
            var activeAlertsPage = resolver.Get<SmsAlertActiveAlertsPage>();
            activeAlertsPage.BindingContext = ViewModel;
            // Wrapping the page in a NavigationPage gives the modal its own navigation stack.
            await Navigation.PushModalAsync(new NavigationPage(activeAlertsPage));
        }
    }
}
