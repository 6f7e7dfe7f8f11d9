using System;
using System.Globalization;
using ELDANOR.App.Core.Helpers;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// The day a lesson starts, as the long date in the app language, e.g. "Friday 15 June 2018".
    /// </summary>
    public class TimetableFormattedStartConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime start ? start.GetEldanorDateString() : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
