using System;
using System.Globalization;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Scales a size by Multiplier, e.g. 0.7 of a page's width for a dialog. A negative size (-1,
    /// not laid out yet) is passed on unchanged, so the target stays unset.
    /// </summary>
    public class MultiplyConverter : IValueConverter
    {
        public double Multiplier { get; set; } = 1;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var size = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return size < 0 ? size : size * Multiplier;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
