/*
 * Timetable entry exposing homework: subject, location, text, HTML body, presence flag and
 * preview; only icon visibility and EldanorHomework can be set.
 */
using ELDANOR.Data.Models;

namespace ELDANOR.App.Core.Models.Timetable
{
    public interface IHomeworkTimetable : IGetTimetable
    {
        string Subject { get; }

        string Location { get; }

        string Homework { get; }

        string HtmlBody { get; }

        bool HasHomework { get; }

        bool ShowHomeworkIcon { get; set; }

        string EldanorHomework { get; set; }

        string HomeworkPreview { get; }
    }
}
