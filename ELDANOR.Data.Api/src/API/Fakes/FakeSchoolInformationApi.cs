using System.Threading.Tasks;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.SchoolInformation;

namespace ELDANOR.Data.Api.API.Fakes
{
    public class FakeSchoolInformationApi : ISchoolInformationApi
    {
        /// <summary>
        /// Always throws. Since the method is not async, the exception is raised at the call itself
        /// rather than through a returned task.
        /// </summary>
        public Task<SchoolInformation> GetSchoolInformation()
        {
            throw new ELDANORException(ELDANORExceptionCode.NoNetworkAvailable);
        }
    }
}
