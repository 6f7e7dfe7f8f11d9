using System;
using System.Globalization;
using ELDANOR.App.Core.Helpers;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Gives the text colour that reads on the bound background colour: black on a bright colour,
    /// white otherwise (the same rule as the toasts).
    /// </summary>
    public class ContrastColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a colour leaves the target at its default colour.
            if (!(value is Color color))
            {
                return Color.Default;
            }

            return color.IsBrightColor() ? Color.Black : Color.White;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
