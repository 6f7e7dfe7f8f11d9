using System;
using System.Globalization;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Colours a yes/no/unknown flag: TrueValue for true, FalseValue for false, and the default
    /// colour while it is still unknown (null).
    /// </summary>
    public class NullableToColorConverter : IValueConverter
    {
        public Color TrueValue { get; set; }

        public Color FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool flag))
            {
                return Color.Default;
            }

            return flag ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
