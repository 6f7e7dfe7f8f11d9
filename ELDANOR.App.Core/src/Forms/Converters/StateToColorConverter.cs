using System;
using System.Globalization;
using ELDANOR.App.Core.General;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Colours text by its UiState with the colours set in XAML; Success has no colour of its own
    /// and shows as Default.
    /// </summary>
    public class StateToColorConverter : IValueConverter
    {
        public Color Default { get; set; }

        public Color Warning { get; set; }

        public Color Error { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value as UiState?)
            {
                case UiState.Warning:
                    return Warning;
                case UiState.Error:
                    return Error;
                default:
                    return Default;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
