/*
 * Shows the view model's parking registrations in a list, with a toolbar add button that appears
 * only while the view model's CanAdd is true. When the binding context changes, the page
 * subscribes to changes in the registrations collection and listens for CanAdd; each collection
 * change rebinds the list's ItemsSource. Tapping an entry opens an action sheet and calls the
 * entry's delete only when "Delete" is chosen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms.Extensions;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Parking;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Parking
{
    public partial class OldParkingRegistrationPage : BaseContentPage
    {
        /// <summary>
        /// The add button is kept in the page resources rather than the toolbar, so it can be added
        /// to and removed from the toolbar as CanAdd changes.
        /// </summary>
        ToolbarItem BtnAddParking => (ToolbarItem) Resources["BtnAddParking"];

        public OldParkingRegistrationPage()
        {
            InitializeComponent();
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // With no matching view model, the add button is taken off the toolbar.
            if (ViewModel == null)
            {
                if (ToolbarItems.Contains(BtnAddParking))
                {
                    ToolbarItems.Remove(BtnAddParking);
                }
            }
            else
            {
                // Removing the handler before adding it keeps a repeated binding to the same view
                // model from attaching it twice.
                ViewModel.Registrations.CollectionChanged -= ParkingPermitsOnCollectionChanged;
                ViewModel.Registrations.CollectionChanged += ParkingPermitsOnCollectionChanged;
                ViewModel.Listen(nameof(ViewModel.CanAdd), UpdateAddButton);
                // Applies the current CanAdd value right away instead of waiting for it to change.
                UpdateAddButton();
            }
        }

        private void UpdateAddButton()
        {
            // Checking membership first keeps the button from being added twice or removed when it
            // is absent.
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
        private void ParkingPermitsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Clearing and then reassigning the same source makes the list read its items again
            // after the collection changes.
            IEnumerable itemsSource = LstRegistrationParkings.ItemsSource;
            LstRegistrationParkings.ItemsSource = null;
            LstRegistrationParkings.ItemsSource = itemsSource;
        }

        public OldDetailParkingViewModel ViewModel => (BindingContext as OldDetailParkingViewModel);

        async void BtnAdd_OnClicked(object sender, EventArgs e)
        {
            // CanAdd is checked again at click time, so a click does nothing once adding is no
            // longer allowed.
            if (!ViewModel.CanAdd)
            {
                return;
            }
            EldanorApp.LogAnalytic("ParkingRegistration AddButton clicked", new Dictionary<string, string>());
            await ViewModel.AddAction();
        }

        private async void LstParkings_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if(!(e.Item is BaseRegistrationWrapper wrapper))
            {
                return;
            }
            // Clears the selection so the tapped row is not left highlighted.
            LstRegistrationParkings.SelectedItem = null;
            var textSource = ViewModel.TextSource;
            string question = textSource.GetText("Delete?");
            string cancel = textSource.GetText("Cancel");
            string delete = textSource.GetText("Delete");
            string action = await DisplayActionSheet(question, cancel, delete);

            // Any answer other than "Delete" leaves the entry in place.
            if (action == cancel)
            {
                return;
            }
            await Task.Delay(500);

            if (action == delete)
            {
                await wrapper.DeleteParking();
            }
        }
    }
}
