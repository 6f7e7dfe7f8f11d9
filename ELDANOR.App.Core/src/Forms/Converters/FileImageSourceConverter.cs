using System;
using System.Globalization;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Turns the name of an image bundled with the app into an image source. A name given as the
    /// converter parameter wins over the bound value, so a fixed image can be bound to any context.
    /// </summary>
    public class FileImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var file = parameter as string ?? value as string;

            // No name, no image.
            if (string.IsNullOrEmpty(file))
            {
                return null;
            }

            // A FileImageSource, so it also fits targets typed FileImageSource such as Page.Icon.
            return (FileImageSource)ImageSource.FromFile(file);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
