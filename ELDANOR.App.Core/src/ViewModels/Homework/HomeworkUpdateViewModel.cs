using System.Collections.Generic;
using System.Threading.Tasks;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.DataManagers;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.ViewModels.Base;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;

namespace ELDANOR.App.Core.ViewModels.Homework
{
    /// <summary>
    /// Lets an employee edit the Eldanor homework of one lesson. The text is edited as plain lines
    /// and stored with "&lt;br&gt;" line breaks, the form the homework views read.
    /// </summary>
    public class HomeworkUpdateViewModel : BaseViewModel
    {
        private readonly IHomeworkApi homeworkApi;
        private readonly IHomeworkTimetableDataManager homeworkDataManager;
        private readonly IScheduleTimetableDataManager scheduleDataManager;
        private IHomeworkTimetable timetable;
        private string originalHomework;
        private string homeworkText;

        public HomeworkUpdateViewModel(
            IDeviceInfoService deviceInfo,
            IDialogManager dialogs,
            IFileManager fileManager,
            IAuthService authService,
            IEventAggregator eventAggregator,
            IHomeworkApi homeworkApi,
            IHomeworkTimetableDataManager homeworkDataManager,
            IScheduleTimetableDataManager scheduleDataManager)
            : base(deviceInfo, dialogs, fileManager, authService, eventAggregator)
        {
            this.homeworkApi = homeworkApi;
            this.homeworkDataManager = homeworkDataManager;
            this.scheduleDataManager = scheduleDataManager;
        }

        public void Init(IHomeworkTimetable selected)
        {
            timetable = selected;
            originalHomework = ToStoredText(ToPlainText(selected?.EldanorHomework));
            HomeworkText = ToPlainText(selected?.EldanorHomework);

            OnPropertyChanged(nameof(Date));
            OnPropertyChanged(nameof(ClassAndTime));
            OnPropertyChanged(nameof(ShowSave));
        }

        public string Date => timetable?.StartTime.GetEldanorDateString();

        /// <summary>
        /// The lesson and its times, e.g. "Maths, 08:00 - 09:45".
        /// </summary>
        public string ClassAndTime => timetable == null ? null : $"{timetable.Subject}, {timetable.GetStartEndTime()}";

        public string HomeworkText
        {
            get => homeworkText;
            set
            {
                if (string.Equals(homeworkText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                homeworkText = value;
                OnPropertyChanged(nameof(ShowSave));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Saving is offered only once the text differs from the lesson's current homework.
        /// </summary>
        public bool ShowSave => timetable != null && !string.Equals(ToStoredText(HomeworkText), originalHomework, System.StringComparison.Ordinal);

        /// <summary>
        /// Sends a copy of the lesson with the new homework. On success the shown lesson takes the
        /// new text and both timetable data managers fetch again, so the homework list, the
        /// homework details and the timetable details show it. Returns false when nothing was
        /// saved.
        /// </summary>
        public async Task<bool> UpdateHomework()
        {
            if (!ShowSave || !ReadyToRunWebservice())
            {
                return false;
            }

            var eldanorHomework = ToStoredText(HomeworkText);
            var item = timetable.GetTimetableItem().DeepCopy();
            item.EldanorHomework = eldanorHomework;

            try
            {
                await TaskHelper.LongRunLoading(homeworkApi.UpdateHomework(item), this);
            }
            catch (ELDANORException e)
            {
                LoadFirstStage(e.ExceptionCode);
                return false;
            }

            EldanorApp.LogAnalytic("Homework updated", new Dictionary<string, string>());

            timetable.EldanorHomework = eldanorHomework;
            originalHomework = eldanorHomework;
            OnPropertyChanged(nameof(ShowSave));

            await Task.WhenAll(homeworkDataManager.FetchData(), scheduleDataManager.FetchData());

            return true;
        }

        private static string ToPlainText(string stored)
        {
            // The timetable picker hands over text whose breaks it has already turned into
            // "\r\n".
            return (stored ?? string.Empty).Replace("<br>", "\n").Replace("\r\n", "\n");
        }

        private static string ToStoredText(string plain)
        {
            return (plain ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "<br>");
        }
    }
}
