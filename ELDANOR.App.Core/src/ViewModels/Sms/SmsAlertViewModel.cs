/*
 * Drives the SMS alert screen. Init loads the active alerts, the user's departments and the alert
 * templates, taking the templates from local storage first, then from the API, and finally from an
 * empty default that allows custom text. Choosing a department then narrows the templates to those
 * whose LocationId matches it. ConfirmAlert shows a confirm dialog and returns its answer, and
 * SendAlert turns SelectedMessage back into a template item and posts it. SmsAlertMessage is the
 * flat record the screen binds to, mapped field by field from and to SmsAlertTemplateItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.App.Utilities;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Sms.Alert;

namespace ELDANOR.App.Core.ViewModels.Sms
{
    public class SmsAlertViewModel : Base.BaseViewModel
    {
        private readonly IStorage<SmsAlertSettings> smsAlertStorage;
        /// <summary>
        /// Starts as an empty array rather than null, so bindings see no departments before Init
        /// fills it.
        /// </summary>
        private LstItem[] _Departments = Array.Empty<LstItem>();
        private LstItem selectedDepartment;
        private readonly ISmsAlertApi smsAlertApi;
        private SmsAlertMessage[] _AvailableAlertMessages;
        private SmsAlertMessage _SelectedMessage;
        /// <summary>
        /// Stays true until Init reads AllowCustomTextInSmsAlert from the settings.
        /// </summary>
        private bool _CanEnterCustomMessage = true;
        private SmsAlertMessage[] _AllAlertMessages;
        private SmsAlertLogItem[] _Alerts;

        public SmsAlertViewModel(IDeviceInfoService deviceInfo, IDialogManager dialogs, IFileManager fileManager, IAuthService authService, Events.IEventAggregator eventAggregator, IStorage<SmsAlertSettings> smsAlertStorage,
            ISmsAlertApi smsAlertApi) : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.smsAlertStorage = smsAlertStorage;
            this.smsAlertApi = smsAlertApi;
        }

        public LstItem[] Departments
        {
            get => _Departments;
            set
            {
                // Equals on arrays compares references, so assigning a new array with the same
                // items still raises PropertyChanged; the other array properties behave the same
                // way.
                if (Equals(_Departments, value))
                    return;
                
                _Departments = value;
                OnPropertyChanged();
            }
        }
        
        public LstItem SelectedDepartment
        {
            get => selectedDepartment;
            set
            {
                if (Equals(selectedDepartment, value))
                    return;
                
                selectedDepartment = value;
                OnPropertyChanged();
                // Filtering needs AllAlertMessages and a non-null department; setting a department
                // before Init has loaded messages, or setting it to null, gives an empty list. Matching
                // compares LocationId as text, so a department Value of "7" matches LocationId 7.
                AvailableAlertMessages = AllAlertMessages == null || SelectedDepartment == null
                    ? Array.Empty<SmsAlertMessage>()
                    : AllAlertMessages.Where(alert => alert.LocationId.ToString() == SelectedDepartment.Value).ToArray();
            }
        }

        public SmsAlertMessage[] AvailableAlertMessages
        {
            get => _AvailableAlertMessages;
            private set
            {
                if (Equals(_AvailableAlertMessages, value))
                    return;
                
                _AvailableAlertMessages = value;
                OnPropertyChanged();
            }
        }
        
        public SmsAlertMessage SelectedMessage
        {
            get => _SelectedMessage;
            set
            {
                if (Equals(_SelectedMessage, value))
                    return;
                
                _SelectedMessage = value;
                OnPropertyChanged();
            }
        }
        
        public bool CanEnterCustomMessage
        {
            get => _CanEnterCustomMessage;
            private set
            {
                if (_CanEnterCustomMessage == value)
                    return;
                
                _CanEnterCustomMessage = value;
                OnPropertyChanged();
            }
        }

        public SmsAlertMessage[] AllAlertMessages
        {
            get => _AllAlertMessages;
            set
            {
                // Assigning a new array here does not refilter AvailableAlertMessages; that
                // happens only in the SelectedDepartment setter.
                if (Equals(_AllAlertMessages, value))
                    return;
                
                _AllAlertMessages = value;
                OnPropertyChanged();
            }
        }

        protected override async Task Init()
        {
            // Returning here skips every call, leaving Departments empty and AllAlertMessages,
            // AvailableAlertMessages and Alerts null.
            if (!ReadyToRunWebservice())
                return;
            
            try
            {
                Alerts = await smsAlertApi.GetActiveAlerts();
            }
            catch (ELDANORException e)
            {
                // A failed fetch leaves Alerts unset, and LoadFirstStage's result decides whether
                // Init goes on; false ends it with Departments still empty.
                if (!LoadFirstStage(e.ExceptionCode))
                    return;
            }

            var uLocations = AuthService.CurrentUser?.AppSettings?.UserVariables?.SmsAlertLocations;
            // Missing locations are an error, not an empty list, and the message tells a missing
            // user apart from a user without SmsAlertLocations.
            if (uLocations is null)
                throw AuthService.CurrentUser == null ? new InvalidOperationException("Missing user") : new InvalidOperationException("Missing SmsAlertLocations");

            Departments = uLocations.ToArray();
            
            // Stored settings take precedence; the API is asked only when storage returns null.
            var options = await smsAlertStorage.Load();
            if (options is null)
            {
                try
                {
                    options = await smsAlertApi.GetSmsAlertSettings();
                }
                catch (ELDANORException e)
                {
                    // Unlike the first catch, LoadFirstStage's result is ignored here, and Init
                    // continues with defaults that allow free text and offer no templates.
                    LoadFirstStage(e.ExceptionCode);
                    options = new SmsAlertSettings
                    {
                        AllowCustomTextInSmsAlert = true,
                        SmsAlertTemplateItems = new List<SmsAlertTemplateItem>()
                    };
                }
            }

            // A null SmsAlertTemplateItems yields an empty array, so AllAlertMessages is not null
            // once Init reaches this point.
            AllAlertMessages = (options.SmsAlertTemplateItems?.Select(alert => new SmsAlertMessage
            {
                Id = alert.SmsTemplateId,
                LocationId = alert.LocationSettingsId,
                Title = alert.Description,
                Message = alert.TemplateText
            }) ?? Array.Empty<SmsAlertMessage>()).ToArray();
            
            CanEnterCustomMessage = options.AllowCustomTextInSmsAlert;
        }

        public SmsAlertLogItem[] Alerts
        {
            get => _Alerts;
            private set
            {
                if (Equals(_Alerts, value))
                    return;
                
                _Alerts = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Needs SelectedMessage to be set, or building the request throws before the API call.
        /// Returns false only for a ELDANORException, which is logged; other exceptions propagate.
        /// </summary>
        public async Task<bool> SendAlert()
        {
            return await ShowLoadingFor(async () =>
            {
                // Reverses the mapping done in Init: Id, LocationId, Title and Message go back to
                // SmsTemplateId, LocationSettingsId, Description and TemplateText.
                var alertItem = new SmsAlertTemplateItem
                {
                    SmsTemplateId = SelectedMessage.Id,
                    LocationSettingsId = SelectedMessage.LocationId,
                    Description = SelectedMessage.Title,
                    TemplateText = SelectedMessage.Message
                };
                
                try
                {
                    await smsAlertApi.SendSmsAlert(alertItem);
                    return true;
                }
                catch (ELDANORException e)
                {
                    LoadFirstStage(e.ExceptionCode);
                    // Only the exception text, or "NULL" when it is empty, its code and the item's
                    // type name are logged, not the template contents.
                    EldanorApp.LogAnomaly(new Dictionary<string, string>
                    {
                        ["Response_Content"] = string.IsNullOrEmpty(e.Message) ? "NULL" : e.Message,
                        ["Response_EldanorStatus"] = e.ExceptionCode.ToString("G"),
                        ["AlertItem"] = alertItem.GetType().Name
                    });
                    return false;
                }
            }, 300, TranslationKeys.SmsAlert_SendLoading);
        }

        public async Task<bool> ConfirmAlert()
        {
            return await ShowDialogBox(TranslationKeys.SmsAlert_SendConfirmDescription, TranslationKeys.SmsAlert_SendConfirmTitle,
                TranslationKeys.SmsAlert_SendConfirmOk, TranslationKeys.Cancel);
        }
    }

    /// <summary>
    /// Screen-side copy of one alert template, where LocationId ties it to a department whose Value
    /// is that number as text.
    /// </summary>
    public class SmsAlertMessage
    {
        public int Id { get; set; }
        public int LocationId { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
    }
}
