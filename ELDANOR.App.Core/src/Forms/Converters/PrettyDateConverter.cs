using System;
using System.Globalization;
using ELDANOR.App.Core.Helpers;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Shows a date with its time in the app language, e.g. "Friday 15 June 2018 10:21". Text that
    /// is already formatted, such as a wrapper's date text, is shown as it is.
    /// </summary>
    public class PrettyDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime date)
            {
                return date.GetEldanorDateTimeString();
            }

            return value as string;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
