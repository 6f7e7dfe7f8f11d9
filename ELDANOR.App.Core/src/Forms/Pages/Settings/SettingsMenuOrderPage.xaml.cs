/*
 * Shows a settings page whose view model comes from the resolver, becomes its binding context, and
 * is initialized each time the page appears.
 */
using System;

using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Settings;

namespace ELDANOR.App.Core.Forms.Pages.Settings
{
    public partial class SettingsMenuOrderPage : BaseContentPage
    {
        public SettingsMenuOrderPage(IResolver resolver)
        {
            InitializeComponent();

            BindingContext = resolver.Get<SettingsMenuOrderViewModel>();
        }

        public SettingsMenuOrderViewModel ViewModel => BindingContext as SettingsMenuOrderViewModel;

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // This runs on every appearance, not just the first, so Initialize is called again
            // whenever the page is shown.
            await ViewModel.Initialize();
        }
    }
}
