using System.Threading.Tasks;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models;

namespace ELDANOR.Data.Api.API.Fakes
{
    public partial class FakeTimetableApi : ITimetableApi
    {
        /// <inheritdoc />
        public Task CreateComment(TimetableItem timetableItem)
        {
            // Completes at once; the comment is neither stored nor sent, so later reads do not
            // show it.
            return Task.CompletedTask;
        }
    }
}
