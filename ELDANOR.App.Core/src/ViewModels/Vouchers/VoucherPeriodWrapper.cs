using System;
using ELDANOR.App.Core.Helpers;

namespace ELDANOR.App.Core.ViewModels.Vouchers
{
    /// <summary>
    /// One period of the voucher list, a voucher or a pause between two vouchers. Both dates count
    /// as part of the period.
    /// </summary>
    public abstract class VoucherPeriodWrapper
    {
        protected VoucherPeriodWrapper(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }

        public DateTime End { get; }

        /// <summary>
        /// Expired once the end date has passed, Future before the start date, otherwise Active.
        /// Only dates are compared, so a period ending today is still active.
        /// </summary>
        public VoucherState State
        {
            get
            {
                var today = Time.Now.Date;

                if (End.Date < today)
                {
                    return VoucherState.Expired;
                }

                if (Start.Date > today)
                {
                    return VoucherState.Future;
                }

                return VoucherState.Active;
            }
        }
    }
}
