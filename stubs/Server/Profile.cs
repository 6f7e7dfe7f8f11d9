// Stand-in for the school's server: the routes of the student and employee cards, school information, vouchers and the password.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace Server
{
    public static class ProfileRoutes
    {
        public static void MapProfile(this RouteGroupBuilder secured, Store store)
        {
        }
    }
}
