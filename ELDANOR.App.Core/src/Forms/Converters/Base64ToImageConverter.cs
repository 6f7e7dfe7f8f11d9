using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Shows an image sent as base64 text, such as a school's icon in the school list. Null or
    /// empty text gives no image.
    /// </summary>
    public class Base64ToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string base64) || base64.Length == 0)
            {
                return null;
            }

            // Decoded once here; text that is not base64 throws a FormatException.
            var bytes = System.Convert.FromBase64String(base64);
            return ImageSource.FromStream(() => new MemoryStream(bytes));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
