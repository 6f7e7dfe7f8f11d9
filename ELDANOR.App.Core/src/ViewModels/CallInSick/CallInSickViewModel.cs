using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Absence;
using ELDANOR.Data.Models.Absence.CallInAbsence;

namespace ELDANOR.App.Core.ViewModels.CallInSick
{
    /// <summary>
    /// Reports the student absent or sick for today, with a reason typed or taken from the
    /// school's templates. The school's settings decide which of the two may be reported, whether
    /// an absence needs a reason, and the hours in which reports are not taken.
    /// </summary>
    public class CallInSickViewModel : BaseViewModel
    {
        private readonly IAbsenceApi absenceApi;

        private CallInAbsenceType callInType;
        private string message;
        private AbsenceTemplateMessage selectedTemplate;
        private bool isSubmitting;

        public CallInSickViewModel(IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator,
            IAbsenceApi absenceApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.absenceApi = absenceApi;
        }

        /// <summary>
        /// The signed-in user's call-in settings; an empty set when the server sent none, which
        /// allows nothing.
        /// </summary>
        public AbsenceCallInSickSettings Settings =>
            AuthService.CurrentUser?.AppSettings?.AbsenceCallInSickSettings ?? new AbsenceCallInSickSettings();

        public CallInAbsenceType CallInType
        {
            get => callInType;
            set
            {
                if (!SetProperty(ref callInType, value)) return;

                OnPropertyChanged(nameof(CanEditReason));
                OnPropertyChanged(nameof(ReasonPlaceholder));
                OnPropertyChanged(nameof(CanSubmit));
            }
        }

        /// <summary>
        /// The choice between absence and sickness shows only when both may be reported.
        /// </summary>
        public bool CanCallSickAndAbsence => Settings.RegisterAbsence && Settings.RegisterSick;

        /// <summary>
        /// Reports are always for today.
        /// </summary>
        public string Day => Time.Now.GetEldanorDateString();

        public string Message
        {
            get => message;
            set
            {
                if (!SetProperty(ref message, value)) return;

                OnPropertyChanged(nameof(CanSubmit));
            }
        }

        /// <summary>
        /// A sickness report carries no reason; only an absence is explained.
        /// </summary>
        public bool CanEditReason => CallInType == CallInAbsenceType.Absence;

        public string ReasonPlaceholder
        {
            get
            {
                if (!CanEditReason)
                    return Translate("CallInSickSicknessPlaceholder");

                return Translate(Settings.RequireReasonOnReportAbsence
                    ? "CallInSickReasonRequiredPlaceholder"
                    : "CallInSickReasonOptionalPlaceholder");
            }
        }

        /// <summary>
        /// The school's rules for reporting, as it wrote them.
        /// </summary>
        public string Rules => Settings.Description;

        public AbsenceTemplateMessage SelectedTemplate
        {
            get => selectedTemplate;
            private set => SetProperty(ref selectedTemplate, value);
        }

        /// <summary>
        /// Reports are not taken between IgnoreMessageStart and IgnoreMessageEnd (times of day,
        /// e.g. "15:00" and "23:59"); the window may pass midnight, e.g. "22:00" to "06:00".
        /// Without both times reports are taken all day.
        /// </summary>
        public bool CanCallInSick => !IsInIgnoreWindow(Settings.IgnoreMessageStart, Settings.IgnoreMessageEnd, Time.Now.TimeOfDay);

        /// <summary>
        /// An absence needs a reason when the school requires one; a sickness never does.
        /// </summary>
        public bool CanSubmit => !isSubmitting
                                 && CanCallInSick
                                 && (CallInType == CallInAbsenceType.Sick
                                     || !Settings.RequireReasonOnReportAbsence
                                     || !string.IsNullOrWhiteSpace(Message));

        protected override async Task Init()
        {
            // Sickness comes first when both may be reported, as the page is for calling in sick.
            CallInType = Settings.RegisterSick ? CallInAbsenceType.Sick : CallInAbsenceType.Absence;

            EldanorApp.LogAnalytic("CallInSick viewed", new Dictionary<string, string>());

            OnPropertyChanged(nameof(CanCallSickAndAbsence));
            OnPropertyChanged(nameof(Day));
            OnPropertyChanged(nameof(Rules));
            OnPropertyChanged(nameof(ReasonPlaceholder));
            OnPropertyChanged(nameof(CanSubmit));
        }

        /// <summary>
        /// A template fills in its text; null means the student writes the reason, and the text
        /// typed so far stays.
        /// </summary>
        public void SelectTemplate(AbsenceTemplateMessage template)
        {
            SelectedTemplate = template;

            if (template != null)
                Message = template.Text;
        }

        /// <summary>
        /// True when the school took the report. Errors are shown here, so the page only has to
        /// move on.
        /// </summary>
        public async Task<bool> Submit()
        {
            if (!CanSubmit || !ReadyToRunWebservice())
                return false;

            var payload = new CallInAbsencePayload
            {
                AbsenceType = CallInType,
                AbsenceReason = CanEditReason ? Message ?? string.Empty : string.Empty
            };

            SetSubmitting(true);
            ErrorCode result;
            try
            {
                // The absence type only exists in version 2, so schools that take absence reports
                // get it; a sickness-only school gets version 1.
                result = Settings.RegisterAbsence
                    ? await absenceApi.CallInSickV2(payload).LongRunLoading(this)
                    : await absenceApi.CallInSickV1(payload).LongRunLoading(this);
            }
            catch (ELDANORException e)
            {
                await ShowEldanorCodeDialog(e.ExceptionCode);
                return false;
            }
            finally
            {
                SetSubmitting(false);
            }

            EldanorApp.LogAnalytic("CallInSick submitted", new Dictionary<string, string>
            {
                { "Type", CallInType.ToString("G") },
                { "Code", result?.Code.ToString() ?? "N/A" }
            });

            // Code 0 is success; any other code comes with the server's explanation.
            if (result == null || result.Code != 0)
            {
                await ShowDialogBox(new TranslationString(result?.Message ?? string.Empty, true), "Error", "Ok");
                return false;
            }

            ShowToast("CallInSickSubmitted", ToastLevel.Success);
            return true;
        }

        private void SetSubmitting(bool value)
        {
            isSubmitting = value;
            OnPropertyChanged(nameof(CanSubmit));
        }

        private static bool IsInIgnoreWindow(string start, string end, TimeSpan now)
        {
            if (!TimeSpan.TryParse(start, out var from) || !TimeSpan.TryParse(end, out var to))
                return false;

            return from <= to
                ? now >= from && now < to
                : now >= from || now < to;
        }
    }
}
