using System.Threading.Tasks;
using ELDANOR.Data.Models.Vouchers;

namespace ELDANOR.Data.Api.API.Interfaces
{
    /// <summary>
    /// Provides methods related to voucher.
    /// </summary>
    public interface IVoucherApi
    {
        /// <summary>
        /// Takes no arguments and returns every voucher in one array.
        /// </summary>
        Task<VoucherItem[]> GetVouchers();
    }
}
