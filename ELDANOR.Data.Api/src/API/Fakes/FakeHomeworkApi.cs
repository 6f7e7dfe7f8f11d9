using System;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models;

namespace ELDANOR.Data.Api.API.Fakes
{
    public class FakeHomeworkApi : IHomeworkApi
    {
        /// <summary>
        /// The demo timetable's lessons that have homework.
        /// </summary>
        public async Task<TimetableItem[]> GetHomework(string language)
        {
            var lessons = await new FakeTimetableApi().GetTimetable(language);
            return lessons.Where(l => !string.IsNullOrEmpty(l.Homework)).ToArray();
        }

        /// <inheritdoc />
        public Task UpdateHomework(TimetableItem timetableItem)
        {
            // Completes at once; the homework is not stored.
            return Task.CompletedTask;
        }
    }
}
