using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Collections;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.App;
using ELDANOR.Data.Models.Sms;

namespace ELDANOR.App.Core.ViewModels.Sms
{
    /// <summary>
    /// One SMS send, shared by its four pages: the activities to send to, their students, the
    /// message and the extra options. The pages hand this instance on, so every choice carries
    /// over until the message is sent.
    /// </summary>
    public class SmsSendViewModel : BaseViewModel
    {
        private readonly ISmsApi smsApi;

        private SmsUserItemWrapper[] selectedStudents = new SmsUserItemWrapper[0];
        private SmsTemplateItem selectedTemplate;
        private string textMessage;
        private string copyToNumber;
        private bool copyToMyPhone;
        private bool copyToMyEmail;
        private bool allowReplyToSms;
        private bool includeFutureStudents;

        public SmsSendViewModel(
            IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator,
            ISmsApi smsApi)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.smsApi = smsApi;
        }

        #region Activities

        public ObservableRangeCollection<SchemaActiveWrapper> Activities { get; } = new ObservableRangeCollection<SchemaActiveWrapper>();

        public bool HasSelectedSchemas => Activities.Any(a => a.Checked);

        /// <summary>
        /// Before Init finishes, neither the list nor the empty state is shown.
        /// </summary>
        public override bool ShowView => HasInitialized && Activities.Any();
        public override bool ShowEmptyState => HasInitialized && !Activities.Any();

        /// <summary>
        /// The activities are the user's active schedules from the login. They are read once, so
        /// coming back to the first page keeps the switches as they were. The templates are
        /// fetched on each visit until some have loaded.
        /// </summary>
        protected override async Task Init()
        {
            if (!Activities.Any())
            {
                var variables = AuthService.CurrentUser?.AppSettings?.UserVariables;
                var schemas = variables?.SchemaActive ?? new List<SchemaActive>();

                var wrappers = schemas.Select(s => new SchemaActiveWrapper(s)).ToArray();
                foreach (var wrapper in wrappers)
                {
                    wrapper.PropertyChanged += Activity_PropertyChanged;
                }

                Activities.AddRange(wrappers, NotifyCollectionChangedAction.Add);

                // The user's saved choices are the starting values of the options.
                CopyToMyPhone = variables?.SmsSendCopyChecked ?? false;
                AllowReplyToSms = variables?.SmsAllowReplyChecked ?? false;
            }

            if (Templates.Any() || !ReadyToRunWebservice())
            {
                return;
            }

            try
            {
                var templates = await smsApi.GetSmsTemplates() ?? new SmsTemplateItem[0];

                Templates.AddRange(templates, NotifyCollectionChangedAction.Add);
            }
            catch (ELDANORException e)
            {
                // Without templates the message is typed by hand; the template button hides.
                LoadFirstStage(e.ExceptionCode);
            }
        }

