using System;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Resources;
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

        public Color AbsenceColor => GetAbsenceColor();

        public bool ShowAbsenceIcon
        {
            // The icon shows only when it is enabled and there is a reason to show or one can be
            // entered.
            get => showAbsenceIcon && (HasAbsenceReason || CanEditAbsence);
            set => showAbsenceIcon = value;
        }

        public override bool ShowAbsenceStatus => AuthService.HasLicense(License.Absence) &&
                                                  AuthService.IsStudent;

        public override bool HasAbsenceReason => ShowAbsenceStatus &&
                                                 !string.IsNullOrEmpty(AbsenceReason) &&
                                                 Status != AbsenceStatusEnum.Attended;

        public bool CanEditAbsence
        {
            get
            {
                // Attended lessons, or ones that have not started yet, cannot take a reason.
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

                if (!AuthService.HasLicense(License.AppAbsence))
                {
                    return false;
                }

                // Compares dates only, back to StudentReasonDaysBack days before today.
                return StartTime.Date.CompareTo(Time.Now.Date.AddDays(-1 * AbsenceSettings.StudentReasonDaysBack)) >= 0;
            }
        }

        /// <summary>
        /// A timetable item carries no admin or teacher notes, so there are none to show.
        /// </summary>
        public string AdminTeacherNotes => null;

        /// <summary>
        /// Gives transparent when there are no settings, the status is hidden, no colour is set for
        /// the status, or the colour string cannot be parsed.
        /// </summary>
        private Color GetAbsenceColor()
        {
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
                return !string.IsNullOrEmpty(colorHex)
                    ? Color.FromHex(colorHex)
                    : Color.Transparent;
            }
            catch (FormatException)
            {
                return Color.Transparent;
            }
        }
    }
}
