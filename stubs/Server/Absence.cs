// Stand-in for the school's server: the routes of the absence jobs (my absence, register absence, call in sick, check in and out).
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace Server
{
    public static class AbsenceRoutes
    {
        public static void MapAbsence(this RouteGroupBuilder secured, Store store)
        {
        }
    }
}
