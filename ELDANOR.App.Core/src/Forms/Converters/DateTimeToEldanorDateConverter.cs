using System;
using System.Globalization;
using ELDANOR.App.Core.Helpers;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Shows the long date in the app language, e.g. "Friday 15 June 2018". A null date gives no
    /// text.
    /// </summary>
    public class DateTimeToEldanorDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime date ? date.GetEldanorDateString() : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
