using System;
using System.Linq;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.Models.Timetable
{
    /// <summary>
    /// Homework and comments view of one timetable item. It is not an absence item: the absence
    /// members the timetable cell binds report no status here, and AbsenceTimetableItemModel
    /// overrides them.
    /// </summary>
    public class TimetableItemModel : IHomeworkTimetable, ICommentsTimetable
    {
        private readonly TimetableItem item;
        private bool showHomeworkIcon = true;

        public TimetableItemModel(
            TimetableItem item,
            IAuthService authService
        )
        {
            this.item = item;
            AuthService = authService;
            RefreshComments();
        }

        protected IAuthService AuthService { get; }

        public DateTime StartTime => item.TimeTableRealStartDateTime;
        public DateTime EndTime => item.TimeTableRealEndDateTime;

        public bool IsAllDayEvent => item.AllDayEvent;

        public string Subject
        {
            get
            {
                // Items built from absence events carry only the activity description, so it is
                // the first fallback; NoSubject is the label for an item with neither.
                if (!item.Subject.IsNullOrEmpty())
                {
                    return item.Subject;
                }

                if (!item.ActivityDescription.IsNullOrEmpty())
                {
                    return item.ActivityDescription;
                }

                return item.NoSubject;
            }
        }

        public string Location => item.Location;

        public string Homework => item.Homework;

        public string EldanorHomework
        {
            get => item.EldanorHomework;
            // Writes through to the wrapped item, so GetTimetableItem returns the new text.
            set => item.EldanorHomework = value;
        }

        public string HtmlBody => item.Body;

        public bool HasHomework => !Homework.IsNullOrEmpty() || !EldanorHomework.IsNullOrEmpty();

        public bool ShowHomeworkIcon
        {
            // The icon shows only when it is enabled and there is homework to show.
            get => showHomeworkIcon && HasHomework;
            set => showHomeworkIcon = value;
        }

        /// <summary>
        /// Both homework texts as one plain line for lists: markup is removed and line breaks
        /// become spaces. As on the homework details page, the Eldanor homework is left out when
        /// the homework text already contains it. Empty when there is no homework.
        /// </summary>
        public string HomeworkPreview
        {
            get
            {
                var homework = Homework ?? string.Empty;
                var eldanorHomework = EldanorHomework ?? string.Empty;
                var text = homework.Contains(eldanorHomework)
                    ? homework
                    : homework + Environment.NewLine + eldanorHomework;

                var lines = HtmlHelper.ReplaceHtml(text)
                    .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(l => l.Trim())
                    .Where(l => l.Length > 0);

                return string.Join(" ", lines);
            }
        }

        /// <summary>
        /// Verified comes from the item; the timetable cell shows a tick for it.
        /// </summary>
        public bool Verified
        {
            get => item.Verified;
            set => item.Verified = value;
        }

        /// <summary>
        /// Only absence items show an absence status.
        /// </summary>
        public virtual bool ShowAbsenceStatus => false;

        public virtual bool HasAbsenceReason => false;

        public string Comments { get; private set; }

        public bool HasComments { get; private set; }

        /// <summary>
        /// The lesson comment and the user's own comment, one per line; a comment equal to the
        /// other is shown once. Null when neither is set.
        /// </summary>
        public void RefreshComments()
        {
            var comments = new[] { item.Comment, item.EldanorComment }
                .Where(c => !c.IsNullOrEmpty())
                .Distinct()
                .ToArray();

            Comments = comments.Any() ? string.Join(Environment.NewLine, comments) : null;
            HasComments = Comments != null;
        }

        /// <summary>
        /// The wrapped item itself, not a copy, so changes made through it are seen by this model.
        /// </summary>
        public TimetableItem GetTimetableItem()
        {
            return item;
        }
    }
}
