/*
 * Fetches the list of vouchers with one GET request. The route comes from Routes.Vouchers, and the
 * inherited typed ExecuteAndHandleRequest returns the VoucherItem array. Configuration and logger
 * are passed to the base class.
 */
namespace ELDANOR.Data.Api.API
{

    #region

    using System.Net.Http;
    using System.Threading.Tasks;
    using Config;
    using Interfaces;
    using ELDANOR.Data.Api.Interfaces;
    using Jeffijoe.HttpClientGoodies;
    using Models.Vouchers;

    #endregion

    public class VoucherApi : BaseApi, IVoucherApi
    {

        public VoucherApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        public async Task<VoucherItem[]> GetVouchers()
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.Vouchers.GetVouchers);

            return await ExecuteAndHandleRequest<VoucherItem[]>(requestBuilder);
        }

    }

}
