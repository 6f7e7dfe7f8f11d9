// Stand-in for the school's server: the routes of grades, parking, links and lending.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace Server
{
    public static class ContentRoutes
    {
        public static void MapContent(this RouteGroupBuilder secured, Store store)
        {
        }
    }
}
