/*
 * Checks how NewsApi's shared request path talks to the school's server, using a local Listener
 * that returns a canned status and body. Config supplies the server's URL and a fixed token, and
 * NoCache never finds a stored file. The first test checks the parsed reply and the request that
 * was sent. The others check which ELDANORExceptionCode an HTTP failure, an unreadable body or an
 * unreachable address turns into.
 */
using System.Threading.Tasks;
using ELDANOR.Data.Api.API;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Interfaces;
using Xunit;

namespace ELDANOR.Tests
{
    public class BaseApiTests
    {
        /// <summary>
        /// Each test sets BaseUrl to its listener's Url. The Token value is what the first test
        /// expects to see in the Authorization header as "Bearer a.b.c".
        /// </summary>
        private class Config : IApiConfig
        {
            public string Username => "anna";
            public string Base64Username => "YW5uYQ";
            public string Token { get; set; } = "a.b.c";
            public string BaseUrl { get; set; }
        }

        /// <summary>
        /// ExistsFile answers false and ReadFromFile yields null, so no cached reply is ever found;
        /// saves and deletes complete at once and keep nothing.
        /// </summary>
        private class NoCache : IFileManager
        {
            public Task SaveFile(object objectToSave, string fileName) => Task.CompletedTask;
            public Task<string> ReadFromFile(string fileName) => Task.FromResult<string>(null);
            public Task DeleteFile(string fileName) => Task.CompletedTask;
            public Task<bool> ExistsFile(string fileName) => Task.FromResult(false);
        }

        [Fact]
        public async Task A_success_is_read_from_the_schools_server_with_the_token()
        {
            using var server = new Listener().Reply(200, "[{\"Id\":3,\"Title\":\"Open day\"}]");
            var api = new NewsApi(new Config { BaseUrl = server.Url }, null, new NoCache());

            var news = await api.GetNewsFeed();

            Assert.Equal("Open day", Assert.Single(news).Title);
            // Requests[0] is compared as the method, path, Authorization header and body of the
            // first request: a GET with the bearer token and an empty body.
            Assert.Equal(("GET", "/api/News/GetNewsFeed", "Bearer a.b.c", ""), server.Requests[0]);
        }

        /// <summary>
        /// Each row is status, body and expected code. Both 400 rows share a status, but the code
        /// comes from the body: Code 10 gives WrongUsernameorPassword, while a body that is not
        /// JSON falls to UnexpectedError. With empty bodies, 401 and 500 differ by status alone.
        /// </summary>
        [Theory]
        [InlineData(400, "{\"Code\":10}", ELDANORExceptionCode.WrongUsernameorPassword)]
        [InlineData(400, "not json", ELDANORExceptionCode.UnexpectedError)]
        [InlineData(401, "", ELDANORExceptionCode.Unauthorized)]
        [InlineData(500, "", ELDANORExceptionCode.ServerError)]
        public async Task A_failure_reply_becomes_the_code_the_app_catches(int status, string body, ELDANORExceptionCode expected)
        {
            using var server = new Listener().Reply(status, body);
            var api = new NewsApi(new Config { BaseUrl = server.Url }, null, new NoCache());

            var e = await Assert.ThrowsAsync<ELDANORException>(() => api.GetNewsFeed());

            Assert.Equal(expected, e.ExceptionCode);
        }

        [Fact]
        public async Task No_server_becomes_no_network()
        {
            // No listener is started for this address. ThrowsAsync requires exactly
            // ELDANORException, so the connection failure must arrive wrapped as
            // NoNetworkAvailable rather than as the HTTP layer's own exception.
            var api = new NewsApi(new Config { BaseUrl = "http://127.0.0.1:9/" }, null, new NoCache());

            var e = await Assert.ThrowsAsync<ELDANORException>(() => api.GetNewsFeed());

            Assert.Equal(ELDANORExceptionCode.NoNetworkAvailable, e.ExceptionCode);
        }
    }
}
