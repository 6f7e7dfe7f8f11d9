/*
 * Runs the change-password screen: it shows the signed-in username and the server's password
 * policy, and submits an old, new and repeated password. Init sets Username and then, if the web
 * service can be used, hands GetSettings and SetSettings to Loader, which feeds the fetched
 * settings into Settings. ResetPassword first runs ValidatePassword. Only if every field check
 * passes does it call the API, report the outcome in a dialog and possibly log the user out.
 */
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Password;

namespace ELDANOR.App.Core.ViewModels.Password
{
	public class PasswordViewModel : BaseViewModel
	{
		private readonly IPasswordApi passwordApi;
		private string username;
		/// <summary>
		/// Null until Loader delivers settings; PasswordPolicy shows the translated loading text
		/// while it is null.
		/// </summary>
		private ELDANOR.Data.Models.Password.Settings settings;

		public PasswordViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService, IEventAggregator eventAggregator, IPasswordApi passwordApi)
			: base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
		{
			this.passwordApi = passwordApi;
			Loader = new Utilities.AsyncLoader.ViewModels.ViewModelLoader<ELDANOR.Data.Models.Password.Settings>();
		}

		public Utilities.AsyncLoader.ViewModels.ViewModelLoader<ELDANOR.Data.Models.Password.Settings> Loader { get; }

		protected override bool ShowLoadingOnInit()
		{
			return false;
		}

		/// <summary>
		/// Re-raises the translated username line so it follows a language change.
		/// </summary>
		public override void OnTextSourceChanged()
		{
			OnPropertyChanged(nameof(ChangeUsernameText));
		}

		public string Username
		{
			get => username;
			private set
			{
				if (string.Equals(username, value, System.StringComparison.Ordinal)) return;

				username = value;
				OnPropertyChanged(nameof(ChangeUsernameText));
				OnPropertyChanged(nameof(ChangeUsernameVisible));
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// The translated text is used as the format pattern with Username as its first argument.
		/// </summary>
		public string ChangeUsernameText => string.Format(Translate(nameof(TranslationStrings.CurrentUsername)), Username);
		public bool ChangeUsernameVisible => !string.IsNullOrEmpty(Username);

		protected override async Task Init()
		{
			// Username is read from AuthService only when Token is null or empty; otherwise it is
			// null, which hides the username line.
			Username = string.IsNullOrEmpty(AuthService.Token)
				? AuthService.Username
				: null;

			if (!ReadyToRunWebservice())
				return;

			await Loader.Load(this.GetSettings, this.SetSettings);
		}

		private Task<ELDANOR.Data.Models.Password.Settings> GetSettings()
		{
			// The current UI language name is sent so the policy text comes back in that language.
			return passwordApi.GetPasswordSettings(TextSource.Language.Name);
		}

		private void SetSettings(ELDANOR.Data.Models.Password.Settings settings)
		{
			Settings = settings;
		}

		public string PasswordPolicy => Settings == null ? Translate(nameof(TranslationStrings.Loading)) : Settings.ResetPasswordPolicyDescription;

		public ELDANOR.Data.Models.Password.Settings Settings
		{
			get => settings;
			private set
			{
				// Equals treats two nulls as equal, so clearing an already empty value raises no
				// notifications.
				if (Equals(settings, value)) return;

				settings = value;
				OnPropertyChanged(nameof(PasswordPolicy));
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Validation failures return at once; ValidatePassword has already shown a toast. Only
		/// ELDANORException is turned into FailedToChange, and any other exception reaches the
		/// caller.
		/// </summary>
		public async Task<ChangePasswordResult> ResetPassword()
		{
			var passwordValidation = ValidatePassword();
			if (passwordValidation != ChangePasswordResult.Success)
				return passwordValidation;

			try
			{
				await TaskHelper.LongRunLoading(passwordApi.PasswordReset(TextSource.Language.Name, OldPassword, NewPassword, RepeatNewPassword), this);

				await ShowDialogBox(TranslationStrings.ChangePasswordLogoutMessage, TranslationStrings.Success, TranslationStrings.Ok);

				// Logs out only when a user is signed in.
				if (AuthService.CurrentUser != null)
				{
					LogMeOut(false);
				}

				return ChangePasswordResult.Success;
			}
			catch (ELDANORException eldanorException)
			{
				if (!string.IsNullOrWhiteSpace(eldanorException?.Message))
				{
					// The server message is shown with its "<br />" tags replaced by newlines.
					await ShowEldanorCodeDialog(eldanorException.Message.Replace("<br />", "\n"), eldanorException.ExceptionCode);
				}
				else
				{
					await ShowEldanorCodeDialog(eldanorException.ExceptionCode);
				}

				return ChangePasswordResult.FailedToChange;
			}
		}

		/// <summary>
		/// The checks run in order and the first failure wins. For example, old "a", new "x" and
		/// repeat "y" pass the three blank checks and return InvalidMatchingNewPassword.
		/// Whitespace-only fields count as missing.
		/// </summary>
		private ChangePasswordResult ValidatePassword()
		{
			if (string.IsNullOrWhiteSpace(OldPassword))
			{
				ShowToast(TranslationStrings.OldPasswordTooShortError, ToastLevel.Error);

				return ChangePasswordResult.InvalidOldPassword;
			}

			if (string.IsNullOrWhiteSpace(NewPassword))
			{
				ShowToast(TranslationStrings.NewPasswordTooShortError, ToastLevel.Error);

				return ChangePasswordResult.InvalidNewPassword;
			}

			if (string.IsNullOrWhiteSpace(RepeatNewPassword))
			{
				ShowToast(TranslationStrings.RepeatPasswordTooShortError, ToastLevel.Error);

				return ChangePasswordResult.InvalidRepeatNewPassword;
			}

			// String inequality here is an ordinal, case-sensitive comparison.
			if (NewPassword != RepeatNewPassword)
			{
				ShowToast(TranslationStrings.NotMatchingMessage, ToastLevel.Error);

				return ChangePasswordResult.InvalidMatchingNewPassword;
			}

			return ChangePasswordResult.Success;
		}

		private string oldPassword = string.Empty;

		public string OldPassword
		{
			get => oldPassword;
			set
			{
				if (string.Equals(oldPassword, value, System.StringComparison.Ordinal)) return;

				oldPassword = value;
				OnPropertyChanged();
			}
		}

		private string newPassword = string.Empty;

		public string NewPassword
		{
			get => newPassword;
			set
			{
				if (string.Equals(newPassword, value, System.StringComparison.Ordinal)) return;

				newPassword = value;
				OnPropertyChanged();
			}
		}

		private string repeatNewPassword = string.Empty;

		public string RepeatNewPassword
		{
			get => repeatNewPassword;
			set
			{
				if (string.Equals(repeatNewPassword, value, System.StringComparison.Ordinal)) return;

				repeatNewPassword = value;
				OnPropertyChanged();
			}
		}

		public enum ChangePasswordResult
		{
			Success,
			InvalidOldPassword,
			InvalidNewPassword,
			InvalidRepeatNewPassword,
			InvalidMatchingNewPassword,
			FailedToChange
		}
	}
}
