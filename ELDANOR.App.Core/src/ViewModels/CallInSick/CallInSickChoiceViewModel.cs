using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Resources;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Utilities.AsyncLoader.ViewModels;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.Absence;
using Jeffijoe.MessageFormat;

namespace ELDANOR.App.Core.ViewModels.CallInSick
{
    /// <summary>
    /// The first call-in page: report today's absence, or give a reason for an earlier one on
    /// the MyAbsence pages.
    /// </summary>
    public class CallInSickChoiceViewModel : BaseViewModel
    {
        private readonly IAbsenceApi absenceApi;

        private AbsenceCallInSickSettings callInSickSettings;
        private AbsenceSettings absenceSettings;

        public CallInSickChoiceViewModel(IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator,
            IAbsenceApi absenceApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.absenceApi = absenceApi;

            // Today can be offered without the absence settings, so the choice is never empty.
            Loader = new ViewModelLoader<ChoiceData>(d => false);
        }

        public ViewModelLoader<ChoiceData> Loader { get; }

        protected override bool ShowLoadingOnInit() => false;

        /// <summary>
        /// Whether today's absence and sickness may be reported; null until loaded, or when the
        /// server sent none.
        /// </summary>
        public AbsenceCallInSickSettings CallInSickSettings
        {
            get => callInSickSettings;
            private set => SetProperty(ref callInSickSettings, value);
        }

        private AbsenceSettings AbsenceSettings
        {
            get => absenceSettings;
            set
            {
                if (Equals(absenceSettings, value)) return;

                absenceSettings = value;
                OnPropertyChanged(nameof(ShowPastView));
                OnPropertyChanged(nameof(EarlierDescription));
            }
        }

        /// <summary>
        /// Earlier absences lead to the MyAbsence pages, so the choice shows only when the school
        /// lets students give their reasons there.
        /// </summary>
        public bool ShowPastView => AbsenceSettings?.ShowAbsenceReason == true;

        /// <summary>
        /// Says how many days back a reason may be given, e.g. with the pattern "Up to
        /// {DaysBack} days back".
        /// </summary>
        public string EarlierDescription => AbsenceSettings == null
            ? null
            : MessageFormatter.Format(Translate("EarlierDescription"), new { DaysBack = AbsenceSettings.StudentReasonDaysBack });

        /// <summary>
        /// The page itself never initializes this view model, so it loads when the page shows.
        /// </summary>
        public override async void Focused()
        {
            base.Focused();

            await Initialize();
        }

        protected override async Task Init()
        {
            if (!ReadyToRunWebservice())
                return;

            await Loader.Load(GetData, SetData);
        }

        private async Task<ChoiceData> GetData()
        {
            return new ChoiceData
            {
                CallInSickSettings = AuthService.CurrentUser?.AppSettings?.AbsenceCallInSickSettings,
                // Without the absence licence there are no MyAbsence pages to send the student to.
                AbsenceSettings = AuthService.HasLicense(License.Absence)
                    ? await absenceApi.GetAbsenceSettings(TextSource.Language.Name)
                    : null
            };
        }

        private void SetData(ChoiceData data)
        {
            CallInSickSettings = data.CallInSickSettings;
            AbsenceSettings = data.AbsenceSettings;
        }

        public class ChoiceData
        {
            public AbsenceCallInSickSettings CallInSickSettings { get; set; }

            public AbsenceSettings AbsenceSettings { get; set; }
        }
    }
}
