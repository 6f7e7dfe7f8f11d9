/*
 * Fetches three kinds of member card, each with its own GET and no query or body. The inherited
 * ExecuteAndHandleRequest returns the reply typed as NewCard, StudentCard or EmployeeCard. The
 * three calls share no state and need no order.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Jeffijoe.HttpClientGoodies;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.MemberCard;

namespace ELDANOR.Data.Api.API
{
    public class MemberCardApi : BaseApi, IMemberCardApi
    {
        public MemberCardApi(IApiConfig config, ILogger logger) : base(config, logger)
        {
        }

        /// <summary>
        /// Unlike the other two, this path is built by joining Routes.MemberCard.BaseUrl and
        /// "/GetNewStudentCard" as plain strings. RequestBuilder has no placeholders or queries to
        /// apply here, so that string becomes the request's path as it stands.
        /// </summary>
        public async Task<NewCard> GetNewStudentCard()
        {
            // Routes.cs, Controllers and WebService name no route for the new card; the action is
            // named after the member, in the MemberCard group, so it follows that group's BaseUrl.
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.MemberCard.BaseUrl + "/GetNewStudentCard");

            return await ExecuteAndHandleRequest<NewCard>(requestBuilder);
        }

        public async Task<StudentCard> GetStudentCard()
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.MemberCard.GetStudentCard);

            return await ExecuteAndHandleRequest<StudentCard>(requestBuilder);
        }

        public async Task<EmployeeCard> GetEmployeeCard()
        {
            var requestBuilder = new RequestBuilder()
                .Method(HttpMethod.Get)
                .ResourceUri(Routes.MemberCard.GetEmployeeCard);

            return await ExecuteAndHandleRequest<EmployeeCard>(requestBuilder);
        }
    }
}
