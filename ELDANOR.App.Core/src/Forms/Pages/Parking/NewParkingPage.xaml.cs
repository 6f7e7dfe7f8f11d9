/*
 * Lists parking places and opens a registration page for the tapped place, or opens it
 * automatically when exactly one place exists on first focus. Every focus re-initializes the view
 * model, but the one-time steps run only on the first. All navigation goes through
 * ShowParkingRegistrationPage, which pushes only while this page is alone on the stack.
 */
using System;
using System.Threading.Tasks;
using Telerik.XamarinForms.Common;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Parking;
using ELDANOR.Data.Models.Parking;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Parking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewParkingPage : BaseContentPage
    {
        private readonly IResolver resolver;
        /// <summary>
        /// Cleared on first focus, so the auto-open and the iOS step run once per page instance.
        /// </summary>
        private bool initialAppear = true;

        public NewParkingPage(IResolver resolver)
        {
            this.resolver = resolver;

            InitializeComponent();
            BindingContext = resolver.Get<NewParkingViewModel>();
        }

        public NewParkingViewModel ViewModel
        {
            get => BindingContext as NewParkingViewModel;
        }

        protected override async void OnFocused()
        {
            base.OnFocused();
            await ViewModel.Initialize();

            if (!initialAppear)
            {
                return;
            }

            initialAppear = false;

            if (Device.RuntimePlatform == Device.iOS)
            {
                // After a 200 ms wait, a throwaway place is added and removed at once, leaving the
                // collection's contents unchanged.
                await Task.Delay(200);
                var tmpParkingList = new ParkingPlace();
                ViewModel.ParkingPlaces.Add(tmpParkingList);
                ViewModel.ParkingPlaces.Remove(tmpParkingList);
            }

            if (ViewModel.ParkingPlaces.Count == 1)
            {
                await ShowParkingRegistrationPage(ViewModel.ParkingPlaces[0]);
            }
        }

        private async void ListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            LstParkings.InputTransparent = true;

            if (!(e.Item is ParkingPlace item))
            {
                return;
            }

            // Clearing the selection leaves no row highlighted after the tap.
            LstParkings.SelectedItem = null;

            EldanorApp.LogAnalytic("Parking Item selected", new System.Collections.Generic.Dictionary<string, string>
            {
                { "Parking type", item.System.ToString("G") },
            });

            await ShowParkingRegistrationPage(item);
            LstParkings.InputTransparent = false;
        }

        private async Task ShowParkingRegistrationPage(ParkingPlace item)
        {
            // More than one page means a page already sits above this one, so repeated taps or
            // focus events push nothing.
            if (Navigation.NavigationStack.Count > 1)
            {
                return;
            }

            var page = resolver.Get<NewParkingRegistrationPage>();
            var vm = resolver.Get<NewDetailParkingViewModel>();
            // The place is loaded into the view model before binding and pushing.
            await vm.SetParkingPlace(item);
            page.BindingContext = vm;

            await Navigation.PushAsync(page);
        }
    }
}
