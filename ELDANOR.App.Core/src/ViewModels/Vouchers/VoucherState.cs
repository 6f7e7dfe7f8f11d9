/*
 * Voucher validity states, with Expired as the zero default.
 */
namespace ELDANOR.App.Core.ViewModels.Vouchers
{
    public enum VoucherState
    {
        Expired,

        Active,

        Future
    }
}
