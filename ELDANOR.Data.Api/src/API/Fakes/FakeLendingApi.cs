using System.Threading.Tasks;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models.Lending;

namespace ELDANOR.Data.Api.API.Fakes
{
    /// <summary>
    /// Every method here completes at once with fixed demo data and never contacts a server.
    /// </summary>
    public class FakeLendingApi : ILendingApi
    {
        /// <summary>
        /// Always completes with an empty array, never null.
        /// </summary>
        public Task<LendingItem[]> GetLending()
        {
            return Task.FromResult(new LendingItem[0]);
        }
    }
}
