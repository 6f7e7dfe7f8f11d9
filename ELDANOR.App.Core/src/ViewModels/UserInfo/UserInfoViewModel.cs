/*
 * Shows the signed-in user's profile by fetching the user info, courses, picture and settings and
 * publishing them through bindable properties. Init and the UserInfoChangedCommand handler both
 * run Loader.Load with GetData, which gathers everything into a UserInfoData, and SetData, which
 * assigns it to the backing properties. The MyUserInfoItem, UserCourses and MyUserInfoSettings
 * setters raise change notifications for each computed display property that reads them, so those
 * computed properties keep no state of their own. License and role adjust the settings before they
 * reach the view.
 */
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events.Commands;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Resources;
using ELDANOR.App.Core.Resources.Image;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.ViewModels.UserInfo
{
    public class UserInfoViewModel : BaseViewModel, ELDANOR.App.Core.Events.IListener<UserInfoChangedCommand>
    {
        private readonly IUserInfoApi userInfoApi;
        private UserInfoItem privateUserInfoItem;
        private UserInfoCourseWrapper[] privateUserCourses;
        private UserInfoSettings privateUserInfoSettings;

        public UserInfoViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, ELDANOR.App.Core.Events.IEventAggregator eventAggregator, IAuthService authService, IUserInfoApi userInfoApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.userInfoApi = userInfoApi;
            // Registering here means a published UserInfoChangedCommand reloads the data through
            // Handle.
            eventAggregator.AddListener(this);
            // The lambda returns true when the item or the settings is null.
            Loader = new ViewModelLoader<UserInfoData>(data => data.Item == null || data.Settings == null);
        }

        public ViewModelLoader<UserInfoData> Loader { get; }

        public UserInfoItem MyUserInfoItem
        {
            get { return privateUserInfoItem; }
            private set
            {
                // Equals skips all notifications when the same item is assigned again. Each
                // computed property that reads the item is listed below; a new one must be added
                // too, or the view keeps showing its old value.
                if (Equals(privateUserInfoItem, value))
                    return;

                privateUserInfoItem = value;
                OnPropertyChanged(nameof(PrivateMail));
                OnPropertyChanged(nameof(ShowEmailCard));
                OnPropertyChanged(nameof(WorkMail));

                OnPropertyChanged(nameof(MobilePhone));
                OnPropertyChanged(nameof(ShowPhoneCard));
                OnPropertyChanged(nameof(WorkMobilePhone));
                OnPropertyChanged(nameof(ShowWorkMobilePhone));
                OnPropertyChanged(nameof(PhoneNumber));
                OnPropertyChanged(nameof(PrivateMobilePhone));
                OnPropertyChanged(nameof(WorkPhoneNumber));
                OnPropertyChanged(nameof(ShowWorkPhoneNumber));


                OnPropertyChanged(nameof(FullName));
                OnPropertyChanged(nameof(ShowAboutCard));
                OnPropertyChanged(nameof(CityZip));
                OnPropertyChanged(nameof(WholeAddress));

                OnPropertyChanged(nameof(ReceiveSms));
                OnPropertyChanged(nameof(ShowOtherCard));
                OnPropertyChanged(nameof(PicturePrivacy));

                OnPropertyChanged(nameof(MyUserInfoItem));
            }
        }

        public UserInfoCourseWrapper[] UserCourses
        {
            get { return privateUserCourses; }
            private set
            {
                // Arrays compare by reference, so each array built in SetData counts as a change
                // and raises notifications.
                if (Equals(privateUserCourses, value))
                    return;

                privateUserCourses = value;
                OnPropertyChanged(nameof(ShowCoursesCard));
                OnPropertyChanged(nameof(UserCourses));
            }
        }

        public string PrivateMail => MyUserInfoItem?.PrivateMail;

        public string WorkMail => MyUserInfoItem?.WorkMail;

        public string MobilePhone => MyUserInfoItem?.MobilePhone;
        public string WorkMobilePhone => MyUserInfoItem?.WorkMobilePhone;
        public string PhoneNumber => MyUserInfoItem?.PhoneNumber;
        public string PrivateMobilePhone => MyUserInfoItem?.PrivateMobilePhone;
        public string WorkPhoneNumber => MyUserInfoItem?.WorkPhoneNumber;

        /// <summary>
        /// Null parts concatenate as empty text: FirstName "Ann" with a null LastName gives "Ann ",
        /// and both null gives " ", which ShowAboutCard treats as blank.
        /// </summary>
        public string FullName => MyUserInfoItem is UserInfoItem item ? item.FirstName + " " + item.LastName : null;



        public string CityZip => MyUserInfoItem is UserInfoItem item ? item.ZipCode + " " + item.City : null;
        /// <summary>
        /// With Address "Main St 1", ZipCode "1000" and City "Town" this gives "Main St 1, 1000
        /// Town"; a null address yields null even when zip and city exist.
        /// </summary>
        public string WholeAddress => MyUserInfoItem?.Address == null ? null : MyUserInfoItem.Address + ", " + CityZip;

        /// <summary>
        /// NeverReceiveSms true produces the "No" text, so the label answers whether SMS messages
        /// are received.
        /// </summary>
        public string ReceiveSms => MyUserInfoItem is UserInfoItem item ? Translate(item.NeverReceiveSms ? "No" : "Yes") : null;
        /// <summary>
        /// Codes 0, 1 and 2 map to translated labels; any other code, or a null setting, gives
        /// null, which ShowOtherCard counts as empty.
        /// </summary>
        public string PicturePrivacy => MyUserInfoItem?.PicturePrivacySetting is int setting ? setting switch
        {
            0 => Translate("ShowEverywhere"),
            1 => Translate("ShowInternal"),
            2 => Translate("DoNotShow"),
            _ => null
        } : null;



        public bool ShowAboutCard => !string.IsNullOrWhiteSpace(WholeAddress) || !string.IsNullOrWhiteSpace(FullName);
        public bool ShowPhoneCard
        {
            get
            {
                if (MyUserInfoItem == null)
                    return false;

                // The card is hidden only when all five numbers are blank; MobilePhone counts here
                // even though it has no Show flag of its own.
                if (string.IsNullOrWhiteSpace(PhoneNumber) && string.IsNullOrWhiteSpace(PrivateMobilePhone) && string.IsNullOrWhiteSpace(WorkMobilePhone) && string.IsNullOrWhiteSpace(WorkPhoneNumber) && string.IsNullOrWhiteSpace(MobilePhone))
                    return false;

                return true;
            }
        }
        public bool ShowEmailCard
        {
            get
            {
                if (MyUserInfoItem == null)
                    return false;

                if (string.IsNullOrWhiteSpace(PrivateMail) && string.IsNullOrWhiteSpace(WorkMail))
                    return false;

                return true;
            }
        }
        public bool ShowOtherCard => !string.IsNullOrWhiteSpace(ReceiveSms) || !string.IsNullOrWhiteSpace(PicturePrivacy);
        public bool ShowCoursesCard => UserCourses?.Any() == true;
        /// <summary>
        /// True once settings are loaded and at least one field allows editing; because GetData
        /// forces NeverReceiveSmsAllowEdit on for employees, employees see the button whenever
        /// settings exist.
        /// </summary>
        public bool ShowEditButton => MyUserInfoSettings is UserInfoSettings settings && (settings.NeverReceiveSmsAllowEdit || settings.PhoneNumberAllowEdit || settings.PicturePrivacySettingAllowEdit || settings.PrivateMailAllowEdit || settings.PrivateMobilePhoneAllowEdit || settings.WorkMailAllowEdit || settings.WorkMobilePhoneAllowEdit || settings.WorkPhoneAllowEdit);

        protected override async Task Init()
        {
            // Returning here skips the loader entirely, so nothing is fetched and no error stage
            // is shown.
            if (!ReadyToRunWebservice())
                return;

            // Load returns the failure instead of throwing; only a ELDANORException switches the
            // screen to its error stages, and any other result leaves the state set by the loader.
            if (await Loader.Load(GetData, SetData) is ELDANORException ex)
            {
                LoadFirstStage(ex.ExceptionCode);
                LoadFinalStage();
            }
        }

        private async Task<UserInfoData> GetData()
        {
            // The calls run one after another; the picture download needs userInfo to choose a
            // URL, so it must follow GetUserInfo.
            UserInfoItem userInfo = await userInfoApi.GetUserInfo();
            UserinfoCourse[] courses = await userInfoApi.GetUserCourses();
            byte[] pictureData = await DownloadStudentPicture(userInfo);
            UserInfoSettings settings = await userInfoApi.GetUserInfoSettings();

            // Without the UserInfo license the listed edit flags and the selfie option are
            // switched off; NeverReceiveSmsAllowEdit, PicturePrivacySettingAllowEdit and
            // PrivateMobilePhoneAllowEdit are left as returned.
            if (!AuthService.HasLicense(License.UserInfo))
            {
                settings.PrivateMailAllowEdit = false;
                settings.SelfieEnabled = false;
                settings.WorkMailAllowEdit = false;
                settings.PhoneNumberAllowEdit = false;
                settings.WorkPhoneAllowEdit = false;
                settings.WorkMobilePhoneAllowEdit = false;
            }

            // This runs after the license block, so employees keep the SMS opt-out editable even
            // without the license.
            if (AuthService.IsEmployee)
            {
                settings.NeverReceiveSmsAllowEdit = true;
            }

            // Courses default to an empty list when the API returns null, so SetData can call
            // Select on them without a null check.
            return new UserInfoData
            {
                Item = userInfo,
                Courses = courses?.ToList() ?? new System.Collections.Generic.List<UserinfoCourse>(),
                Settings = settings,
                Picture = pictureData
            };
        }

        private async Task<byte[]> DownloadStudentPicture(UserInfoItem userInfo)
        {
            // An empty or null path returns null without any request.
            string studentPicture = GetStudentPicturePath(userInfo);
            if (StringHelper.IsNullOrEmpty(studentPicture))
                return null;

            // Any download failure becomes a null picture, so a broken image never fails the whole
            // load.
            try
            {
                return await ImageDownloader.GetImageBytes(AuthService, studentPicture);
            }
            catch
            {
                return null;
            }
        }

        private void SetData(UserInfoData data)
        {
            // Each of these setters raises the notifications for the properties derived from it.
            MyUserInfoItem = data.Item;
            UserCourses = data.Courses.Select(item => new UserInfoCourseWrapper(item)).ToArray();
            PictureBytes = data.Picture;
            MyUserInfoSettings = data.Settings;
        }

        private static string GetStudentPicturePath(UserInfoItem item)
        {
            if (item == null)
                return null;

            // URLs are tried in a fixed order: approved, plain, large, medium, small; an item with
            // only PictureUrlMedium and PictureUrlSmall set returns the medium one.
            if (!StringHelper.IsNullOrEmpty(item.ApprovedPictureUrl))
                return item.ApprovedPictureUrl;

            if (!StringHelper.IsNullOrEmpty(item.PictureUrl))
                return item.PictureUrl;

            if (!StringHelper.IsNullOrEmpty(item.PictureUrlLarge))
                return item.PictureUrlLarge;

            if (!StringHelper.IsNullOrEmpty(item.PictureUrlMedium))
                return item.PictureUrlMedium;

            if (!StringHelper.IsNullOrEmpty(item.PictureUrlSmall))
                return item.PictureUrlSmall;

            return null;
        }

        private static string GetPendingPicturePath(UserInfoItem item)
        {
            // Empty strings are folded into null so callers need only a null check.
            return !StringHelper.IsNullOrEmpty(item.PendingPictureUrl) ? item.PendingPictureUrl : null;
        }

        /// <summary>
        /// Both work rows need the employee role and a non-empty number.
        /// </summary>
        public bool ShowWorkMobilePhone => AuthService.IsEmployee && !string.IsNullOrEmpty(WorkMobilePhone);

        public bool ShowWorkPhoneNumber => AuthService.IsEmployee && !string.IsNullOrEmpty(WorkPhoneNumber);

        public UserInfoSettings MyUserInfoSettings
        {
            get { return privateUserInfoSettings; }
            private set
            {
                if (Equals(privateUserInfoSettings, value))
                    return;

                privateUserInfoSettings = value;
                OnPropertyChanged(nameof(ShowEditButton));
                OnPropertyChanged(nameof(MyUserInfoSettings));
            }
        }
        
        public bool ShowSelectPhotoPlaceholder => !HasPicture && AuthService.HasLicense(License.UserInfo);
        
        protected override void OnPictureBytesChanged()
        {
            base.OnPictureBytesChanged();
            // The placeholder depends on the picture, so it is renotified after the base handler
            // runs.
            OnPropertyChanged(nameof(ShowSelectPhotoPlaceholder));
        }

        public async void Handle(UserInfoChangedCommand message)
        {
            // Unlike Init, the result of Load is discarded here, so a failed reload does not
            // switch the screen to its error stages.
            await Loader.Load(GetData, SetData);
        }

        /// <summary>
        /// Carries the fetched values from GetData to SetData in one object.
        /// </summary>
        public class UserInfoData
        {
            public UserInfoItem Item { get; set; }
            public System.Collections.Generic.List<UserinfoCourse> Courses { get; set; }
            public UserInfoSettings Settings { get; set; }
            public byte[] Picture { get; set; }
        }
    }
}
