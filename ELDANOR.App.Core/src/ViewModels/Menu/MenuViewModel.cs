/*
 * Drives the main menu. Init empties the menu list; without a network it only rebuilds the menu
 * and shows a no-connection dialog. Otherwise it loads resources, refreshes app settings at most
 * once per calendar day, saves the login, fetches user info, stores SMS alert settings when that
 * menu type is valid, rebuilds the menu, loads the profile picture and subscribes to notification
 * signals. Pending notifications are taken from the notification service and raised through
 * NotificationReceived. A MainMenuItemsChanged message rebuilds the menu. SetupPushNotifications
 * registers the device for push and writes default subscriptions when the server returns none.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Events.Commands;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models;
using ELDANOR.App.Core.Resources;
using ELDANOR.App.Core.Resources.Image;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Common;
using static ELDANOR.Common.App;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.App;
using ELDANOR.Data.Models.Settings;
using ELDANOR.Data.Models.Sms.Alert;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ELDANOR.App.Core.ViewModels.Menu
{
    public class MenuViewModel : BaseViewModel, IListener<MainMenuItemsChanged>
    {
        private readonly INotificationService service;
        private readonly IMenuService menuService;
        private readonly IStorage<SmsAlertSettings> smsAlertStorage;
        private readonly IMenuTypeValidatorService menuValidator;

        /// <summary>
        /// Menu entries bound by the view; SetupMenuItems replaces their content on the main
        /// thread.
        /// </summary>
        public ObservableCollection<MenuWrapper> Licenses { get; } = new ObservableCollection<MenuWrapper>();
        private readonly IUserInfoApi userInfoApi;
        private readonly ILoginApi loginApi;
        private readonly IPushNotificationApi pushNotificationApi;
        private readonly INewsApi newsApi;
        private readonly ISmsAlertApi smsAlertApi;
        private readonly IAzureApi azureApi;

        /// <summary>
        /// Setting a new value also raises change notifications for Fullname and NameText, because
        /// both are computed from it; assigning an equal value raises nothing.
        /// </summary>
        private UserInfoItem UserInfoItem
        {
            get => userInfoItem;
            set
            {
                if (Equals(userInfoItem, value))
                    return;

                userInfoItem = value;
                OnPropertyChanged(nameof(Fullname));
                OnPropertyChanged(nameof(NameText));
                OnPropertyChanged(nameof(UserInfoItem));
            }
        }

        public MenuViewModel(IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            INotificationService service,
            IMenuService menuService,
            IEventAggregator eventAggregator,
            IAuthService authService,
            IStorage<SmsAlertSettings> smsAlertStorage,
            IMenuTypeValidatorService menuValidator,
            ICustomerResources resources,
            ILoginApi loginApi,
            IUserInfoApi userInfoApi,
            IPushNotificationApi pushNotificationApi,
            INewsApi newsApi,
            ISmsAlertApi smsAlertApi,
            IAzureApi azureApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.service = service;
            this.menuService = menuService;
            this.smsAlertStorage = smsAlertStorage;
            this.menuValidator = menuValidator;
            this.loginApi = loginApi;
            this.userInfoApi = userInfoApi;
            this.pushNotificationApi = pushNotificationApi;
            this.newsApi = newsApi;
            this.smsAlertApi = smsAlertApi;
            this.azureApi = azureApi;
            // Registering here means Handle can run for a MainMenuItemsChanged message as soon as
            // construction finishes, even before Init.
            eventAggregator.AddListener(this);
            Resources = resources;
        }

        public ICustomerResources Resources { get; }

        /// <summary>
        /// Joins first and last name with one space, so "Ann" and "Lee" give "Ann Lee"; until user
        /// info has loaded, or if that fetch failed, it falls back to the signed-in username.
        /// </summary>
        public string Fullname
        {
            get
            {
                if (UserInfoItem != null)
                    return UserInfoItem.FirstName + " " + UserInfoItem.LastName;

                return AuthService.Username;
            }
        }

        /// <inheritdoc />
        protected override async Task Init()
        {
            if (Licenses.Any())
                Licenses.Clear();

            // Offline, the menu is still built and the user is told, but none of the server calls
            // below are made.
            if (!DeviceInfo.IsNetworkAvailable)
            {
                await SetupMenuItems();
                await ShowDialogBox("MenuNoConnMessage", "MenuNoConnTitle", "Ok");
                return;
            }

            await Resources.InitializeResources();
            // The first check delivers a notification that is already waiting before the slower
            // calls below; the one at the end catches any stored while they ran.
            CheckNotifications();

            // App settings are fetched only when the stored user was last updated on a different
            // day than today. A null result means a dialog was already shown and stops Init before
            // the menu is built; an ELDANORException, already shown as a dialog and rethrown by
            // AppSettingsResult, logs the user out and clears the stored current CID.
            if (AuthService.CurrentUser != null && AuthService.CurrentUser.LastUpdated.Date != Time.Now.Date)
            {
                try
                {
                    var settings = await AppSettingsResult();
                    if (settings == null)
                        return;

                    AuthService.CurrentUser.AppSettings = settings;
                }
                catch (ELDANORException ex)
                {
                    EldanorApp.LogException(ex);
                    LogMeOut(false);
                    Preferences.Set("CurrentCID", "");
                    return;
                }
            }

            AuthService.SaveLogin();
            await UserInfoResult();

            // A null result, whose errors SmsAlertSettings already handled, leaves the stored SMS
            // alert settings untouched.
            if (menuValidator.ValidMenuType(MenuType.SmsAlert))
            {
                var smsAlertSettings = await SmsAlertSettings();
                if (smsAlertSettings != null)
                    await smsAlertStorage.Save(smsAlertSettings);
            }

            await SetupMenuItems();

            await LoadProfilePicture();

            // Removing before adding keeps a single subscription when Init runs more than once, so
            // each signal triggers one check.
            service.NotificationReceived -= ServiceNotificationReceived;
            service.NotificationReceived += ServiceNotificationReceived;
            CheckNotifications();
        }


        /// <summary>
        /// Returns at once when the base already reports a picture. Otherwise it takes the first
        /// non-empty URL in the order small picture, approved, pending, full picture, and returns
        /// if all are empty. Download failures and invalid bytes are swallowed and leave
        /// PictureBytes unchanged. An ELDANORException from the user info call is passed to
        /// LoadFirstStage, and an HTTP response error is ignored.
        /// </summary>
        private async Task LoadProfilePicture()
        {
            if (HasPicture)
                return;

            try
            {
                var userInfo = await userInfoApi.GetUserInfo();

                var imageUrl = userInfo.PictureUrlSmall;

                if (imageUrl.IsNullOrEmpty())
                    imageUrl = userInfo.ApprovedPictureUrl;

                if (imageUrl.IsNullOrEmpty())
                    imageUrl = userInfo.PendingPictureUrl;

                if (imageUrl.IsNullOrEmpty())
                    imageUrl = userInfo.PictureUrl;

                if (imageUrl.IsNullOrEmpty())
                    return;

                try
                {
                    var result = await ImageDownloader.GetImageBytes(AuthService, imageUrl);

                    if (ImageHelper.IsImageValid(result))
                        PictureBytes = result;
                }
                catch
                {
                    // ignored
                }
            }
            catch (ELDANORException ex)
            {
                LoadFirstStage(ex.ExceptionCode);
            }
            catch (Jeffijoe.HttpClientGoodies.HttpResponseException)
            {
                //do nothing
            }
        }

        /// <summary>
        /// On an Unauthorized error the request is tried once more; if that second attempt fails,
        /// its code goes to LoadFirstStage and null is returned. Any other error code is shown in a
        /// dialog and also yields null. Exceptions other than ELDANORException propagate to Init.
        /// </summary>
        private async Task<SmsAlertSettings> SmsAlertSettings()
        {
            try
            {
                return await smsAlertApi.GetSmsAlertSettings();
            }
            catch (ELDANORException ex)
            {
                if (ex.ExceptionCode == ELDANORExceptionCode.Unauthorized)
                {
                    try
                    {
                        return await smsAlertApi.GetSmsAlertSettings();
                    }
                    catch (ELDANORException exception)
                    {
                        LoadFirstStage(exception.ExceptionCode);
                        return null;
                    }
                }
                await ShowEldanorCodeDialog(ex.ExceptionCode);
                return null;
            }
        }

        /// <summary>
        /// Every handled failure shows a dialog first. ELDANORException is rethrown so Init can log
        /// the user out; HTTP response and request errors map to fixed codes and return null, which
        /// makes Init stop. Other exceptions propagate.
        /// </summary>
        private async Task<AppSettings> AppSettingsResult()
        {
            try
            {
                return await loginApi.GetAppSettings();
            }
            catch (ELDANORException ex)
            {
                await ShowEldanorCodeDialog(ex.ExceptionCode);
                throw;
            }
            catch (Jeffijoe.HttpClientGoodies.HttpResponseException)
            {
                await ShowEldanorCodeDialog(ELDANORExceptionCode.AppSettingsControllerReturnedError);
                return null;
            }
            catch (System.Net.Http.HttpRequestException)
            {
                await ShowEldanorCodeDialog(ELDANORExceptionCode.NoNetworkAvailable);
                return null;
            }
        }

        /// <summary>
        /// Any failure is logged and leaves UserInfoItem as it was, so Fullname keeps falling back
        /// to the username.
        /// </summary>
        private async Task UserInfoResult()
        {
            try
            {
                UserInfoItem = await userInfoApi.GetUserInfo();
            }
            catch (Exception err)
            {
                EldanorApp.LogException(err);
            }
        }

        /// <summary>
        /// Sends the token only when it differs from the one on CurrentUser, and stores it locally
        /// before the call. If the call fails and LoadFirstStage returns false, the token is
        /// cleared and LastUpdated is moved one day back, so the next Init sees a different date
        /// and refreshes app settings.
        /// </summary>
        private async Task UpdatePushTokenResult(string pushToken)
        {
            if (AuthService.CurrentUser == null)
                return;

            if (AuthService.CurrentUser.PushToken != pushToken)
            {
                AuthService.CurrentUser.PushToken = pushToken;
                try
                {
                    await pushNotificationApi.UpdatePushToken(pushToken);
                }
                catch (ELDANORException ex)
                {
                    if (!LoadFirstStage(ex.ExceptionCode))
                    {
                        AuthService.CurrentUser.PushToken = string.Empty;
                        AuthService.CurrentUser.LastUpdated = Time.Now.AddDays(-1);
                    }
                }
            }
        }

        /// <summary>
        /// The collection is bound to the UI, so clearing, the menu service call and the adds run
        /// on the main thread. The TaskCompletionSource lets callers await that posted work and
        /// receive its exception; the posted lambda alone returns nothing awaitable.
        /// </summary>
        private async Task SetupMenuItems()
        {
            var tcs = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Set on every rebuild, before CreateMenuItems runs.
                    TextSource.Language = CultureInfoHelper.GetCultureInfo();
                    Licenses.Clear();

                    var items = await menuService.CreateMenuItems();

                    foreach (var item in items)
                        Licenses.Add(item);

                    tcs.SetResult(true);
                }
                catch (Exception err)
                {
                    tcs.SetException(err);
                }
            });

            await tcs.Task;
        }

        /// <summary>
        /// Never null: a null Fullname becomes an empty string.
        /// </summary>
        public string NameText => Fullname ?? "";

        public event EventHandler<BaseNotificationItem> NotificationReceived;
        private UserInfoItem userInfoItem;

        /// <summary>
        /// Clearing the stored notification before raising the event keeps later checks, from Init
        /// or from the service signal, from raising the same one again.
        /// </summary>
        private void CheckNotifications()
        {
            var notification = service.GetNotification();

            if (notification == null)
                return;

            service.SetNotification(null);
            NotificationReceived?.Invoke(this, notification);
        }

        private void ServiceNotificationReceived(object sender, EventArgs eventArgs)
        {
            CheckNotifications();
        }

        /// <summary>
        /// Being async void, this method is the only place its exceptions can be caught, so a
        /// failed rebuild is logged here.
        /// </summary>
        public async void Handle(MainMenuItemsChanged message)
        {
            try
            {
                await SetupMenuItems();
            }
            catch (Exception err)
            {
                EldanorApp.LogException(err);
            }
        }

        public Task<NewsItem> GetNewsEntity(int newsId)
        {
            return newsApi.GetNewsEntity(newsId);
        }

        /// <summary>
        /// Reads push settings from CurrentUser.AppSettings; with no current user or settings the
        /// resulting exception lands in the last catch and shows an error toast.
        /// </summary>
        public async Task SetupPushNotifications()
        {
            try
            {
                AppPushSettings pushSettings = AuthService.CurrentUser.AppSettings.PushSettings;

                var cid = Preferences.Get("CurrentCID", 0);
                // The push choice is read from preferences grouped under the current CID, so each
                // CID keeps its own choice; 0 is the default.
                int pushChoice = Preferences.Get("PushChoice", 0, $"{cid}");

                // Waits one second before registering when there are no connection settings, or
                // any entry has both HubName and ListenEndpoint blank, unless the push choice is
                // AlwaysActive.
                if ((pushSettings?.ConnectionSettings == null || pushSettings.ConnectionSettings.Length == 0 ||
                     (pushSettings?.ConnectionSettings?.Any(c => string.IsNullOrWhiteSpace(c.HubName) &&
                                                                 string.IsNullOrWhiteSpace(c.ListenEndpoint)) ?? false)) &&
                    pushChoice != (int) PushChoice.AlwaysActive)
                {
                    await Task.Delay(1000);
                }

                // When the frontend version check passes, the device id, token and platform are
                // registered with the API only if the user accepts push; otherwise the push
                // settings and username go to the device service.
                if (Xamarin.Forms.Application.Current.EldanorApplication().GreaterEldanorFrontendVersion(new DateTime(2022, 6, 20)))
                {
                    var acceptPush = await DeviceInfo.AcceptPush();
                    var devicePushToken = await DeviceInfo.GetDeviceToken();

                    if (acceptPush)
                    {
                        var pushInfo = new DevicePushInfoCommand()
                        {
                            DeviceID = DeviceInfo.DeviceId,
                            DeviceToken = devicePushToken,
                            DeviceOS = DeviceInfo.DevicePlatform
                        };
                        
                        await pushNotificationApi.RegisterPush(pushInfo);
                    }
                }
                else
                    await DeviceInfo.UpdatePushToken(pushSettings, AuthService.Username);
                
            }
            catch (ELDANORException exception)
            {
                // The demo and unknown-device codes pass the message with false as second
                // argument, the unknown-device case shown as a success toast; any other code
                // passes true with a warning toast.
                if (exception.ExceptionCode == ELDANORExceptionCode.FunctionUnavailableOnDemo)
                {
                    ShowToast(new TranslationString(exception.Message, false), ToastLevel.Warning, TimeSpan.FromSeconds(5));
                }
                else if (exception.ExceptionCode == ELDANORExceptionCode.UnknownDevice)
                {
                    ShowToast(new TranslationString(exception.Message, false), ToastLevel.Success, TimeSpan.FromSeconds(5));
                }
                else
                {
                    ShowToast(new TranslationString(exception.Message, true), ToastLevel.Warning, TimeSpan.FromSeconds(5));
                }
            }
            catch (TaskCanceledException exception)
            {
                Dialog.ShowToast(exception.Message, TimeSpan.FromSeconds(10), ToastLevel.Error);
            }
            catch (Exception exception)
            {
                Dialog.ShowToast(exception.Message, TimeSpan.FromSeconds(10), ToastLevel.Error);
            }

            // Runs whatever the outcome of the try block above and outside any catch, so a failure
            // here propagates to the caller. Defaults are written only when the API returns null.
            if ((await pushNotificationApi.GetSubscriptions()) != null)
                return;
            
            // Defaults: all subscriptions on, with 0 hours for TimeTableReminderHours.
            await pushNotificationApi.UpdateSubscriptions(
                new UpdateSubscriptionCommand()
                {
                    Grades = true,
                    News = true,
                    TimeTableReminder = true,
                    TimeTableChanged = true,
                    TimeTableReminderHours = 0,
                }
            );
        }
    }

    /// <summary>
    /// DisplayText is translated once in the constructor and does not change afterwards; ViewType
    /// is optional and may stay null.
    /// </summary>
    public class MenuWrapper
    {
        public MenuWrapper(
            ITranslator translator,
            string licenseName,
            string iconUri,
            Type pageType,
            MenuType? viewType = null)
        {
            Icon = iconUri;
            DisplayText = translator.GetText(licenseName);
            PageType = pageType;
            ViewType = viewType;
        }

        public Type PageType { get; }
        public string Icon { get; }
        public string DisplayText { get; }
        public MenuType? ViewType { get; }
    }
}
