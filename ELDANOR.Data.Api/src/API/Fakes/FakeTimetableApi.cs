/*
 * Serves a fixed in-memory timetable in place of a remote service. GetTimetable builds its lessons
 * through the Lesson helper, which derives every date and time field from one start time, and
 * CreateComment does nothing. No state is kept between calls.
 */
using System;
using System.Threading.Tasks;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models;

namespace ELDANOR.Data.Api.API.Fakes
{
    public partial class FakeTimetableApi : ITimetableApi
    {
        /// <summary>
        /// Three lessons built from DateTime.Today, two today and one tomorrow, so the day and
        /// week views both show something.
        /// </summary>
        public Task<TimetableItem[]> GetTimetable(string language)
        {
            // The language argument is ignored, and the items are rebuilt on each call, so their
            // dates move with the current day.
            return Task.FromResult(new[]
            {
                Lesson("tt_1", DateTime.Today.AddHours(8), "Dansk", "DA", "Lokale 12", "Læs kapitel 3"),
                Lesson("tt_2", DateTime.Today.AddHours(10), "Matematik", "MA", "Lokale 4", string.Empty),
                Lesson("tt_3", DateTime.Today.AddDays(1).AddHours(9), "Engelsk", "EN", "Lokale 7", "Skriv en stil")
            });
        }

        /// <summary>
        /// Fills paired fields from the same input: both descriptions from subject and activity,
        /// Location from room, and both homework fields from homework; the teacher is always the
        /// same.
        /// </summary>
        internal static TimetableItem Lesson(string id, DateTime start, string subject, string activity, string room, string homework)
        {
            // Every lesson lasts 90 minutes, so a start at 08:00 gives EndTime "09:30". A start at
            // 23:00 would put TimeTableEndDate on the next day.
            var end = start.AddMinutes(90);
            return new TimetableItem
            {
                TimetableId = id,
                Subject = subject,
                Activity = activity,
                ActivityDescription = subject,
                ActivityShortDescription = activity,
                Room = room,
                Location = room,
                Teacher = "Teacher Johnson",
                Homework = homework,
                EldanorHomework = homework,
                TimeTableDate = start.ToString("yyyy-MM-dd"),
                TimeTableEndDate = end.ToString("yyyy-MM-dd"),
                TimeTableRealDate = start.Date,
                TimeTableRealEndDate = end.Date,
                TimeTableRealStartDateTime = start,
                TimeTableRealEndDateTime = end,
                StartTime = start.ToString("HH:mm"),
                EndTime = end.ToString("HH:mm")
            };
        }

        /// <inheritdoc />
        public Task CreateComment(TimetableItem timetableItem)
        {
            // Completes at once; the comment is neither stored nor sent, so later reads do not
            // show it.
            return Task.CompletedTask;
        }
    }
}
