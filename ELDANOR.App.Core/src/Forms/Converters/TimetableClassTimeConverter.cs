using System;
using System.Globalization;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Models.Timetable;
using ELDANOR.App.Core.Services;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// The lesson's time span followed by its subject, e.g. "08:00 - 09:45, Danish"; an all-day
    /// event shows the translated all-day text instead of times. Without a subject only the time
    /// is shown.
    /// </summary>
    public class TimetableClassTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is IBaseTimetable timetable))
            {
                return null;
            }

            var time = timetable.IsAllDayEvent
                ? Translator.Instance.GetText("TimetableCellAllDayEvent")
                : timetable.GetStartEndTime();

            var subject = (timetable as IAbsenceTimetable)?.Subject;

            return string.IsNullOrEmpty(subject) ? time : $"{time}, {subject}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