        private void Activity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SchemaActiveWrapper.Checked))
            {
                OnPropertyChanged(nameof(HasSelectedSchemas));
            }
        }

        #endregion

        #region Students

        /// <summary>
        /// The students of the checked activities, one entry per person; all start checked.
        /// </summary>
        public SmsUserItemWrapper[] SelectedStudents
        {
            get => selectedStudents;
            private set
            {
                if (Equals(selectedStudents, value))
                {
                    return;
                }

                foreach (var student in selectedStudents)
                {
                    student.PropertyChanged -= Student_PropertyChanged;
                }

                selectedStudents = value;

                foreach (var student in selectedStudents)
                {
                    student.PropertyChanged += Student_PropertyChanged;
                }

                OnPropertyChanged(nameof(HasSelectedStudents));
                OnStudentsCheckedChanged();
                OnPropertyChanged();
            }
        }

        public bool HasSelectedStudents => SelectedStudents.Any();

        public bool HasCheckedSelectedStudents => SelectedStudents.Any(s => s.Checked);

        /// <summary>
        /// True when there are students and all are checked; setting it checks or clears every
        /// student.
        /// </summary>
        public bool AllStudentsChecked
        {
            get => SelectedStudents.Any() && SelectedStudents.All(s => s.Checked);
            set
            {
                if (AllStudentsChecked == value)
                {
                    return;
                }

                foreach (var student in SelectedStudents)
                {
                    student.Checked = value;
                }
            }
        }

        /// <summary>
        /// True when a checked student cannot get a text message (never SMS, or no mobile number);
        /// the write page warns about it.
        /// </summary>
        public bool HasSelectedNeverReceiveSmsStudents => SelectedStudents.Any(s => s.Checked && !s.ReceiveSms);

        /// <summary>
        /// How many of the listed students are checked, e.g. "12 of 14 students selected".
        /// </summary>
        public string SelectedStudentsMessage => string.Format(Translate("SmsSendSelectedStudentsMessage"), SelectedStudents.Count(s => s.Checked), SelectedStudents.Length);

        public override void OnTextSourceChanged()
        {
            base.OnTextSourceChanged();
            OnPropertyChanged(nameof(SelectedStudentsMessage));
            OnPropertyChanged(nameof(SelectedTemplateText));
        }

        private void Student_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SmsUserItemWrapper.Checked))
            {
                OnStudentsCheckedChanged();
            }
        }

        private void OnStudentsCheckedChanged()
        {
            OnPropertyChanged(nameof(HasCheckedSelectedStudents));
            OnPropertyChanged(nameof(AllStudentsChecked));
            OnPropertyChanged(nameof(HasSelectedNeverReceiveSmsStudents));
            OnPropertyChanged(nameof(SelectedStudentsMessage));
        }

        /// <summary>
        /// Fetches the students of the checked activities again, so each visit to the students
        /// page lists them afresh, all checked.
        /// </summary>
        public async Task FetchStudents()
        {
            if (!ReadyToRunWebservice())
            {
                return;
            }

            var activities = Activities.Where(a => a.Checked).Select(a => a.Item.Login).ToArray();

            try
            {
                var users = await TaskHelper.LongRunLoading(smsApi.GetUsersByActivities(activities), this) ?? new SmsUserItem[0];

                SelectedStudents = SmsUserItemWrapper.GenerateWrappers(users);
            }
            catch (ELDANORException e)
            {
                LoadFirstStage(e.ExceptionCode);
            }
        }

        #endregion

        #region Message

        public ObservableRangeCollection<SmsTemplateItem> Templates { get; } = new ObservableRangeCollection<SmsTemplateItem>();

        /// <summary>
        /// The template the message started from; null when it is typed freely.
        /// </summary>
        public SmsTemplateItem SelectedTemplate
        {
            get => selectedTemplate;
            set
            {
                if (!SetProperty(ref selectedTemplate, value))
                {
                    return;
                }

                OnPropertyChanged(nameof(SelectedTemplateText));
            }
        }

        public string SelectedTemplateText => SelectedTemplate?.Description ?? Translate("SmsSendChooseTemplate");

        public string TextMessage
        {
            get => textMessage;
            set
            {
                if (string.Equals(textMessage, value, StringComparison.Ordinal))
                {
                    return;
                }

                textMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns the text of the chosen button.
        /// </summary>
        public Task<string> ShowActionSheet(string title, string cancel, params string[] buttons)
        {
            return Dialog.ShowActionSheet(title, cancel, buttons);
        }

        #endregion

        #region Extra

        /// <summary>
        /// A further number that gets a copy of the message.
        /// </summary>
        public string CopyToNumber
        {
            get => copyToNumber;
            set
            {
                if (string.Equals(copyToNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                copyToNumber = value;
                OnPropertyChanged();
            }
        }

        public bool CopyToMyPhone
        {
            get => copyToMyPhone;
            set
            {
                if (copyToMyPhone == value)
                {
                    return;
                }

                copyToMyPhone = value;
                OnPropertyChanged();
            }
        }

        public bool CopyToMyEmail
        {
            get => copyToMyEmail;
            set
            {
                if (copyToMyEmail == value)
                {
                    return;
                }

                copyToMyEmail = value;
                OnPropertyChanged();
            }
        }

        public bool AllowReplyToSms
        {
            get => allowReplyToSms;
            set
            {
                if (allowReplyToSms == value)
                {
                    return;
                }

                allowReplyToSms = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Also sends to students who join the activities later.
        /// </summary>
        public bool IncludeFutureStudents
        {
            get => includeFutureStudents;
            set
            {
                if (includeFutureStudents == value)
                {
                    return;
                }

                includeFutureStudents = value;
                OnPropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// Sends the message to the checked students of the checked activities. The copy and reply
        /// choices ask the server to save them as the user's defaults when they differ from the
        /// ones the login gave. After a send the message, template and activity choices are cleared
        /// for the next one. Returns false when nothing was sent.
        /// </summary>
        public async Task<bool> SendMessage()
        {
            if (!HasSelectedSchemas || !ReadyToRunWebservice())
            {
                return false;
            }

            var variables = AuthService.CurrentUser?.AppSettings?.UserVariables;

            var item = new SmsSendItem
            {
                Message = TextMessage ?? string.Empty,
                SendCopyToPhone = CopyToNumber ?? string.Empty,
                IncludeFutureStudents = IncludeFutureStudents,
                Activities = Activities.Where(a => a.Checked).Select(a => a.Item.Login).ToList(),
                Users = SelectedStudents.Where(s => s.Checked).SelectMany(s => s.Users).ToList(),
                TemplateId = SelectedTemplate?.TemplateId,
                SendCopyToMyPhone = CopyToMyPhone,
                AllowReplyToSms = AllowReplyToSms,
                SendCopyToOwnMail = CopyToMyEmail,
                UpdateActivitiesSmsPhoneNumbersSendCopyToMyPhone = CopyToMyPhone != (variables?.SmsSendCopyChecked ?? false),
                UpdateActivitiesSmsPhoneNumbersAllowReplyToSms = AllowReplyToSms != (variables?.SmsAllowReplyChecked ?? false)
            };

            try
            {
                await TaskHelper.LongRunLoading(smsApi.SendSmsTextMessage(item, TextSource.Language.Name), this);
            }
            catch (ELDANORException e)
            {
                LoadFirstStage(e.ExceptionCode);
                return false;
            }

            EldanorApp.LogAnalytic("SmsSend Message sent", new Dictionary<string, string>
            {
                { "Activities", item.Activities.Count.ToString() },
                { "Users", item.Users.Count.ToString() }
            });

            ShowToast("SmsSendMessageSent", ToastLevel.Success);

            TextMessage = string.Empty;
            SelectedTemplate = null;
            foreach (var activity in Activities)
            {
                activity.Checked = false;
            }
            SelectedStudents = new SmsUserItemWrapper[0];

            return true;
        }
    }
}
