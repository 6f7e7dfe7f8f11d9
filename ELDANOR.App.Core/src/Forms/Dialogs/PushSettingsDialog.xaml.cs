/*
 * A popup that records the user's push-notification choice. The constructor reads the stored
 * "CurrentCID" once, and each button saves 1 (accept) or 2 (deny) as "PushChoice" in a preferences
 * store named after that id, then closes the popup.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PushSettingsDialog : PopupPage
    {
        private int cid;

        public PushSettingsDialog()
        {
            InitializeComponent();
            // If no id is stored, cid is 0, so the choice goes to a store named "0".
            cid = Preferences.Get("CurrentCID", 0);
        }

        private async void BtnAccept_OnClicked(object sender, EventArgs e)
        {
            // Because the store name is the id, each id keeps its own choice.
            Preferences.Set("PushChoice", 1, $"{cid}");
            await Navigation.PopPopupAsync();
        }

        private async void BtnDeny_OnClicked(object sender, EventArgs e)
        {
            Preferences.Set("PushChoice", 2, $"{cid}");
            await Navigation.PopPopupAsync();
        }
    }
}
