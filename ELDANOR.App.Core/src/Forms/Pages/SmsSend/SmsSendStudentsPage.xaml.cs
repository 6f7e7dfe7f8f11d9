/*
 * Loads students into the bound SMS view model each time the page appears, then hands that same
 * view model to the message-writing page on continue. BindingContext must be set before the page
 * appears.
 */
using System;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Sms;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Pages.SmsSend
{
    public partial class SmsSendStudentsPage : BaseContentPage
    {
        private readonly IResolver resolver;

        public SmsSendStudentsPage(IResolver resolver)
        {
            this.resolver = resolver;

            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            await ViewModel.FetchStudents();
        }

        public SmsSendViewModel ViewModel => BindingContext as SmsSendViewModel;

        private async void BtnContinue_OnClicked(object sender, EventArgs e)
        {
            var page = resolver.Get<SmsSendWriteMessagePage>();
            // The next page works on this same view model instance rather than a new one.
            page.BindingContext = ViewModel;

            await Navigation.PushAsync(page);
        }

        private void LstStudents_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection raises this event again with null, and this check stops that
            // second call.
            if (e.SelectedItem != null)
            {
                LstStudents.SelectedItem = null;
            }
        }
    }
}
