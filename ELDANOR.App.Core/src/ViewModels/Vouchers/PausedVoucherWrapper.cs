using System;

namespace ELDANOR.App.Core.ViewModels.Vouchers
{
    /// <summary>
    /// The days between two vouchers that do not follow on from each other.
    /// </summary>
    public class PausedVoucherWrapper : VoucherPeriodWrapper
    {
        public PausedVoucherWrapper(DateTime start, DateTime end) : base(start, end)
        {
        }
    }
}
