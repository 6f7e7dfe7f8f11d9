/*
 * Shows a privacy policy in a web view backed by a view model from the resolver. Each time the
 * page appears, it awaits the view model's initialization and then points the browser at the
 * current user's configured policy URL, or at a fixed fallback address.
 */
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.PrivacyPolicy;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.PrivacyPolicy
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPolicyPage : BaseContentPage
    {
        /// <summary>
        /// Null when the binding context is not a PrivacyPolicyViewModel.
        /// </summary>
        public PrivacyPolicyViewModel ViewModel => BindingContext as PrivacyPolicyViewModel;

        public PrivacyPolicyPage(IResolver resolver)
        {
            InitializeComponent();

            BindingContext = resolver.Get<PrivacyPolicyViewModel>();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await ViewModel.Initialize();
            // Runs only after initialization completes, so the user's settings are read
            // afterwards.
            RefreshBrowser();
        }

        private void RefreshBrowser()
        {
            string privacyPolicyUrl = ViewModel.AuthService.CurrentUser.AppSettings.PrivacyPolicyUrl;

            // The fallback applies when the helper reports the configured URL as empty.
            Browser.Source = StringHelper.IsNullOrEmpty(privacyPolicyUrl)
                ? "https://www.vendor.example/privacy-policy/"
                : privacyPolicyUrl;
        }
    }
}
