/*
 * Runs the settings screen. The constructor resolves services and reads per-CID preferences. It
 * uses them to decide whether the push switch and the push-type entry are shown, then attaches the
 * toggle handlers. Tapped cells either push subpages or call the view model. Turning push on or
 * off works from three things: the savedPushEnabledSetting field, the PushChoice preference (1
 * when enabled, 2 when disabled) and a lock made of JustChangedPush plus the switch's
 * InputTransparent, which holds until the server calls finish. The analytics switch uses the same
 * kind of lock while its popup dialog is open.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using FluentValidation;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using ELDANOR.App.Core.Forms.Dialogs;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models;
using ELDANOR.App.Core.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Core.ViewModels.Settings;
using ELDANOR.Data.Api.API;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.App;
using ELDANOR.Data.Models.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using ELDANORExceptionCode = ELDANOR.ELDANORExceptionCode;
using EldanorApp = ELDANOR.App.Core.Forms.EldanorApp;
using ELDANOR.App.Core.Helpers;

namespace ELDANOR.App.Core.Forms.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage 
    {
        private PushNotificationApi  pushNotificationApi;
        private readonly IResolver resolver;
        private IDeviceInfoService deviceInfo;
        private IAuthService Auth;
        private readonly IWebVersion webVersion;
        private readonly EldanorApp eldanorApp;
        private readonly IFileManager fileManager;
        /// <summary>
        /// Overwritten in the constructor from the ShowPushSettings preference, which defaults to
        /// false, so the initial true never reaches the UI.
        /// </summary>
        private bool showPushtypes = true;
        /// <summary>
        /// Read from the global CurrentCID preference (0 when absent) and used as the
        /// shared-preferences container name, so each CID keeps its own push preferences.
        /// </summary>
        public int cid;

        /// <summary>
        /// The push state this page last committed. The toggle handler compares the view model
        /// against it to decide whether any register or deregister work is needed.
        /// </summary>
        public bool savedPushEnabledSetting = false;

        public SettingsPage(IResolver resolver)
        {
            this.resolver = resolver;
            eldanorApp = Xamarin.Forms.Application.Current as EldanorApp;
            fileManager = eldanorApp.Resolve<FileManager>();
            deviceInfo = eldanorApp.Resolve<IDeviceInfoService>();
            Auth = eldanorApp.Resolve<IAuthService>();
            webVersion = eldanorApp.Resolve<IWebVersion>();
            InitializeComponent();
            BindingContext = resolver.Get<SettingsViewModel>();
            // The CID must be read before the following lookups, because they use it as their
            // container name.
            cid = Xamarin.Essentials.Preferences.Get("CurrentCID", 0);
            showPushtypes = Xamarin.Essentials.Preferences.Get("ShowPushSettings", false, $"{cid}");
            int pushChoice = Xamarin.Essentials.Preferences.Get("PushChoice", 0, $"{cid}");
            AppPushSettings pushSettings = Auth.CurrentUser.AppSettings.PushSettings;
            // Push counts as unconfigured when there are no settings, the connection list is
            // empty, or any connection has both a blank HubName and a blank ListenEndpoint. In
            // that case both push rows are hidden and the toggle handler is never attached.
            if ((pushSettings == null) || (pushSettings.ConnectionSettings == null) || (pushSettings.ConnectionSettings.Length == 0) || ((pushSettings != null) && (pushSettings.ConnectionSettings.Any(c => string.IsNullOrWhiteSpace(c.HubName) && string.IsNullOrWhiteSpace(c.ListenEndpoint)))))
            {
                //push not configured
                pushSettingBool.IsVisible = false;
                PushTypeSettingsItem.IsVisible = false;
            }
            else
            {
                if(pushNotificationApi == null)
                {
                    pushNotificationApi = eldanorApp.Resolve<PushNotificationApi>();
                }
                // Only a stored choice of 1 shows the switch as on. Any other value, including the
                // default 0 on a first visit, falls to the else branch and is stored as 2.
                if (pushChoice == 1)
                {
                    pushSettingBool.InputTransparent = true;
                    // The switch is set here before PushSettingEnabledToggled is subscribed, so
                    // restoring the stored state does not start a registration.
                    pushSettingBool.ToggledProp = true;
                    savedPushEnabledSetting = true;
                    pushSettingBool.InputTransparent = false;
                    if (showPushtypes)
                    {
                        PushTypeSettingsItem.IsVisible = true;
                    }
                    else
                    {
                        PushTypeSettingsItem.IsVisible = false;
                    }
                }
                else
                {
                    // For example, a fresh CID reads PushChoice as 0. This line stores 2, so later
                    // visits see an explicit disabled choice.
                    Xamarin.Essentials.Preferences.Set("PushChoice", 2, $"{cid}");
                    pushSettingBool.InputTransparent = true;
                    pushSettingBool.ToggledProp = false;
                    savedPushEnabledSetting = false;
                    pushSettingBool.InputTransparent = false;
                    PushTypeSettingsItem.IsVisible = false;
                }
                pushSettingBool.IsVisible = true;
                // Attached only in the configured case, so the push handler can only run when
                // pushNotificationApi has been resolved above.
                pushSettingBool.ToggledEventProp += PushSettingEnabledToggled;
            }
            // The analytics switch is wired regardless of the push configuration.
            CollectSwitch.ToggledEventProp += CellCollectAnalytics_OnTapped;
            
        }
        
        private async void CellMenuOrder_OnTapped(object sender, EventArgs e)
        {
            // Navigates only while this page is alone on the stack. A repeated tap after a subpage
            // has been pushed therefore does not push a second copy.
            if (Navigation.NavigationStack.Count > 1)
            {
                return;
            }

            await Navigation.PushAsync(resolver.Get<SettingsMenuOrderPage>());
        }
        
        private async void PushMessageTypesAllowed(object sender, EventArgs e)
        {
            if (Navigation.NavigationStack.Count > 1)
            {
                return;
            }

            await Navigation.PushAsync(resolver.Get<SettingsPushTypePage>());
        }
        
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The picker's items are filled before the awaited Initialize, so the list exists
            // before the view model finishes loading.
            ViewModePicker.ItemList = ViewModel.GetViewModes();
            await ViewModel.Initialize();
            // A view mode index stored under TTVM in the application properties is restored as the
            // picker selection, but only after initialization completes.
            if (Xamarin.Forms.Application.Current.Properties.ContainsKey("TTVM"))
            {
                int? val = Application.Current.Properties["TTVM"] as int?;
                ViewModePicker.IndexSelected = val.Value;
            }
        }

        public SettingsViewModel ViewModel => BindingContext as SettingsViewModel;

        private async void CellChangelog_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(resolver.Get<Pages.Changelog.ChangelogPage>());
        }

        

        private async void CellAppInfo_OnTapped(object sender, EventArgs e)
        {            
            await ViewModel.ShowAppInfo();
        }
       
       

        private async void CellPrivacyPolicy_OnTapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(resolver.Get<Pages.PrivacyPolicy.PrivacyPolicyPage>());
        }

       
        


        /// <summary>
        /// Acts as a lock flag for the analytics switch. The setter raises a change notification
        /// only when the value actually changes.
        /// </summary>
        private bool JustChangedCollect
        {
            get => justChangedCollect;
            set
            {
                if (justChangedCollect == value)
                {
                    return;
                }
                justChangedCollect = value;
                OnPropertyChanged(nameof(JustChangedCollect));
            }
        }
        bool justChangedCollect = default;
        


        /// <summary>
        /// Acts as the matching lock flag for the push switch, with the same change-only
        /// notification.
        /// </summary>
        private bool JustChangedPush
        {
            get => justChangedPush;
            set
            {
                if (justChangedPush == value)
                {
                    return;
                }
                justChangedPush = value;
                OnPropertyChanged(nameof(JustChangedPush));
            }
        }
        bool justChangedPush = default;
        

        /// <summary>
        /// Called when the analytics dialog disappears. It releases the lock and makes the switch
        /// accept input again.
        /// </summary>
        private void SwitchLockEnd(object sender, EventArgs e)
        {
            JustChangedCollect = false;
            CollectSwitch.InputTransparent = false;
        }
        

        private async void CellCollectAnalytics_OnTapped(object sender, EventArgs e)
        {
            // Toggles that arrive while a dialog is already open are ignored, so only one
            // CollectAnalyticsDialog can be shown at a time.
            if (!JustChangedCollect)
            {
        	    JustChangedCollect = true;
                CollectSwitch.InputTransparent = true;
                var dialog = new CollectAnalyticsDialog();
                // Multicast handlers run in the order they were subscribed. The switch is
                // therefore re-read from IsAnalyticsEnabled before the lock is released.
                dialog.Disappearing += (s, args) => ViewModel.OnPropertyChanged(nameof(ViewModel.IsAnalyticsEnabled));
                dialog.Disappearing += (s, args) => SwitchLockEnd(s, args);
                await Navigation.PushPopupAsync(dialog);

            }
        }
        

        private void SwitchLockEndPush()
        {
            JustChangedPush = false;
            pushSettingBool.InputTransparent = false;
        }
        
        private async void PushSettingEnabledToggled(object sender, ToggledEventArgs e)
        {
            // The handler reads the view model's pushEnabled rather than the event arguments. When
            // it already equals the saved state, nothing runs and the lock is left untouched.
            bool stateBool = ViewModel.pushEnabled;
            
            if (stateBool != savedPushEnabledSetting)
            {

                JustChangedPush = true;
                // Blocks further taps on the switch until SwitchLockEndPush runs, either in the
                // decline path or at the end of the handler.
                pushSettingBool.InputTransparent = true;
                
                if (stateBool)
                {
                    try
                    {
                        // The saved state, the row visibility and PushChoice 1 are all committed
                        // before any await, so they already reflect the new state while the server
                        // calls are pending.
                        savedPushEnabledSetting = true;
                        PushTypeSettingsItem.IsVisible = showPushtypes;
                        Xamarin.Essentials.Preferences.Set("PushChoice", 1, $"{cid}");
                        // The web version check selects between the newer push API and the legacy
                        // token update below.
                        if (webVersion.GreaterEldanorFrontendVersion(new DateTime(2022, 6, 20), 1))
                        {
                            //new api endpoint
                            bool shouldShowPush = await deviceInfo.AcceptPush();
                            // The device token is fetched even when the user declines. It is used
                            // only when shouldShowPush is true.
                            string deviceToken = await deviceInfo.GetDeviceToken();
                            if (shouldShowPush)
                            {
                                string deviceId = deviceInfo.DeviceId;
                                ELDANOR.Common.PhoneTypeClass deviceOS = deviceInfo.DevicePlatform;
                                DevicePushInfoCommand push = new DevicePushInfoCommand { DeviceID = deviceId, DeviceToken = deviceToken, DeviceOS = deviceOS };
                                await pushNotificationApi.RegisterPush(push);
                                ViewModel.ShowToast(ELDANORExceptionCode.Success);

                                // A null subscription list marks the first registration on this
                                // server, which then subscribes to every notification type with
                                // TimeTableReminderHours set to 0.
                                if ((await pushNotificationApi.GetSubscriptions()) == null)
                                {
                                    //first time register
                                    UpdateSubscriptionCommand subscriptionCommand = new UpdateSubscriptionCommand { Grades = true, News = true, TimeTableReminder = true, TimeTableChanged = true, TimeTableReminderHours = 0 };
                                    // The subscription update runs only after a successful
                                    // RegisterPush, inside the same try block.
                                    await pushNotificationApi.UpdateSubscriptions(subscriptionCommand);
                                }
                            }
                            else
                            {
                                // When the user declines, the saved state, the stored choice and
                                // the switch are reverted to disabled before returning early.
                                savedPushEnabledSetting = false;
                                PushTypeSettingsItem.IsVisible = false;
                                Xamarin.Essentials.Preferences.Set("PushChoice", 2, $"{cid}");
                                // Setting the switch back to false makes it match the already
                                // reset savedPushEnabledSetting. SwitchLockEndPush is called here
                                // because the early return skips the unlock at the end of the
                                // handler.
                                pushSettingBool.ToggledProp = false;
                                SwitchLockEndPush();
                                return;
                            }
                        }
                        else
                        {
                            // The legacy path reads the stored login file and passes its push
                            // settings together with the current username.
                            Models.Login login = JsonConvert.DeserializeObject<Models.Login>(await fileManager.ReadFromFile(FilePaths.FileNameLogin));
                            await deviceInfo.UpdatePushToken(login.AppSettings.PushSettings, Auth.Username);
                        }

                    }
                    catch (ELDANORException ex)
                    {
                        // Application exceptions are shown as warnings. Any other failure becomes
                        // an error toast; every toast here shows the exception message for ten
                        // seconds.
                        ViewModel.ShowToast(new TranslationString(ex.Message, true), ToastLevel.Warning, TimeSpan.FromSeconds(10));
                    }
                    catch (TaskCanceledException ex)
                    {
                        ViewModel.ShowToast(new TranslationString(ex.Message, true), ToastLevel.Error, TimeSpan.FromSeconds(10));
                    }
                    catch (Exception ex)
                    {
                        ViewModel.ShowToast(new TranslationString(ex.Message, true), ToastLevel.Error, TimeSpan.FromSeconds(10));
                    }
                }
                else
                {
                    try
                    {
                        // When disabling, the local state and PushChoice 2 are committed before
                        // any network call.
                        savedPushEnabledSetting = false;
                        PushTypeSettingsItem.IsVisible = false;
                        Xamarin.Essentials.Preferences.Set("PushChoice", 2, $"{cid}");
                        // The login file is deserialized before the version check, but only the
                        // legacy branch uses it.
                        Models.Login login = JsonConvert.DeserializeObject<Models.Login>(await fileManager.ReadFromFile(FilePaths.FileNameLogin));
                        if (webVersion.GreaterEldanorFrontendVersion(new DateTime(2022, 6, 20), 1))
                        {
                            //new api endpoint
                            string deviceToken = await deviceInfo.GetDeviceToken();
                            string deviceId = deviceInfo.DeviceId;
                            ELDANOR.Common.PhoneTypeClass deviceOS = deviceInfo.DevicePlatform;
                            DevicePushInfoCommand push = new DevicePushInfoCommand { DeviceID = deviceId, DeviceToken = deviceToken, DeviceOS = deviceOS };
                            // Deregistration sends the same device ID, token and platform triple
                            // that registration uses.
                            await pushNotificationApi.DeRegisterPush(push);
                            ViewModel.ShowToast(ELDANORExceptionCode.Success);
                        }
                        else
                        {
                            await deviceInfo.UnregisterPushToken(login.AppSettings.PushSettings);
                        }
                    }
                    catch (ELDANORException ex)
                    {
                        ViewModel.ShowToast(new TranslationString(ex.Message, true), ToastLevel.Warning, TimeSpan.FromSeconds(10));
                    }
                    catch (TaskCanceledException ex)
                    {
                        ViewModel.ShowToast(new TranslationString(ex.Message, true), ToastLevel.Error, TimeSpan.FromSeconds(10));
                    }
                    catch (Exception ex)
                    {
                        // Generic failures while disabling show an error toast for five seconds,
                        // half as long as the other toasts.
                        ViewModel.ShowToast(new TranslationString(ex.Message, true), ToastLevel.Error, TimeSpan.FromSeconds(5));
                    }
                }
                // Reached after either branch completes or is caught, except for the decline path,
                // which has already unlocked and returned.
                SwitchLockEndPush();
            }
        }
    }
}
