using System;
using System.Globalization;
using ELDANOR.App.Core.ViewModels.Vouchers;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Text colour of a voucher period from the app's colours: the primary colour for the running
    /// period, the light text colour for expired ones and the normal text colour for future ones.
    /// </summary>
    public class StateToFontColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var resources = Application.Current.Resources;

            switch (value as VoucherState?)
            {
                case VoucherState.Active:
                    return resources["ColorPrimary"];
                case VoucherState.Expired:
                    return resources["ThemeTextLight"];
                default:
                    return resources["ThemeText"];
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
