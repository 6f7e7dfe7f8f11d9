using System;
using System.Globalization;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Maps an enum value to its number and back, for index-based controls such as a segmented
    /// control whose segments are in enum order. XAML gives the enum with x:TypeArguments.
    /// </summary>
    public class EnumToIntConverter<TEnum> : IValueConverter where TEnum : struct, Enum
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is TEnum item ? System.Convert.ToInt32(item) : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Two-way: the selected index becomes the enum value with that number.
            return value is int number ? (TEnum)Enum.ToObject(typeof(TEnum), number) : default(TEnum);
        }
    }
}
