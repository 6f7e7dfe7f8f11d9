/*
 * Lets the user pick a target from a list, sets it through the view model, then either retries
 * Microsoft sign-in in place or opens the login page. The resolver supplies the view model and
 * pages, and the event aggregator broadcasts the login command. Each time the page appears,
 * customer resources are disposed before the view model reinitializes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using static ELDANOR.Data.Api.API.AzureApi;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Forms.Pages.ChangePassword;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Events.Commands;
using ELDANOR.App.Core.ViewModels.TargetSchool;
using ELDANOR.App.Core.Forms.Pages.Login;
using ELDANOR.App.Core.ViewModels;
using ELDANOR.Common.SSO;

namespace ELDANOR.App.Core.Forms.Pages.TargetSchool
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TargetSchoolPage : BaseContentPage
    {
        IResolver resolver;
        IEventAggregator eventAggregator;
        public TargetSchoolPage(IResolver resolver, IEventAggregator eventAggregator)
        {
            this.resolver = resolver;
            this.eventAggregator = eventAggregator;
            InitializeComponent();
            BindingContext = resolver.Get<TargetSchoolViewModel>();
        }

        /// <summary>
        /// Returns null if the binding context is ever replaced with something other than a
        /// TargetSchoolViewModel.
        /// </summary>
        public TargetSchoolViewModel ViewModel { get { return BindingContext as TargetSchoolViewModel; } }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Disposal is awaited first, so Initialize always runs after the old resources are
            // released.
            await resolver.Get<ICustomerResources>().DisposeResources();
            await ViewModel.Initialize();
        }

        private async void LstTargets_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (!(e.SelectedItem is Customer customer))
            {
                return;
            }

            // Clearing the selection lets the same row be tapped again; the resulting null
            // selection re-enters this handler and exits at the type check.
            LstTargets.SelectedItem = null;

            ViewModel.ShowLoading();

            try
            {
                // Both a false result and an ELDANORException hide the loading indicator and show
                // an error dialog before returning.
                if (!await ViewModel.SetTarget(customer))
                {
                    ViewModel.HideLoading();
                    await ViewModel.ShowDialogBox("TargetInvalidTheme", "Error", "Back");
                    return;
                }
            }
            catch (ELDANORException ex)
			{
                ViewModel.HideLoading();
                await ViewModel.ShowPartialDialogBox("TargetInvalidTheme", $"{ex.ExceptionCode}", "Back");
                return;
            }

            if (ViewModel.SignInType == LoginFrom.AzureAD)
            {
                var viewModel = resolver.Get<LoginViewModel>();
                if (viewModel.LoginWithMicrosoft) //It was signed in while the target is changed.
                {
                    ViewModel.HideLoading();

                    // Only Success and ChangePassword lead anywhere; any other result returns,
                    // leaving the user on this page with loading hidden.
                    switch (await viewModel.TryLogin(false))
                    {
                        case LoginViewModel.LoginResult.Success:
                            await Task.Delay(100);
                            eventAggregator.SendMessage<LoginCommand>();
                            return;
                        case LoginViewModel.LoginResult.ChangePassword:
                            await Navigation.PushAsync(resolver.Get<ChangePasswordPage>());
                            return;
                    }

                    return;
                }
            }

            // Reached when sign-in is not Azure AD, or when Microsoft login is off. The login view
            // model is initialized before the page is pushed.
            LoginPage loginPage = resolver.Get<LoginPage>();
            await loginPage.ViewModel.Initialize();

            ViewModel.HideLoading();
            await Navigation.PushAsync(loginPage);
        }
    }
}
