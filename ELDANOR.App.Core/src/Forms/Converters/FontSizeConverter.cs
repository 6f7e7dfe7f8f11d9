using System;
using System.Globalization;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Turns the named size given as the converter parameter (e.g. NamedSize.Medium) into the
    /// platform's font size for a label. The bound screen information only decides when the size
    /// is worked out; the size itself is already in layout units.
    /// </summary>
    public class FontSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var size = parameter is NamedSize namedSize ? namedSize : NamedSize.Default;
            return Device.GetNamedSize(size, typeof(Label));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
