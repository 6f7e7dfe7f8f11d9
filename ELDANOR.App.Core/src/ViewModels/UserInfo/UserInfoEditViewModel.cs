using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Events.Commands;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Resources.Image;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Userinfo;
using Xamarin.Essentials;

namespace ELDANOR.App.Core.ViewModels.UserInfo
{
    /// <summary>
    /// Edits the signed-in person's contact details, SMS choice, picture privacy and picture. Only
    /// the fields the settings allow are shown and sent. A new picture stays pending, marked as not
    /// saved, until the details are saved.
    /// </summary>
    public class UserInfoEditViewModel : BaseViewModel
    {
        private readonly IUserInfoApi userInfoApi;
        private readonly IEventAggregator eventAggregator;

        private UserInfoSettings settings;
        private string phoneNumber;
        private string privateMobilePhone;
        private string workMobilePhone;
        private string workPhoneNumber;
        private string privateMail;
        private string workMail;
        private bool receiveSms;
        private PicturePrivacyWrapper selectedPrivacySetting;
        private byte[] pendingPictureBytes;
        private bool pictureNotSaved;

        public UserInfoEditViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService, IEventAggregator eventAggregator, IUserInfoApi userInfoApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.userInfoApi = userInfoApi;
            this.eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Fills the fields from the profile shown on the info page and downloads its current and
        /// pending pictures. A picture that fails to download is left out.
        /// </summary>
        public async Task Init(UserInfoItem item, UserInfoSettings settings)
        {
            MyUserInfoSettings = settings;

            PhoneNumber = item?.PhoneNumber;
            PrivateMobilePhone = item?.PrivateMobilePhone;
            WorkMobilePhone = item?.WorkMobilePhone;
            WorkPhoneNumber = item?.WorkPhoneNumber;
            PrivateMail = item?.PrivateMail;
            WorkMail = item?.WorkMail;
            ReceiveSms = item != null && !item.NeverReceiveSms;
            SelectedPrivacySetting = item == null ? null : CreatePrivacySettings().FirstOrDefault(p => p.PicturePrivacy == item.PicturePrivacySetting);

            PictureNotSaved = false;
            PictureBytes = await DownloadPicture(GetPicturePath(item));
            PendingPictureBytes = await DownloadPicture(item?.PendingPictureUrl);
        }

        #region Settings

        public UserInfoSettings MyUserInfoSettings
        {
            get => settings;
            private set
            {
                if (!SetProperty(ref settings, value))
                    return;

                // Every edit flag and section reads from the settings.
                OnPropertyChanged(nameof(PhoneNumberAllowEdit));
                OnPropertyChanged(nameof(PrivateMobilePhoneAllowEdit));
                OnPropertyChanged(nameof(WorkMobilePhoneAllowEdit));
                OnPropertyChanged(nameof(WorkPhoneAllowEdit));
                OnPropertyChanged(nameof(ShowPhoneSection));
                OnPropertyChanged(nameof(PrivateMailAllowEdit));
                OnPropertyChanged(nameof(WorkMailAllowEdit));
                OnPropertyChanged(nameof(ShowMailSection));
                OnPropertyChanged(nameof(PicturePrivacySettingAllowEdit));
                OnPropertyChanged(nameof(NeverReceiveSmsAllowEdit));
                OnPropertyChanged(nameof(SelfieEnabled));
            }
        }

        public bool PhoneNumberAllowEdit => MyUserInfoSettings?.PhoneNumberAllowEdit == true;
        public bool PrivateMobilePhoneAllowEdit => MyUserInfoSettings?.PrivateMobilePhoneAllowEdit == true;
        /// <summary>
        /// Work numbers are for employees only, as on the info page and in the validator.
        /// </summary>
        public bool WorkMobilePhoneAllowEdit => AuthService.IsEmployee && MyUserInfoSettings?.WorkMobilePhoneAllowEdit == true;
        public bool WorkPhoneAllowEdit => AuthService.IsEmployee && MyUserInfoSettings?.WorkPhoneAllowEdit == true;
        public bool PrivateMailAllowEdit => MyUserInfoSettings?.PrivateMailAllowEdit == true;
        public bool WorkMailAllowEdit => MyUserInfoSettings?.WorkMailAllowEdit == true;
        public bool PicturePrivacySettingAllowEdit => MyUserInfoSettings?.PicturePrivacySettingAllowEdit == true;
        public bool NeverReceiveSmsAllowEdit => MyUserInfoSettings?.NeverReceiveSmsAllowEdit == true;
        public bool SelfieEnabled => MyUserInfoSettings?.SelfieEnabled == true;

