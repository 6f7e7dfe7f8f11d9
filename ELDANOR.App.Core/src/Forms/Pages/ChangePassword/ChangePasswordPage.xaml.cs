using System;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels.Password;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.ChangePassword
{
    /// <summary>
    /// Change password page: the policy, the three password sections and the change button. It is
    /// opened from the menu and, before sign-in, from the login page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : BaseContentPage
    {
        public ChangePasswordPage(IResolver resolver)
        {
            InitializeComponent();
            BindingContext = resolver.Get<PasswordViewModel>();
        }

        public PasswordViewModel ViewModel => BindingContext as PasswordViewModel;

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            await ViewModel.Initialize();
        }

        private async void BtnChangePassword_OnClicked(object sender, EventArgs e)
        {
            // A signed-in user is signed out by the view model after the change; otherwise the
            // page came from the login page and goes back to it.
            var signedIn = ViewModel.AuthService.CurrentUser != null;

            BtnChangePassword.IsEnabled = false;
            var result = await ViewModel.ResetPassword();
            BtnChangePassword.IsEnabled = true;

            if (result == PasswordViewModel.ChangePasswordResult.Success && !signedIn && Navigation.NavigationStack.Count > 1)
            {
                await Navigation.PopAsync();
            }
        }
    }
}
