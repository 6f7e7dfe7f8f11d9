using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ELDANOR.App.Core.Models.Timetable;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Turns timetable items into calendar appointments, one per item, so the calendar marks the
    /// days with lessons. The title is the lesson's subject where the item has one.
    /// </summary>
    public class ItemsToAppointmentArrayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is IEnumerable<IBaseTimetable> items))
            {
                return null;
            }

            return items.Select(item => new Appointment
            {
                StartDate = item.StartTime,
                EndDate = item.EndTime,
                Title = (item as IHomeworkTimetable)?.Subject ?? (item as IAbsenceTimetable)?.Subject
            }).ToArray();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
