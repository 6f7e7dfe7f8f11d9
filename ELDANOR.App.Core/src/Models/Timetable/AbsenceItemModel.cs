/*
 * A view model for one timetable slot built from one or more absence events. The first event
 * supplies the times, the status and the data for GetTimetableItem, while the reason, subject and
 * notes merge text from all events. Visibility and editing flags combine the user's licenses and
 * student role from IAuthService with the school's AbsenceSettings and Time.Now. Colors come from
 * hex strings in those settings, chosen by status.
 */
using System;
using System.Linq;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Resources;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Absence;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Models.Timetable
{
    public class AbsenceItemModel : IAbsenceTimetable
    {
        private readonly AbsenceEvent[] items;
        private readonly IAuthService authService;
        private readonly AbsenceEvent item;
        /// <summary>
        /// This starts true, so the icon depends only on the reason and on editability until a
        /// caller sets it false.
        /// </summary>
        private bool showAbsenceIcon = true;

        public AbsenceItemModel(
            AbsenceEvent[] items,
            AbsenceSettings absenceSettings,
            IAuthService authService
        )
        {
            this.items = items;
            // items must have at least one element, because First throws InvalidOperationException
            // on an empty array.
            item = this.items.First();
            this.authService = authService;
            AbsenceSettings = absenceSettings;
        }

        public DateTime StartTime => item.StartTime;
        public DateTime EndTime => item.EndTime;

        /// <summary>
        /// An event whose start and end both fall at midnight, such as 00:00 to 00:00 the next day,
        /// counts as all-day.
        /// </summary>
        public bool IsAllDayEvent =>
            StartTime.TimeOfDay == TimeSpan.Zero && EndTime.TimeOfDay == TimeSpan.Zero;

        public Color AbsenceColor => GetAbsenceColor();

        public AbsenceStatusEnum Status => item.Status;

        public string AbsenceReason
        {
            // Returns the distinct non-empty reasons joined by newlines; two events with "Ill" and
            // one blank event give "Ill".
            get => string.Join(Environment.NewLine, items
                                                    .Select(i => i.StudentReason)
                                                    .Where(i => !i.IsNullOrEmpty())
                                                    .Distinct());
            set
            {
                // Setting writes the same reason onto every event, so the getter then returns that
                // single value, or empty when it is null or empty.
                foreach (var d in items)
                {
                    d.StudentReason = value;
                }
            }
        }

        public bool ShowAbsenceIcon
        {
            // The icon shows only when it is not switched off and there is either a reason to show
            // or one can be entered.
            get => showAbsenceIcon && (HasAbsenceReason || CanEditAbsence);
            set => showAbsenceIcon = value;
        }

        /// <summary>
        /// Requires both the Absence license and a student user; this flag gates both the reason
        /// flag and the color.
        /// </summary>
        public bool ShowAbsenceStatus => authService.HasLicense(License.Absence) &&
                                         authService.IsStudent;

        /// <summary>
        /// Attended events never report a reason, even when one is stored.
        /// </summary>
        public bool HasAbsenceReason => ShowAbsenceStatus &&
                                        !string.IsNullOrEmpty(AbsenceReason) &&
                                        Status != AbsenceStatusEnum.Attended;

        public bool CanEditAbsence
        {
            get
            {
                // Attended events, or ones that have not started yet, cannot take a reason.
                if (Status == AbsenceStatusEnum.Attended || StartTime > Time.Now)
                {
                    return false;
                }

                if (AbsenceSettings == null)
                {
                    return false;
                }

                if (!AbsenceSettings.ShowAbsenceReason)
                {
                    return false;
                }

                if (!authService.HasLicense(License.AppAbsence))
                {
                    return false;
                }

                // The window counts calendar days back from today. With StudentReasonDaysBack 3
                // and today on day 10, events starting on day 7 or later qualify and day 6 does
                // not.
                return StartTime.Date.CompareTo(Time.Now.Date.AddDays(-1 * AbsenceSettings.StudentReasonDaysBack)) >= 0;
            }
        }

        public string Subject
        {
            get
            {
                var res = new System.Collections.Generic.List<string>();

                foreach (var d in items)
                {
                    // Activity is preferred, ActivityDescription is used only when Activity is
                    // empty, and events with neither add nothing.
                    if (!d.Activity.IsNullOrEmpty())
                    {
                        res.Add(d.Activity);
                    }
                    else if (!d.ActivityDescription.IsNullOrEmpty())
                    {
                        res.Add(d.ActivityDescription);
                    }
                }

                // Duplicates are removed while the order of first occurrence is kept.
                return string.Join(Environment.NewLine, res.Distinct());
            }
        }

        public AbsenceSettings AbsenceSettings { get; }

        public string AdminTeacherNotes
        {
            get
            {
                // Returning null rather than empty tells callers there is nothing to show, both
                // when settings hide notes and when no event has any.
                if (AbsenceSettings == null || !AbsenceSettings.ShowAdminTeacherNotes)
                {
                    return null;
                }

                var res = new System.Collections.Generic.List<string>();

                foreach (var d in items)
                {
                    // Each event can add both its admin note and its ordinary note; identical
                    // texts are merged by Distinct below.
                    if (!d.AdminNote.IsNullOrEmpty())
                    {
                        res.Add(d.AdminNote);
                    }

                    if (!d.Note.IsNullOrEmpty())
                    {
                        res.Add(d.Note);
                    }
                }

                if (!res.Any())
                {
                    return null;
                }

                return string.Join(Environment.NewLine, res.Distinct());
            }
        }

        private Color GetAbsenceColor()
        {
            // Without settings, or without the status feature, the color is transparent.
            if (AbsenceSettings == null)
            {
                return Color.Transparent;
            }

            if (!ShowAbsenceStatus)
            {
                return Color.Transparent;
            }

            string colorHex;
            switch (Status)
            {
                case AbsenceStatusEnum.TooLate:
                    colorHex = AbsenceSettings.AbsenceColorLate;
                    break;
                case AbsenceStatusEnum.ApprovedAbsence:
                    colorHex = AbsenceSettings.AbsenceColorLegal;
                    break;
                case AbsenceStatusEnum.IllegalAbsence:
                    colorHex = AbsenceSettings.AbsenceColorIllegal;
                    break;
                // Attended and any other unlisted status use the present colour.
                default:
                    colorHex = AbsenceSettings.AbsenceColorPresent;
                    break;
            }

            try
            {
                // Blank hex values and values that Color.FromHex rejects with FormatException both
                // fall back to transparent.
                return !string.IsNullOrEmpty(colorHex)
                    ? Color.FromHex(colorHex)
                    : Color.Transparent;
            }
            catch (FormatException)
            {
                return Color.Transparent;
            }
        }

        public TimetableItem GetTimetableItem()
        {
            // Built from the first event only; the long and short descriptions fall back to the
            // course short description when they are null.
            return new TimetableItem
            {
                TimeTableRealStartDateTime = item.StartTime,
                TimeTableRealEndDateTime = item.EndTime,
                AbsenceStatus = (int)item.Status,
                AbsenceReason = item.StudentReason,
                TimetableId = item.EventId,
                AdminServerId = item.ServerId,
                ActivityDescription = item.ActivityDescription ?? item.CourseShortDescription,
                ActivityShortDescription = item.ActivityShortDescription ?? item.CourseShortDescription
            };
        }
    }
}
