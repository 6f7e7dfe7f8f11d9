using System;
using System.Globalization;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// The margin around the school logo at the top of the menu, from the menu's width: a quarter
    /// of the width on each side, so the logo keeps to the middle half, and 16 above and below.
    /// Before layout the width is -1, which gives no side margin.
    /// </summary>
    public class LogoMarginConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var width = value is double w && w > 0 ? w : 0;
            return new Thickness(width / 4, 16);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
