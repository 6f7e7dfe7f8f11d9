using System;
using System.Globalization;
using ELDANOR.App.Core.ViewModels.Vouchers;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Forms.Converters
{
    /// <summary>
    /// Bold for the voucher period that is running now, plain for past and future ones.
    /// </summary>
    public class StateToFontAttributeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value as VoucherState? == VoucherState.Active ? FontAttributes.Bold : FontAttributes.None;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding is one-way only.
            throw new InvalidOperationException();
        }
    }
}