        public bool ShowPhoneSection => PhoneNumberAllowEdit || PrivateMobilePhoneAllowEdit || WorkMobilePhoneAllowEdit || WorkPhoneAllowEdit;
        public bool ShowMailSection => PrivateMailAllowEdit || WorkMailAllowEdit;

        #endregion

        #region Fields

        public string PhoneNumber
        {
            get => phoneNumber;
            set => SetProperty(ref phoneNumber, value);
        }

        public string PrivateMobilePhone
        {
            get => privateMobilePhone;
            set => SetProperty(ref privateMobilePhone, value);
        }

        public string WorkMobilePhone
        {
            get => workMobilePhone;
            set => SetProperty(ref workMobilePhone, value);
        }

        public string WorkPhoneNumber
        {
            get => workPhoneNumber;
            set => SetProperty(ref workPhoneNumber, value);
        }

        public string PrivateMail
        {
            get => privateMail;
            set => SetProperty(ref privateMail, value);
        }

        public string WorkMail
        {
            get => workMail;
            set => SetProperty(ref workMail, value);
        }

        /// <summary>
        /// The opposite of the profile's NeverReceiveSms.
        /// </summary>
        public bool ReceiveSms
        {
            get => receiveSms;
            set => SetProperty(ref receiveSms, value);
        }

        public PicturePrivacyWrapper SelectedPrivacySetting
        {
            get => selectedPrivacySetting;
            private set => SetProperty(ref selectedPrivacySetting, value);
        }

        /// <summary>
        /// The same three choices, with the same texts, as the info page shows.
        /// </summary>
        private PicturePrivacyWrapper[] CreatePrivacySettings()
        {
            return new[]
            {
                new PicturePrivacyWrapper(0, Translate("ShowEverywhere")),
                new PicturePrivacyWrapper(1, Translate("ShowInternal")),
                new PicturePrivacyWrapper(2, Translate("DoNotShow"))
            };
        }

        /// <summary>
        /// Lets the user pick who may see the picture; cancelling keeps the current choice.
        /// </summary>
        public async Task ChangePicturePrivacy()
        {
            var options = CreatePrivacySettings();

            var result = await Dialog.ShowActionSheet(Translate("ShowPictureHeader"), Translate("Cancel"), options.Select(o => o.TranslatedPicturePrivacy).ToArray());

            var chosen = options.FirstOrDefault(o => o.TranslatedPicturePrivacy == result);
            if (chosen != null)
            {
                SelectedPrivacySetting = chosen;
            }
        }

        #endregion

        #region Pictures

        /// <summary>
        /// The picture waiting for approval, or a new one not saved yet.
        /// </summary>
        public byte[] PendingPictureBytes
        {
            get => pendingPictureBytes;
            private set
            {
                if (!SetProperty(ref pendingPictureBytes, value))
                    return;

                OnPropertyChanged(nameof(PendingImages));
            }
        }

        public bool PendingImages => PendingPictureBytes != null && PendingPictureBytes.Length > 0;

        /// <summary>
        /// True while the pending picture exists only on the phone.
        /// </summary>
        public bool PictureNotSaved
        {
            get => pictureNotSaved;
            private set => SetProperty(ref pictureNotSaved, value);
        }

        /// <summary>
        /// Takes a new picture with the camera. It becomes the pending picture, not saved until the
        /// details are saved; cancelling the camera changes nothing.
        /// </summary>
        public async Task EditProfilePicture()
        {
            byte[] bytes;

            try
            {
                var photo = await MediaPicker.CapturePhotoAsync();
                if (photo == null)
                    return;

                using (var stream = await photo.OpenReadAsync())
                using (var memory = new MemoryStream())
                {
                    await stream.CopyToAsync(memory);
                    bytes = memory.ToArray();
                }
            }
            catch (Exception e)
            {
                EldanorApp.LogException(e);
                ShowToast(ELDANORExceptionCode.FailedToLoadProfilePicture);
                return;
            }

            if (!ImageHelper.IsImageValid(bytes))
            {
                ShowToast(ELDANORExceptionCode.FailedToLoadProfilePicture);
                return;
            }

            PendingPictureBytes = bytes;
            PictureNotSaved = true;
        }

