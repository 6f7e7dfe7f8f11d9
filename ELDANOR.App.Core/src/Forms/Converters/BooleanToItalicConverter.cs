/*
 * Turns a bound flag into label font attributes for display only; nothing is ever converted back.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Italic text for a true flag, plain text for false.
    /// </summary>
    public class BooleanToItalicConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-boolean value counts as false and gives plain text.
            return value is bool flag && flag ? FontAttributes.Italic : FontAttributes.None;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any two-way binding would throw here on write-back, so bindings using this must stay
            // one-way.
            throw new InvalidOperationException();
        }
    }
}
