using System;
using System.Globalization;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Shows HTML text, such as a lesson's or a homework's body, in a web view. Null text gives no
    /// page.
    /// </summary>
    public class StringToHtmlSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string html))
            {
                return null;
            }

            return new HtmlWebViewSource { Html = html };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