        /// <summary>
        /// A picture not saved yet is simply dropped; one already sent is deleted on the server
        /// after the user confirms.
        /// </summary>
        public async Task DeletePendingImage()
        {
            if (!PendingImages)
                return;

            if (PictureNotSaved)
            {
                PendingPictureBytes = null;
                PictureNotSaved = false;
                return;
            }

            if (!await ShowDialogBoxDeleteAction())
                return;

            if (!ReadyToRunWebservice())
                return;

            try
            {
                await TaskHelper.LongRunLoading(userInfoApi.DeletePendImage(), this);
            }
            catch (ELDANORException e)
            {
                LoadFirstStage(e.ExceptionCode);
                return;
            }

            PendingPictureBytes = null;
            eventAggregator.SendMessage<UserInfoChangedCommand>();
        }

        /// <summary>
        /// Approved picture first, then the plain, large, medium and small links in that order, as
        /// on the info page; null when all are empty.
        /// </summary>
        private static string GetPicturePath(UserInfoItem item)
        {
            if (item == null)
                return null;

            return new[]
            {
                item.ApprovedPictureUrl,
                item.PictureUrl,
                item.PictureUrlLarge,
                item.PictureUrlMedium,
                item.PictureUrlSmall
            }.FirstOrDefault(s => !StringHelper.IsNullOrEmpty(s));
        }

        private async Task<byte[]> DownloadPicture(string url)
        {
            if (StringHelper.IsNullOrEmpty(url))
                return null;

            try
            {
                var bytes = await ImageDownloader.GetImageBytes(AuthService, url);
                return ImageHelper.IsImageValid(bytes) ? bytes : null;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Checks the fields with UserInfoItemValidator and shows the first failure as a toast.
        /// Valid details are sent, only the editable ones, followed by a new picture if there is
        /// one; the info page is then told to load the profile again. Returns false when nothing
        /// was saved or the save failed.
        /// </summary>
        public async Task<bool> SaveUserInfo()
        {
            if (MyUserInfoSettings == null)
                return false;

            var validation = new UserInfoItemValidator(MyUserInfoSettings, AuthService).Validate(this);
            if (!validation.IsValid)
            {
                ShowToast(validation.Errors.First().ErrorMessage, ToastLevel.Warning);
                return false;
            }

            if (!ReadyToRunWebservice())
                return false;

            // Fields the user may not edit are sent as null, which leaves them unchanged.
            var command = new UpdateUserInfoCommand
            {
                PhoneNumber = PhoneNumberAllowEdit ? PhoneNumber : null,
                PrivateMobilePhone = PrivateMobilePhoneAllowEdit ? PrivateMobilePhone : null,
                WorkMobilePhone = WorkMobilePhoneAllowEdit ? WorkMobilePhone : null,
                WorkPhoneNumber = WorkPhoneAllowEdit ? WorkPhoneNumber : null,
                PrivateMail = PrivateMailAllowEdit ? PrivateMail : null,
                WorkMail = WorkMailAllowEdit ? WorkMail : null,
                NeverReceiveSms = NeverReceiveSmsAllowEdit ? !ReceiveSms : (bool?)null,
                PicturePrivacySetting = PicturePrivacySettingAllowEdit ? SelectedPrivacySetting?.PicturePrivacy : null
            };

            try
            {
                await TaskHelper.LongRunLoading(userInfoApi.UpdateUserInfo(command), this);

                if (PictureNotSaved)
                {
                    await TaskHelper.LongRunLoading(userInfoApi.UpdateUserImage(PendingPictureBytes), this);
                    PictureNotSaved = false;
                }
            }
            catch (ELDANORException e)
            {
                LoadFirstStage(e.ExceptionCode);
                return false;
            }

            eventAggregator.SendMessage<UserInfoChangedCommand>();
            ShowToast("UserInfoSaved", ToastLevel.Success);

            return true;
        }
    }
}
