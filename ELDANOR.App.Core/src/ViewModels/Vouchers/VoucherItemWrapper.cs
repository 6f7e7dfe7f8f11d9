using ELDANOR.App.Core.Resources;
using ELDANOR.Data.Models.Vouchers;

namespace ELDANOR.App.Core.ViewModels.Vouchers
{
    /// <summary>
    /// One voucher, shown by module and the dates it is valid.
    /// </summary>
    public class VoucherItemWrapper : VoucherPeriodWrapper
    {
        public VoucherItemWrapper(VoucherItem item) : base(item.RealStartDate, item.RealEndDate)
        {
            Item = item;
        }

        public VoucherItem Item { get; }

        /// <summary>
        /// The module and its number, e.g. "Mo 2".
        /// </summary>
        public string Text => $"{Item.Module} {Item.ModuleNumber}";

        /// <summary>
        /// Start and end as short dates in the app's culture.
        /// </summary>
        public string Period
        {
            get
            {
                var culture = CultureInfoHelper.GetCultureInfo();

                return $"{Start.ToString("d", culture)} - {End.ToString("d", culture)}";
            }
        }
    }
}
