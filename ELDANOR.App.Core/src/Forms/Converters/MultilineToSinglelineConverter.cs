using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Joins text onto one line for a list preview: every run of line breaks, with the spaces
    /// around it, becomes a single space.
    /// </summary>
    public class MultilineToSinglelineConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string text))
            {
                return null;
            }

            return Regex.Replace(text, @"\s*[\r\n]+\s*", " ").Trim();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
