using System;
using System.IO;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.MemberCard;
using Xamarin.Forms;

namespace ELDANOR.App.Core.ViewModels.CardId
{
    /// <summary>
    /// The student's card: the front shows the photo, name and card fields, the back the card id
    /// as a barcode. Name, photo and logo are handled as on the employee card.
    /// </summary>
    public class StudentCardViewModel : EmployeeCardViewModel
    {
        private readonly IMemberCardApi memberCardApi;
        private readonly IBarcodeGenerator barcodeGenerator;

        private string _barcodeId;
        private bool _showCardIdLabel;
        private DateTime? _expirationDate;
        private CardSection[] _fields;
        private ImageSource _barcodeImage;
        private bool? _validated;
        private DateTime _lastConfirmed;

        #region .ctor

        public StudentCardViewModel(
            IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator,
            ICustomerResources resources,
            IScreenInfo screenInfo,
            IUserInfoApi userInfoApi,
            IMemberCardApi memberCardApi,
            IBarcodeGenerator barcodeGenerator) :
        base(deviceInfo, dialogs, fileManager, authService, eventAggregator, resources, userInfoApi, memberCardApi)
        {
            this.memberCardApi = memberCardApi;
            this.barcodeGenerator = barcodeGenerator;
            ScreenInfo = screenInfo;
        }
        #endregion

        /// <summary>
        /// The page sizes the banner text by the screen scale.
        /// </summary>
        public IScreenInfo ScreenInfo { get; }

        #region Properties

        public string BarcodeId
        {
            get => _barcodeId;
            private set
            {
                if (!SetProperty(ref _barcodeId, value)) return;

                // A new id needs a new barcode, which the page generates when the card is turned.
                BarcodeImage = null;
                OnPropertyChanged(nameof(ShowBackside));
            }
        }

        public bool ShowCardIdLabel
        {
            get => _showCardIdLabel;
            private set => SetProperty(ref _showCardIdLabel, value);
        }

        /// <summary>
        /// Null when the card has no expiry date.
        /// </summary>
        public DateTime? ExpirationDate
        {
            get => _expirationDate;
            private set => SetProperty(ref _expirationDate, value);
        }

        /// <summary>
        /// The header and value rows shown under the name.
        /// </summary>
        public CardSection[] Fields
        {
            get => _fields;
            private set => SetProperty(ref _fields, value);
        }

        /// <summary>
        /// The card can be turned only when it has an id to show on the back.
        /// </summary>
        public bool ShowBackside => !string.IsNullOrEmpty(BarcodeId);

        public string BacksideText => Translate("StudentCardBacksideText");

        public ImageSource BarcodeImage
        {
            get => _barcodeImage;
            private set => SetProperty(ref _barcodeImage, value);
        }

        /// <summary>
        /// Null until the card has been verified with the server, then whether it is still valid.
        /// </summary>
        public bool? Validated
        {
            get => _validated;
            private set
            {
                if (!SetProperty(ref _validated, value)) return;

                OnPropertyChanged(nameof(ValidatedText));
            }
        }

        /// <summary>
        /// When valid, the banner gives the time the server confirmed the card, e.g.
        /// "Verified 05/03/2021 14:07"; when expired, only that it has expired.
        /// </summary>
        public string ValidatedText
        {
            get
            {
                switch (Validated)
                {
                    case true:
                        return $"{Translate("StudentCardValidated")} {_lastConfirmed.ToEldanorString()}";
                    case false:
                        return Translate("StudentCardExpired");
                    default:
                        return null;
                }
            }
        }

        public override void OnTextSourceChanged()
        {
            base.OnTextSourceChanged();
            OnPropertyChanged(nameof(BacksideText));
            OnPropertyChanged(nameof(ValidatedText));
        }

        #endregion

        #region Loading

        /// <summary>
        /// The current card format is asked for first. A server without it answers
        /// DataNotSupported, and the older student card is shown instead, with the birth date as
        /// its only field.
        /// </summary>
        protected override async Task GetCardData()
        {
            try
            {
                var card = await memberCardApi.GetNewStudentCard()
                           ?? throw new ELDANORException("Invalid card data", ELDANORExceptionCode.InvalidData);

                FullName = card.FullName;
                PictureUrl = card.PictureUrl;
                BarcodeId = card.CardId;
                ShowCardIdLabel = card.ShowCardIdLabel;
                ExpirationDate = card.ExpirationDate;
                Fields = card.Fields;
            }
            catch (ELDANORException e) when (e.ExceptionCode == ELDANORExceptionCode.DataNotSupported)
            {
                var card = await memberCardApi.GetStudentCard()
                           ?? throw new ELDANORException("Invalid card data", ELDANORExceptionCode.InvalidData);

                FetchedCardData(card);
                BarcodeId = card.CardId;
                ShowCardIdLabel = card.ShowCardIdLabel;
                ExpirationDate = card.ExpirationDate;
                Fields = card.BirthDate is DateTime birthDate
                    ? new[] { new CardSection { Header = Translate("BirthdayHeader"), Value = birthDate.GetEldanorShortDateString() } }
                    : null;
            }

            await DownloadPicture();
        }

        #endregion

        /// <summary>
        /// Asks the server for the card again. The card is valid when it has not expired, and the
        /// banner shows when the server confirmed it. When the request fails the card stays
        /// unverified, so it can be tried again.
        /// </summary>
        public async Task ApproveStudentCard()
        {
            if (!ReadyToRunWebservice())
            {
                return;
            }

            StudentCard card;

            try
            {
                card = await TaskHelper.LongRunLoading(memberCardApi.GetStudentCard(), this);
            }
            catch (ELDANORException e)
            {
                LoadFirstStage(e.ExceptionCode);
                return;
            }

            if (card == null)
            {
                return;
            }

            _lastConfirmed = card.LastConfirmed;
            // A card without an expiry date does not expire.
            Validated = card.ExpirationDate == default(DateTime) || card.ExpirationDate.Date >= Time.Now.Date;
            OnPropertyChanged(nameof(ValidatedText));
        }

        /// <summary>
        /// Draws the card id in the user's barcode format within the given pixel size.
        /// </summary>
        public async Task GenerateBarcode(int width, int height)
        {
            if (string.IsNullOrEmpty(BarcodeId))
            {
                return;
            }

            var bytes = await barcodeGenerator.CreateBitmap(BarcodeId, width, height);

            BarcodeImage = ImageSource.FromStream(() => new MemoryStream(bytes));
        }
    }
}
