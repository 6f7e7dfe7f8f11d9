/*
 * Serializable calendar entry that implements IEventItem. It holds dates and times in both string
 * and DateTime form, plus lesson details such as subject, room, teacher and homework. It also
 * carries activity and absence fields, counts of participants, teachers, rooms, activities and
 * courses, and a copy helper.
 */
using System;
using ELDANOR.Common;
namespace ELDANOR.Data.Models
{
    [Serializable]
    public class TimetableItem :IEventItem
    {
            /// <summary>
            /// Starts as LanguageTypes.da_DK unless a caller sets another language.
            /// </summary>
            public LanguageTypes LanguageID { get; set; } = LanguageTypes.da_DK;
            public bool SetCategory { get; set; }
            /// <summary>
            /// Color starts as the text "(No category)", not a color value; SetCategory is a
            /// separate flag that this default does not affect.
            /// </summary>
            public string Color { get; set; } = "(No category)";
            public string TimeTableDate { get; set; }
            /// <summary>
            /// Each DateTime here starts as DateTime.MinValue, which reads as not set.
            /// TimeTableDate and TimeTableEndDate have no initializer, so they start null, while
            /// most other strings start empty.
            /// </summary>
            public DateTime TimeTableRealDate { get; set; } = DateTime.MinValue;
            public string TimeTableEndDate { get; set; }
            public DateTime TimeTableRealEndDate { get; set; } = DateTime.MinValue;
            public int AdminServerId { get; set; }
            public DateTime TimeTableRealStartDateTime { get; set; } = DateTime.MinValue;
            public DateTime TimeTableRealEndDateTime { get; set; } = DateTime.MinValue;
            public bool TimeTableBlocked { get; set; }
            public bool MultipleDayEvent { get; set; }

            /// <summary>
            /// MinValue here means no update time is recorded yet.
            /// </summary>
            public DateTime WhenUpdated { get; set; } = DateTime.MinValue;
            public bool AllowAbsence { get; set; }
            public string StartTime { get; set; } = "";
            public string EndTime { get; set; } = "";
            public string Subject { get; set; } = "";
            /// <summary>
            /// Subject starts empty while NoSubject holds the placeholder text "No subject".
            /// </summary>
            public string NoSubject { get; set; } = "No subject";
            public string Location { get; set; } = "";
            public string Teacher { get; set; } = "";
            public string Homework { get; set; } = "";
            public string Comment { get; set; } = "";
            public string Label { get; set; } = "";
            public string BlockType { get; set; } = "";
            public string Room { get; set; } = "";
            public string EldanorHomework { get; set; } = "";
            public string EldanorComment { get; set; } = "";
            public bool AllDayEvent { get; set; }
            public string Body { get; set; } = "";
            public string LessonNumberStr { get; set; } = "";
            /// <summary>
            /// Starts at -1 rather than 0, as do AbsenceStatus and AbsenceTooLate, so a 0 read back
            /// was set by a caller; LessonNumberStr is separate and starts empty.
            /// </summary>
            public int LessonNumber { get; set; } = -1;
            public bool OtherActivity { get; set; }
            public string Activity { get; set; } = "";
            public string ActivityDescription { get; set; } = "";
            public string ActivityShortDescription { get; set; } = "";
            public string ActivityType { get; set; } = "";
            public string TimetableId { get; set; } = "";
            public bool ExamEvent { get; set; }
            public string AbsenceReason { get; set; } = "";
            public int AbsenceStatus { get; set; } = -1;
            public int AbsenceTooLate { get; set; } = -1;
            public string ElearningForceURL { get; set; } = "";
            public bool Censor { get; set; }
            public bool IsSelected { get; set; }

            /// <summary>
            /// Currently only used for personal events when editing or deleting.
            /// </summary>
            public bool Verified { get; set; }

            /// <summary>
            /// Starts at 3; no code in this class reads it.
            /// </summary>
            public int WhenUpdatedNotifyInterval { get; set; } = 3;

            public int NumberOfParticipants { get; set; }
            public int NumberOfTeachers { get; set; }
            public int NumberOfRooms { get; set; }
            public int NumberOfActivities { get; set; }
            public int NumberOfCourses { get; set; }

            /// <summary>
            /// MemberwiseClone copies each field one level deep. The members shown are strings,
            /// numbers, bools and DateTimes, so changing one on the copy leaves the original as it
            /// was.
            /// </summary>
            public TimetableItem DeepCopy()
            {
                return (TimetableItem)this.MemberwiseClone();
            }
    }
}
