using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.Absence;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Models.Timetable
{
    /// <summary>
    /// A timetable item with its absence registration. The sibling AbsenceItemModel wraps absence
    /// events instead; this one reads the absence fields of one TimetableItem.
    /// </summary>
    public class AbsenceTimetableItemModel : TimetableItemModel, IFullTimetable
    {
        private readonly TimetableItem item;
        private bool showAbsenceIcon = true;

        public AbsenceTimetableItemModel(
            TimetableItem item,
            AbsenceSettings absenceSettings,
            IAuthService authService
        ) : base(item, authService)
        {
            this.item = item;
            AbsenceSettings = absenceSettings;
        }

        public AbsenceSettings AbsenceSettings { get; }

        /// <summary>
        /// The item stores -1 when no absence is registered, which reads as attended.
        /// </summary>
        public AbsenceStatusEnum Status => item.AbsenceStatus < 0
            ? AbsenceStatusEnum.Attended
            : (AbsenceStatusEnum)item.AbsenceStatus;

        public string AbsenceReason
        {
            get => item.AbsenceReason;
            set => item.AbsenceReason = value;
        }

        public Color AbsenceColor => Absence.AbsenceColor;

        public bool ShowAbsenceIcon
        {
            // The icon shows only when it is enabled and there is a reason to show or one can be
            // entered.
            get => showAbsenceIcon && (HasAbsenceReason || CanEditAbsence);
            set => showAbsenceIcon = value;
        }

        public override bool ShowAbsenceStatus => Absence.ShowAbsenceStatus;

        public override bool HasAbsenceReason => Absence.HasAbsenceReason;

        public bool CanEditAbsence => Absence.CanEditAbsence;

        /// <summary>
        /// A timetable item carries no admin or teacher notes, so there are none to show.
        /// </summary>
        public string AdminTeacherNotes => null;

        /// <summary>
        /// The absence rules of an absence event, applied to this item as one event.
        /// </summary>
        private AbsenceItemModel Absence => new AbsenceItemModel(
            new[]
            {
                new AbsenceEvent
                {
                    StartTime = StartTime,
                    EndTime = EndTime,
                    Status = Status,
                    StudentReason = AbsenceReason
                }
            },
            AbsenceSettings,
            AuthService);
    }
}
