/*
 * Loads the signed-in employee's card into bindable properties and then fetches its picture. Init
 * first checks ReadyToRunWebservice, then GetCardData asks the member-card API. When that call
 * fails with DataNotSupported, the card is built from the user-info API instead. Other
 * ELDANORException codes, including the InvalidData thrown for a null card, reach Init, which
 * passes the code to LoadFirstStage. GetCardData copies the fields, sets Birthday and only then
 * runs DownloadPicture, because the download reads the PictureUrl just assigned.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Resources;
using ELDANOR.App.Core.Resources.Image;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.MemberCard;

namespace ELDANOR.App.Core.ViewModels.CardId
{
    public class EmployeeCardViewModel : BaseViewModel
    {
        private readonly IUserInfoApi userInfoApi;
        private readonly IMemberCardApi memberCardApi;

        private string _username;
        private string _pictureUrl;
        private string _fullName;
        private string _birthday;

        #region .ctor

        public EmployeeCardViewModel(
            IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator,
            ICustomerResources resources,
            IUserInfoApi userInfoApi,
            IMemberCardApi memberCardApi) :
        base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.userInfoApi = userInfoApi;
            this.memberCardApi = memberCardApi;
            Resources = resources;
        }
        #endregion

        public ICustomerResources Resources { get; }

        #region Properties

        public string Username
        {
            get => _username;
            set
            {
                // Ordinal equality skips the assignment and the change event when the value is
                // unchanged, and two nulls count as equal; the other setters follow the same rule.
                if (string.Equals(_username, value, StringComparison.Ordinal)) return;

                _username = value;
                OnPropertyChanged("Username");
            }
        }

        public string PictureUrl
        {
            get => _pictureUrl;
            set
            {
                if (string.Equals(_pictureUrl, value, StringComparison.Ordinal)) return;

                _pictureUrl = value;
                OnPropertyChanged("PictureUrl");
            }
        }

        public string FullName
        {
            get => _fullName;
            set
            {
                if (string.Equals(_fullName, value, StringComparison.Ordinal)) return;

                _fullName = value;
                OnPropertyChanged("FullName");
            }
        }

        /// <summary>
        /// Copies through the setters so that each changed field raises its own notification.
        /// Birthday is not copied here; GetCardData sets it afterwards. The card must not be null,
        /// which GetCardData checks before calling this.
        /// </summary>
        protected void FetchedCardData(BaseCard card)
        {
            Username   = card.Username;
            PictureUrl = card.PictureUrl;
            FullName   = card.FullName;
        }
        
        public string Birthday
        {
            get => _birthday;
            private set
            {
                if (string.Equals(_birthday, value, StringComparison.Ordinal)) return;

                _birthday = value;
                // FormattedBirthday has no field of its own and is computed from Birthday, so it
                // is notified whenever Birthday changes.
                OnPropertyChanged("FormattedBirthday");
                OnPropertyChanged("Birthday");
            }
        }

        public string FormattedBirthday
        {
            get
            {
                if (string.IsNullOrEmpty(Birthday))
                    return null;

                // For example, "050390" parses as 5 March 1990 and is shown in the short date
                // pattern of the culture from CultureInfoHelper; a value in any other form is
                // returned unchanged below.
                if (DateTime.TryParseExact(Birthday, "ddMMyy", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out var dt))
                    return dt.ToString("d", CultureInfoHelper.GetCultureInfo());

                return Birthday;
            }
        }
        
        #endregion

        #region Loading

        [Obsolete("Remove once all customers have upgraded their frontends to support MemberCard")]
        protected Task<UserInfoItem> UserInfoFallback() => userInfoApi.GetUserInfo();

        protected override async Task Init()
        {
            // When this check fails the method returns without loading, and every property keeps
            // its previous value.
            if (!ReadyToRunWebservice())
            {
                return;
            }

            try
            {
                await GetCardData();
            }
            catch (ELDANORException e)
            {
                LoadFirstStage(e.ExceptionCode);
            }
        }

        protected virtual async Task GetCardData()
        {
            EmployeeCard card;

            try
            {
                card = await memberCardApi.GetEmployeeCard();
            }
            catch (ELDANORException e)
            {
                // Only this code switches to the user-info fallback. Exceptions thrown by the
                // fallback itself are not caught here and reach Init.
                if (e.ExceptionCode == ELDANORExceptionCode.DataNotSupported)
                {
                    card = CreateFallbackCard(await UserInfoFallback());
                }
                else
                {
                    throw;
                }
            }

            if (card == null)
            {
                throw new ELDANORException("Invalid card data", ELDANORExceptionCode.InvalidData);
            }

            FetchedCardData(card);

            // A BirthDate value takes precedence and is formatted by GetEldanorShortDateString;
            // the plain Birthday string is used only when BirthDate is null.
            Birthday = card.BirthDate?.GetEldanorShortDateString() ?? card.Birthday;

            await DownloadPicture();
        }

        protected async Task DownloadPicture()
        {
            // PictureBytes ends up null in three cases: the URL is empty, the download throws (the
            // exception is swallowed), or IsImageValid rejects the bytes. Only a valid image
            // reaches the early return.
            if (!PictureUrl.IsNullOrEmpty())
            {
                try
                {
                    var bytes = await ImageDownloader.GetImageBytes(AuthService, PictureUrl);

                    if (ImageHelper.IsImageValid(bytes))
                    {
                        PictureBytes = bytes;
                        return;
                    }
                }
                catch
                {
                }
            }

            PictureBytes = null;
        }

        #endregion
        
        private EmployeeCard CreateFallbackCard(UserInfoItem userInfo)
        {
            // Picks the first non-empty URL in this order, from pending and approved through the
            // generic URL to the large, medium and small sizes. It returns null when all of them
            // are empty.
            string GetUserImage() => new[]
            {
                userInfo.PendingPictureUrl,
                userInfo.ApprovedPictureUrl,
                userInfo.PictureUrl,
                userInfo.PictureUrlLarge,
                userInfo.PictureUrlMedium,
                userInfo.PictureUrlSmall
            }.FirstOrDefault(s => !string.IsNullOrEmpty(s));
            
            // FullName joins the first and last name with one space, so a user with neither name
            // gets " " rather than null.
            var card = new EmployeeCard
            {
                Username = userInfo.Username,
                FullName = userInfo.FirstName + " " + userInfo.LastName,
                PictureUrl = GetUserImage(),
                Birthday = userInfo.BirthDay
            };

            return card;
        }
    }
}
