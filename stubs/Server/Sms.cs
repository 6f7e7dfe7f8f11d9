// Stand-in for the school's server: the routes of SMS send, the SMS log and the SMS alert.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;

namespace Server
{
    public static class SmsRoutes
    {
        public static void MapSms(this RouteGroupBuilder secured, Store store)
        {
        }
    }
}
