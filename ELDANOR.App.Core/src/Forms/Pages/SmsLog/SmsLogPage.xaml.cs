/*
 * Shows an SMS log whose view model is resolved from the container and initialized whenever the
 * page appears; selecting an entry pushes a detail page bound to that entry.
 */
using ELDANOR.App.Core.Forms.Controls;
using ELDANOR.App.Core.Forms.Extensions;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Sms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.SmsLog
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmsLogPage : BaseContentPage
    {
        private readonly IResolver resolver;

        public SmsLogPage(IResolver resolver)
        {
            this.resolver = resolver;
            InitializeComponent();

            this.BindingContext = resolver.Get<SmsLogViewModel>();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, including a return from the detail page.
            await ViewModel.Initialize();
        }

        public SmsLogViewModel ViewModel => BindingContext as SmsLogViewModel;

        private async void LstLogs_OnItemSelected(object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }

            // Resetting selection re-raises this handler with null, which the guard above ignores,
            // and lets the same entry be chosen again.
            LstLogs.SelectedItem = null;

            var wrapper = (SmsLogItemsWrapper)e.SelectedItem;

            var page = resolver.Get<SmsLogItemsPage>();

            // The detail page binds straight to the selected wrapper, not to a view model of its
            // own.
            page.BindingContext = wrapper;

            await Navigation.PushAsync(page);
        }
    }
}
