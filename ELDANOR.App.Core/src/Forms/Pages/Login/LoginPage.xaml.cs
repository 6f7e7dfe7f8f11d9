/*
 * Login screen page that sets its binding context to a LoginViewModel from the resolver and maps
 * each login result to on-screen feedback. A failed field shakes, a password-change result opens
 * the change-password page, and success publishes a LoginCommand through the event aggregator.
 * Both login buttons call the same TryLogin. The view model's LoginWithMicrosoft flag decides
 * which button does anything. A counter shared by two tap handlers detects a version, logo,
 * version tap sequence that opens app info.
 */
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Events.Commands;
using ELDANOR.App.Core.Forms.Pages;
using ELDANOR.App.Core.Forms.Pages.ChangePassword;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ELDANOR.App.Core.Forms.Pages.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : BaseContentPage
    {
        private readonly IResolver resolver;
        /// <summary>
        /// Tap-sequence progress shared by Version_OnTapped and Logo_OnTapped: 0 is no progress, 1
        /// follows a version tap, 2 follows a version tap and then a logo tap.
        /// </summary>
        private int counter = 0;
        private readonly IEventAggregator eventAggregator;

        public LoginPage(IResolver resolver, IEventAggregator eventAggregator)
        {
            this.resolver = resolver;
            this.eventAggregator = eventAggregator;
            InitializeComponent();

            // The ViewModel property casts this binding context, so it returns null if the context
            // is later replaced with another type.
            this.BindingContext = this.resolver.Get<LoginViewModel>();
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // The bar is shown only when this page sits above another on the stack, for example a
            // stack count of 2 after a push.
            NavigationPage.SetHasNavigationBar(this, this.Navigation.NavigationStack.Count > 1);

            // This is read before awaiting Initialize, so the transition prompt below depends on
            // the state from before this appearance's initialization.
            var firstInit = !this.ViewModel.HasInitialized;
            await this.ViewModel.Initialize();
            
            // wait to show Pelvarex transition warning
            if (resolver.Get<ICustomerSettings>().PelvarexForceTransition && firstInit)
            {
                await Task.Delay(500);
                await this.ViewModel.PromptPelvarexTransition();
            }
        }

        public LoginViewModel ViewModel => this.BindingContext as LoginViewModel;

        private async void BtnLogin_OnClicked(object sender, System.EventArgs e)
        {
            if (this.ViewModel.LoginWithMicrosoft)
            {
                return; // Don't proceed if we're logging in with AAD
            }
            // The button is disabled while the attempt is awaited so that repeated taps cannot
            // start a second login. It is enabled again after every handled or unhandled result.
            this.BtnLogin.IsEnabled = false;
            var result = await this.ViewModel.TryLogin();
            switch (result)
            {
                case LoginViewModel.LoginResult.Success:
                    await Task.Delay(100); // Makes the menus work better after logging in by delaying publishing the LoginCommand
                    this.eventAggregator.SendMessage<LoginCommand>();
                    break;
                case LoginViewModel.LoginResult.InvalidUsername:
                    await this.TxtUsername.AnimateShake();
                    break;
                case LoginViewModel.LoginResult.InvalidPassword:
                    await this.TxtPassword.AnimateShake();
                    break;
                case LoginViewModel.LoginResult.InvalidCredentials:
                    await Task.WhenAll(
                        this.TxtUsername.AnimateShake(),
                        this.TxtPassword.AnimateShake()
                    );
                    break;
                case LoginViewModel.LoginResult.ChangePassword:
                    // The typed password is cleared before the change-password page is pushed, so
                    // it is not left in the view model.
                    this.ViewModel.Password = string.Empty;
                    await this.Navigation.PushAsync(resolver.Get<ChangePasswordPage>());
                    break;
            }
            this.BtnLogin.IsEnabled = true;
        }

        private async void BtnLoginWithMicrosoft_OnClicked(object sender, System.EventArgs e)
        {
            // This guard is the mirror of the one in BtnLogin_OnClicked, so only the button
            // matching the current login mode acts.
            if (!ViewModel.LoginWithMicrosoft)
            {
                return;
            }
            this.BtnLoginWithMicrosoft.IsEnabled = false;
            var result = await this.ViewModel.TryLogin();
            switch (result)
            {
                case LoginViewModel.LoginResult.Success:
                    await Task.Delay(100); // Makes the menus work better after logging in by delaying publishing the LoginCommand
                    this.eventAggregator.SendMessage<LoginCommand>();
                    break;
                // Username-only and password-only results are not handled here and go straight to
                // re-enabling the button.
                case LoginViewModel.LoginResult.InvalidCredentials:
                    await this.BtnLoginWithMicrosoft.AnimateShake();
                    break;
                case LoginViewModel.LoginResult.ChangePassword:
                    this.ViewModel.Password = string.Empty;
                    await this.Navigation.PushAsync(resolver.Get<ChangePasswordPage>());
                    break;
            }
            this.BtnLoginWithMicrosoft.IsEnabled = true;
        }

        private void TxtUsername_OnCompleted(object sender, System.EventArgs e)
        {
            this.TxtPassword.Focus();
        }

        private void TxtPassword_OnCompleted(object sender, System.EventArgs e)
        {
            // Submitting from the keyboard needs both fields filled. It reuses the button handler,
            // so that handler's login-mode guard and button disabling still apply.
            if (this.ViewModel.Username.IsNullOrEmpty() || this.ViewModel.Password.IsNullOrEmpty())
            {
                return;
            }
            BtnLogin_OnClicked(sender, e);
        }

        private async void Version_OnTapped(object sender, System.EventArgs e)
        {
            // Trace: a version tap moves 0 to 1, a logo tap moves 1 to 2, and a version tap at 2
            // resets to 0 and shows app info. A version tap at 1 resets to 0.
            switch (counter)
            {
                case 0:
                    counter++;
                    break;
                case 2:
                    counter = 0;
                    await this.ViewModel.ShowAppInfo();
                    break;
                default:
                    counter = 0;
                    break;
            }
        }

        private void Logo_OnTapped(object sender, System.EventArgs e)
        {
            // A logo tap only advances the sequence directly after a first version tap. Any other
            // logo tap restarts it.
            if (counter == 1)
            {
                counter++;
            }
            else
            {
                counter = 0;
            }
        }
    }
}
