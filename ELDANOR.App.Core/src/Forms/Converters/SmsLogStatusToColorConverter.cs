using System;
using System.Globalization;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// The status mark of one SMS, in the colours of the log's counters: 2 (delivered) green, 3
    /// (pending) yellow, and every other status, unknown ones included, counts as failed.
    /// </summary>
    public class SmsLogStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value as int?)
            {
                case 2:
                    return Color.FromHex("#4CAF50");
                case 3:
                    return Color.FromHex("#FFEB3B");
                default:
                    return Color.FromHex("#FF5722");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
