/*
 * Popup page asking whether analytics may be collected; either button stores the answer in
 * Settings.CollectAnalytics, then closes the popup.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using ELDANOR.App.Core.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectAnalyticsDialog : PopupPage
    {
        public CollectAnalyticsDialog()
        {
            // Loads the compiled XAML layout before the page is used.
            InitializeComponent();
        }

        private async void BtnAccept_OnClicked(object sender, EventArgs e)
        {
            // The choice is saved before the popup closes, so it holds even if closing fails.
            Settings.CollectAnalytics = true;
            await Navigation.PopPopupAsync();
        }

        private async void BtnDeny_OnClicked(object sender, EventArgs e)
        {
            // Denying stores an explicit false rather than leaving the setting unchanged.
            Settings.CollectAnalytics = false;
            await Navigation.PopPopupAsync();
        }
    }
}
