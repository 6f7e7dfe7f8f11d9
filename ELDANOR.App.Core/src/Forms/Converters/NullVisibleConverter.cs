using System;
using System.Globalization;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Visible whenever the bound value is set, whatever it holds; only null hides.
    /// </summary>
    public class NullVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
