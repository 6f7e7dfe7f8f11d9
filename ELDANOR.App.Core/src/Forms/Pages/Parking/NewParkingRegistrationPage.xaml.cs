/*
 * Code-behind for a Xamarin.Forms page that lists parking registrations bound to a
 * NewDetailParkingViewModel. The add toolbar button stays in ToolbarItems only while the view
 * model's CanAdd is true, and it is re-checked whenever that property changes. Tapping a list item
 * opens an action sheet asking whether to delete that plate, and a shared handling flag ignores
 * further taps until that prompt is finished.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms.Extensions;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.ViewModels.Parking;
using ELDANOR.App.Utilities.AsyncLoader;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Parking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewParkingRegistrationPage : BaseContentPage
    {
        /// <summary>
        /// Set while a tap's delete prompt is running so that repeated taps are ignored; each exit
        /// path of the tap handler resets it to false.
        /// </summary>
        public bool handling = false;

        public NewParkingRegistrationPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // With no matching view model the add button is removed and nothing is subscribed,
            // because UpdateAddButton would dereference a null ViewModel.
            if (ViewModel == null)
            {
                if (ToolbarItems.Contains(BtnAddParking))
                {
                    ToolbarItems.Remove(BtnAddParking);
                }

                return;
            }

            // Re-runs UpdateAddButton when CanAdd changes; the direct call below applies the
            // current state straight away.
            ViewModel.Listen(nameof(ViewModel.CanAdd), UpdateAddButton);

            UpdateAddButton();
        }

        private void UpdateAddButton()
        {
            var contains = ToolbarItems.Contains(BtnAddParking);

            if (ViewModel.CanAdd)
            {
                if (!contains)
                {
                    ToolbarItems.Add(BtnAddParking);
                }
            }
            else
            {
                if (contains)
                {
                    ToolbarItems.Remove(BtnAddParking);
                }
            }
        }

        private ToolbarItem BtnAddParking
        {
            // The button is read from the page's resources, so it can be removed from ToolbarItems
            // and added back later.
            get { return (ToolbarItem) Resources["BtnAddParking"]; }
        }

        public NewDetailParkingViewModel ViewModel => BindingContext as NewDetailParkingViewModel;

        private async void BtnAdd_OnClicked(object sender, EventArgs e)
        {
            if (!ViewModel.CanAdd)
            {
                return;
            }
            EldanorApp.LogAnalytic("ParkingRegistration AddButton clicked", new Dictionary<string, string>());
            await ViewModel.CreateLicensePlate();
        }

        private async void LstParkings_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (handling == true) return;
            handling = true;
            var wrapper = e.Item as NewRegistrationWrapper;
            if (wrapper == null)
            {
                handling = false;
                return;
            }
            // Clears the selection so the tapped row does not stay selected.
            LstRegistrationParkings.SelectedItem = null;

            var translations = ViewModel.TextSource;
            var message = translations.GetText("Delete?");
            var cancel = translations.GetText("Cancel");
            var delete = translations.GetText("Delete");
            // The action sheet returns the text of the chosen button, so the result is compared
            // with the translated labels; any other result falls through to the final reset.
            var result = await DisplayActionSheet(message, cancel, delete);

            if (result == cancel)
            {
                handling = false;
                return;
            }
            await Task.Delay(500);
            if (result == delete)
            {
                await ViewModel.DeleteLicensePlate(wrapper.Plate);
                handling = false;
                return;
            }

	        handling = false;
        }
    }
}
