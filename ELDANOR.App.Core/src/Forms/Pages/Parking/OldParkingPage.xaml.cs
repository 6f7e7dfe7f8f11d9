/*
 * Shows a list of parking user settings from a view model resolved at construction, and opens a
 * registration page for a chosen setting. Each focus initializes the view model; on the first
 * focus only, a single setting opens its registration page directly. Tapping a list item clears
 * the selection, logs an analytics event and opens the same page.
 */
using System;
using System.Threading.Tasks;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Parking;
using ELDANOR.Data.Models.Parking;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Parking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OldParkingPage
    {
        private readonly IResolver resolver;
        /// <summary>
        /// Cleared after the first focus so the automatic navigation happens once, while Initialize
        /// still runs on every focus.
        /// </summary>
        private bool initialAppear = true;

        public OldParkingPage(IResolver resolver)
        {
            this.resolver = resolver;
            this.InitializeComponent();
            BindingContext = resolver.Get<OldParkingViewModel>();
        }

        protected override async void OnFocused()
        {
            base.OnFocused();
            await ViewModel.Initialize();

            if (!initialAppear) return;

            initialAppear = false;

            if (Device.RuntimePlatform == Device.iOS)
            {
                // On iOS, after a 200 ms delay, a throwaway item is added and removed, leaving
                // UserSettings with the same contents.
                await Task.Delay(200);
                var item = new ParkingUserSettingNew();
                ViewModel.UserSettings.Add(item);
                ViewModel.UserSettings.Remove(item);
            }

            // Only exactly one setting opens its registration page automatically; with zero or
            // several the user picks from the list.
            if (ViewModel.UserSettings.Count == 1)
            {
                await ShowParkingRegistrationPage(ViewModel.UserSettings[0]);
            }
        }

        public OldParkingViewModel ViewModel => BindingContext as OldParkingViewModel;

        async void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (!(e.Item is ParkingUserSettingNew selectedItem)) return;
            // Clears the row's selection highlight once the tapped item is taken.
            LstParkings.SelectedItem = null;

            EldanorApp.LogAnalytic("Parking Item selected", new System.Collections.Generic.Dictionary<string, string>{{"Parking type", selectedItem.SystemType.ToString()}});
            await ShowParkingRegistrationPage(selectedItem);
        }

        async Task ShowParkingRegistrationPage(ParkingUserSettingNew item)
        {
            // The detail view model gets the setting before it becomes the page's binding context,
            // then the page is pushed.
            var oldParkingRegistration = resolver.Get<OldParkingRegistrationPage>();
            var model = resolver.Get<OldDetailParkingViewModel>();
            model.UserSetting = item;
            oldParkingRegistration.BindingContext = model;
            await Navigation.PushAsync(oldParkingRegistration);
        }
    }
}
