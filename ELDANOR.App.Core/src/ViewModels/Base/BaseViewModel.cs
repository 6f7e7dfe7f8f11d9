using System;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Events.Commands;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Services;
using ELDANOR.Data.Api.Helpers;
using ELDANOR.Data.Api.Interfaces;
using Xamarin.Forms;

namespace ELDANOR.App.Core.ViewModels.Base
{
    /// <summary>
    /// Base of the screen view models: initialisation with its loading stages, focus tracking,
    /// translated texts, dialogs and toasts, the network check and the signed-in user's picture.
    /// </summary>
    public abstract class BaseViewModel : ViewModel
    {
        private readonly IEventAggregator eventAggregator;
        private bool hasInitialized;
        private byte[] pictureBytes;

        /// <summary>
        /// The file manager is part of the shared constructor shape of every screen view model;
        /// the base itself keeps no files.
        /// </summary>
        protected BaseViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService, IEventAggregator eventAggregator)
        {
            DeviceInfo = deviceInfo;
            Dialog = dialogs;
            AuthService = authService;
            this.eventAggregator = eventAggregator;
        }

        public IDeviceInfoService DeviceInfo { get; }

        public IDialogManager Dialog { get; }

        public IAuthService AuthService { get; }

        #region Initialisation

        /// <summary>
        /// False until the first Initialize has finished, so views can hide content that is not
        /// loaded yet.
        /// </summary>
        public bool HasInitialized
        {
            get => hasInitialized;
            private set
            {
                if (hasInitialized == value)
                    return;

                hasInitialized = value;
                // Both visibility flags may depend on HasInitialized in subclasses.
                OnPropertyChanged(nameof(ShowView));
                OnPropertyChanged(nameof(ShowEmptyState));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Runs Init on every call, not only the first, so each Init decides itself what to skip
        /// when it has run before. An exception from Init reaches the caller and leaves
        /// HasInitialized as it was.
        /// </summary>
        public async Task Initialize()
        {
            if (ShowLoadingOnInit())
            {
                await ShowLoadingFor(Init);
            }
            else
            {
                await Init();
            }

            HasInitialized = true;
        }

        protected virtual Task Init()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// View models that show their own loading state, such as a ViewModelLoader, return false
        /// to keep the base loading indicator away during Init.
        /// </summary>
        protected virtual bool ShowLoadingOnInit()
        {
            return true;
        }

        /// <summary>
        /// Handles the result code of the first stage of a load, the web service call. A success
        /// code returns true and shows nothing; any other code is shown as an error toast and
        /// returns false, so the caller can stop or fall back.
        /// </summary>
        public bool LoadFirstStage(ELDANORExceptionCode code = ELDANORExceptionCode.Success)
        {
            if (code.IsSuccessful())
                return true;

            ShowToast(code);
            return false;
        }

        /// <summary>
        /// Ends a load: the loading indicator goes away and the views re-read whether to show the
        /// content or the empty state.
        /// </summary>
        public void LoadFinalStage()
        {
            HideLoading();
            OnPropertyChanged(nameof(ShowView));
            OnPropertyChanged(nameof(ShowEmptyState));
        }

        public virtual bool ShowView => HasInitialized;

        /// <summary>
        /// The base has no data of its own, so only subclasses that know their items can be empty
        /// show the empty state.
        /// </summary>
        public virtual bool ShowEmptyState => false;

        /// <summary>
        /// Runs after the resolver has built the view model and before the caller gets it.
        /// </summary>
        public virtual void OnResolved()
        {
        }

        #endregion

        #region Focus

        public bool IsFocused { get; private set; }

        /// <summary>
        /// Called when the view appears. While focused the view model follows language changes.
        /// </summary>
        public virtual void Focused()
        {
            IsFocused = true;
            // Removed first so a second Focused without Unfocused keeps one handler.
            TextSource.LanguageChanged -= TextSourceOnLanguageChanged;
            TextSource.LanguageChanged += TextSourceOnLanguageChanged;
        }

        public virtual void Unfocused()
        {
            IsFocused = false;
            TextSource.LanguageChanged -= TextSourceOnLanguageChanged;
        }

        private void TextSourceOnLanguageChanged(object sender, EventArgs e)
        {
            OnTextSourceChanged();
        }

        #endregion

        #region Texts

        /// <summary>
        /// The translator in use; pages and wrappers read their texts from it too.
        /// </summary>
        public ITranslator TextSource => Translator.Instance;

        /// <summary>
        /// The key is the class name followed by "Title", e.g. "SettingsViewModelTitle".
        /// </summary>
        public virtual string TitleTextSource => Translate(GetType().Name + "Title");

        /// <summary>
        /// Called when the language changes while focused; the base only refreshes the title.
        /// </summary>
        public virtual void OnTextSourceChanged()
        {
            OnPropertyChanged(nameof(TitleTextSource));
        }

        public string Translate(string key)
        {
            return TextSource.GetText(key);
        }

        /// <summary>
        /// Version and build, e.g. "2.4.1 (318)".
        /// </summary>
        public string AppVersion => $"{DeviceInfo.AppVersion} ({DeviceInfo.BuildVersion})";

        #endregion

        #region Web service

        /// <summary>
        /// Without a network the no-network dialog is shown, without waiting for it, and false
        /// is returned so the caller skips its web service call.
        /// </summary>
        public bool ReadyToRunWebservice()
        {
            if (DeviceInfo.IsNetworkAvailable)
                return true;

            _ = ShowEldanorCodeDialog(ELDANORExceptionCode.NoNetworkAvailable);
            return false;
        }

        /// <summary>
        /// Signs out, then sends LogoutCommand on the main thread, where the app shows its first
        /// page again.
        /// </summary>
        public async void LogMeOut(bool fasttrack)
        {
            ShowLoading();
            try
            {
                await AuthService.Logout(fasttrack);
            }
            finally
            {
                HideLoading();
            }

            eventAggregator.SendMessage<LogoutCommand>(Device.BeginInvokeOnMainThread);
        }

        #endregion

        #region Dialogs

        /// <summary>
        /// Returns true when the OK button is chosen; with no cancel button only OK is shown.
        /// </summary>
        public Task<bool> ShowDialogBox(TranslationString message, TranslationString title, TranslationString okButton, TranslationString cancelButton = null)
        {
            return Dialog.ShowDialog(
                Text(title),
                Text(message),
                Text(okButton),
                Text(cancelButton));
        }

        /// <summary>
        /// Like ShowDialogBox, but the title is shown as it stands, e.g. an error code.
        /// </summary>
        public Task<bool> ShowPartialDialogBox(TranslationString message, string title, TranslationString okButton)
        {
            return Dialog.ShowDialog(title, Text(message), Text(okButton));
        }

        /// <summary>
        /// Asks before a delete; true means the user confirmed.
        /// </summary>
        public Task<bool> ShowDialogBoxDeleteAction()
        {
            return ShowDialogBox("DeleteConfirmMessage", "Delete", "Delete", "Cancel");
        }

        /// <summary>
        /// The text is prefilled as it stands. Returns the entered text, or null when cancelled.
        /// </summary>
        public Task<string> ShowInputDialog(TranslationString message, TranslationString title, TranslationString okButton, TranslationString cancelButton, TranslationString placeholder, string text = null)
        {
            return Dialog.ShowInputDialog(
                Text(title),
                Text(message),
                Text(okButton),
                Text(cancelButton),
                Text(placeholder),
                text);
        }

        /// <summary>
        /// The code's name is its translation key, e.g. "NoNetworkAvailable".
        /// </summary>
        public Task ShowEldanorCodeDialog(ELDANORExceptionCode code)
        {
            return ShowDialogBox(code.ToString(), "Error", "Ok");
        }

        /// <summary>
        /// Shows a message, such as the server's, as it stands under the translated code as the
        /// title.
        /// </summary>
        public Task ShowEldanorCodeDialog(string message, ELDANORExceptionCode code)
        {
            return ShowDialogBox(new TranslationString(message, true), code.ToString(), "Ok");
        }

        /// <summary>
        /// Version, build and device details, for support.
        /// </summary>
        public Task ShowAppInfo()
        {
            var info = $"{AppVersion}{Environment.NewLine}"
                       + $"{DeviceInfo.DevicePlatform} {DeviceInfo.DeviceName}{Environment.NewLine}"
                       + DeviceInfo.DeviceId;

            if (!string.IsNullOrEmpty(AuthService.Username))
                info += Environment.NewLine + AuthService.Username;

            return ShowDialogBox(new TranslationString(info, true), "AppVersionInfo", "Ok");
        }

        /// <summary>
        /// Three seconds long. Disposing the result closes the toast early.
        /// </summary>
        public IDisposable ShowToast(TranslationString message, ToastLevel level)
        {
            return ShowToast(message, level, TimeSpan.FromSeconds(3));
        }

        public IDisposable ShowToast(TranslationString message, ToastLevel level, TimeSpan duration)
        {
            return Dialog.ShowToast(Text(message), duration, level);
        }

        /// <summary>
        /// A success code gives a success toast, any other code an error toast; the code's name
        /// is its translation key.
        /// </summary>
        public IDisposable ShowToast(ELDANORExceptionCode code)
        {
            return ShowToast(code.ToString(), code.IsSuccessful() ? ToastLevel.Success : ToastLevel.Error);
        }

        /// <summary>
        /// Every ShowLoading needs a matching HideLoading. Without a text "Loading" is shown.
        /// </summary>
        public void ShowLoading(TranslationString loadingText = null)
        {
            Dialog.ShowLoading(Text(loadingText ?? "Loading"));
        }

        public void HideLoading()
        {
            Dialog.HideLoading();
        }

        /// <summary>
        /// Runs the operation and shows the loading indicator only if it is still running after
        /// time milliseconds, so quick operations never flash it. The indicator is hidden even when
        /// the operation throws.
        /// </summary>
        public async Task<T> ShowLoadingFor<T>(Func<Task<T>> operation, double time = 400, TranslationString loadingText = null)
        {
            var op = operation();

            await Task.WhenAny(op, Task.Delay(TimeSpan.FromMilliseconds(time)));
            if (op.IsCompleted)
                return await op;

            ShowLoading(loadingText);
            try
            {
                return await op;
            }
            finally
            {
                HideLoading();
            }
        }

        public Task ShowLoadingFor(Func<Task> operation, double time = 400, TranslationString loadingText = null)
        {
            return ShowLoadingFor(async () =>
            {
                await operation();
                return true;
            }, time, loadingText);
        }

        /// <summary>
        /// The action runs on a worker thread, so the indicator can show while it works.
        /// </summary>
        public Task ShowLoadingFor(Action action, double time = 400, TranslationString loadingText = null)
        {
            return ShowLoadingFor(() => Task.Run(action), time, loadingText);
        }

        /// <summary>
        /// A null text stays null, so an optional button is left out.
        /// </summary>
        private string Text(TranslationString text)
        {
            return text?.TranslateIfNeeded(TextSource);
        }

        #endregion

        #region Picture

        /// <summary>
        /// The signed-in person's picture, as downloaded.
        /// </summary>
        public byte[] PictureBytes
        {
            get => pictureBytes;
            set
            {
                if (!SetProperty(ref pictureBytes, value))
                    return;

                OnPictureBytesChanged();
            }
        }

        /// <summary>
        /// An empty array counts as no picture.
        /// </summary>
        public bool HasPicture => PictureBytes != null && PictureBytes.Length > 0;

        protected virtual void OnPictureBytesChanged()
        {
            OnPropertyChanged(nameof(HasPicture));
        }

        #endregion
    }
}
