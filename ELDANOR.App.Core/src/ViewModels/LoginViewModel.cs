using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Common.SSO;
using ELDANOR.Data.Api.Interfaces;

namespace ELDANOR.App.Core.ViewModels
{
    /// <summary>
    /// Sign-in screen: user name and password, or Microsoft when the chosen school signs in with
    /// Azure AD. The demo credentials are recognised by AuthService itself.
    /// </summary>
    public class LoginViewModel : BaseViewModel
    {
        private readonly ICustomerService customerService;
        private readonly IAzureAuthService azureAuthService;

        private string username;
        private string password;

        public LoginViewModel(IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator,
            ICustomerResources resources,
            ICustomerService customerService,
            IAzureAuthService azureAuthService)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.customerService = customerService;
            this.azureAuthService = azureAuthService;
            Resources = resources;
        }

        /// <summary>
        /// What the login page does next: Success signs in, the Invalid results shake the fields
        /// they name, ChangePassword opens the password page.
        /// </summary>
        public enum LoginResult
        {
            Success,
            InvalidUsername,
            InvalidPassword,
            InvalidCredentials,
            ChangePassword
        }

        public ICustomerResources Resources { get; }

        public string Username
        {
            get => username;
            set => SetProperty(ref username, value);
        }

        public string Password
        {
            get => password;
            set => SetProperty(ref password, value);
        }

        /// <summary>
        /// Read from the school's public settings each time, so it follows a newly chosen school.
        /// </summary>
        public bool LoginWithMicrosoft => customerService.Info?.PublicSettings?.UseLoginFrom == LoginFrom.AzureAD;

        /// <summary>
        /// The message under the login fields is the school's own: it shows only when the school's
        /// translations hold a text for it.
        /// </summary>
        public bool HasCustomMessage => TextSource.Overrides?.Any(t => t.Entries?.ContainsKey("LoginCustomMessage") == true) == true;

        protected override async Task Init()
        {
            EldanorApp.LogAnalytic("Login viewed", new Dictionary<string, string>());

            // The school's settings decide between the two sign-in forms, so they are read before
            // the page binds LoginWithMicrosoft.
            await customerService.Initialize();
            await Resources.InitializeResources();

            OnPropertyChanged(nameof(LoginWithMicrosoft));
            OnPropertyChanged(nameof(HasCustomMessage));
        }

        /// <summary>
        /// Signs in with Microsoft when LoginWithMicrosoft is set, otherwise with the typed user
        /// name and password. With showErrors false no toast or dialog is shown, whatever the
        /// result.
        /// </summary>
        public async Task<LoginResult> TryLogin(bool showErrors = true)
        {
            if (!LoginWithMicrosoft)
            {
                // Empty fields are reported before anything is sent: both empty shakes both.
                var noUsername = string.IsNullOrEmpty(Username);
                var noPassword = string.IsNullOrEmpty(Password);
                if (noUsername && noPassword)
                    return LoginResult.InvalidCredentials;
                if (noUsername)
                    return LoginResult.InvalidUsername;
                if (noPassword)
                    return LoginResult.InvalidPassword;
            }

            if (!ReadyToRunWebservice())
                return LoginResult.InvalidCredentials;

            // The Microsoft sign-in shows its own window, so the loading indicator covers only the
            // call to the school.
            string token = null;
            if (LoginWithMicrosoft)
            {
                // A cancelled or failed Microsoft sign-in gives no token, and nothing is sent to
                // the school.
                token = await azureAuthService.SignInAsync();
                if (string.IsNullOrEmpty(token))
                    return LoginResult.InvalidCredentials;
            }

            ELDANORExceptionCode code;
            ShowLoading();
            try
            {
                code = token != null
                    ? await AuthService.AuthenticateToken(token)
                    : await AuthService.Authenticate(Username, Password);
            }
            finally
            {
                HideLoading();
            }

            var result = ToLoginResult(code);
            EldanorApp.LogAnalytic("Login attempt", new Dictionary<string, string>
            {
                { "Microsoft", LoginWithMicrosoft.ToString() },
                { "Result", result.ToString("G") },
                { "StatusCode", code.ToString("G") }
            });

            if (showErrors && result != LoginResult.Success && result != LoginResult.ChangePassword)
            {
                // Credential results get a toast next to the shaking field; any other code is not
                // about the input, so it is explained in a dialog.
                if (IsCredentialCode(code))
                    ShowToast(code);
                else
                    await ShowEldanorCodeDialog(code);
            }

            return result;
        }

        /// <summary>
        /// Any code that is neither success nor a credential error counts as InvalidCredentials.
        /// </summary>
        private static LoginResult ToLoginResult(ELDANORExceptionCode code)
        {
            switch (code)
            {
                case ELDANORExceptionCode.Success:
                    return LoginResult.Success;
                case ELDANORExceptionCode.ChangePasswordAtNextlogon:
                    return LoginResult.ChangePassword;
                case ELDANORExceptionCode.UserNotFound:
                case ELDANORExceptionCode.UserNotFoundInEldanor:
                    return LoginResult.InvalidUsername;
                case ELDANORExceptionCode.WrongPassword:
                    return LoginResult.InvalidPassword;
                default:
                    return LoginResult.InvalidCredentials;
            }
        }

        private static bool IsCredentialCode(ELDANORExceptionCode code)
        {
            return code == ELDANORExceptionCode.UserNotFound
                   || code == ELDANORExceptionCode.UserNotFoundInEldanor
                   || code == ELDANORExceptionCode.WrongPassword
                   || code == ELDANORExceptionCode.WrongUsernameorPassword;
        }

        /// <summary>
        /// The transition cannot be declined: the only button opens the Pelvarex app's store page.
        /// </summary>
        public async Task PromptPelvarexTransition()
        {
            await ShowDialogBox("PelvarexTransitionMessage", "PelvarexTransitionTitle", "PelvarexTransitionOpenStore");
            DeviceInfo.OpenPelvarexStore();
        }
    }
}
