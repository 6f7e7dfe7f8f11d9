/*
 * Checks what the API clients send over HTTP. Each server test starts a Listener with canned
 * replies, points a stub IApiConfig at its Url, calls a client and then inspects the recorded
 * requests by index. Request bodies are base64url JSON, so they are decoded with Base64UrlEncoder
 * before their fields are read. The last test needs no server: it takes apart the token that the
 * fake login returns.
 */
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.Common;
using ELDANOR.Data.Api.API;
using ELDANOR.Data.Api.API.Fakes;
using ELDANOR.Data.Api.Config;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Models.App.Authenticate;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ELDANOR.Tests
{
    public class ApiRequestTests
    {
        /// <summary>
        /// Fixed credentials. Base64Username is given separately from Username, so the expected
        /// paths show that the clients put Base64Username, not Username, into the address.
        /// </summary>
        private class Config : IApiConfig
        {
            public string Username => "anna";
            public string Base64Username => "YW5uYQ";
            public string Token => "a.b.c";
            public string BaseUrl { get; set; }
        }

        [Fact]
        public async Task A_username_segment_and_query_values_reach_the_server_encoded()
        {
            // Two replies for the two calls below; Requests[0] and Requests[1] are asserted in
            // call order.
            using var server = new Listener().Reply(200, "{}").Reply(200, "[]");
            var config = new Config { BaseUrl = server.Url };

            // The constructor's other arguments are null, and these calls still complete.
            await new UserInfoApi(config, null, null).GetUserInfo();
            await new AbsenceApi(config, null, null).GetAbsenceUsersForTimetableId("T-17", "3");

            Assert.Equal("/api/UserInfo/GetUserInfo/YW5uYQ", server.Requests[0].PathAndQuery);
            Assert.Equal("/api/Absence/GetAbsenceUsersForTimetableId?timetableid=VC0xNw&timeTableAdminServerId=Mw", server.Requests[1].PathAndQuery);
        }

        [Fact]
        public async Task A_login_posts_the_whole_command_as_base64url_json()
        {
            using var server = new Listener().Reply(200, "{\"Token\":\"x.y.z\"}");
            var api = new LoginApi(new Config { BaseUrl = server.Url }, null);

            var login = await api.Authenticate(new BasicAuthenticateCommand { Username = "anna", Password = "pw", DeviceId = "d1" }, "1.2");

            var request = server.Requests[0];
            var body = JObject.Parse(Base64UrlEncoder.Decode(request.Body));
            // The app version travels in the query, encoded like the other query values, while the
            // credentials travel only in the body.
            Assert.Equal(("POST", "/api/Login/Authenticate?appversion=MS4y"), (request.Method, request.PathAndQuery));
            Assert.Equal(("anna", "pw", "d1"), ((string)body["Username"], (string)body["Password"], (string)body["DeviceId"]));
            Assert.Equal("x.y.z", login.Token);
        }

        [Fact]
        public async Task A_password_change_posts_the_passwords_in_the_body_and_not_in_the_address()
        {
            // The reply body is empty; the call is awaited only so that the request it sends can
            // be inspected.
            using var server = new Listener().Reply(200, "");

            await new PasswordApi(new Config { BaseUrl = server.Url }, null, null).PasswordReset("da", "gammel1", "ny2", "ny2");

            var request = server.Requests[0];
            var body = JObject.Parse(Base64UrlEncoder.Decode(request.Body));
            Assert.Equal("/api/Password/ChangePassword?username=YW5uYQ&language=ZGE", request.PathAndQuery);
            Assert.Equal(("gammel1", "ny2", "ny2"), ((string)body["oldPassword"], (string)body["newPassword"], (string)body["repeatNewPassword"]));
        }

        [Fact]
        public async Task The_demo_token_names_the_user_as_employee_and_student()
        {
            var login = await new FakeLoginApi().Authenticate(null);

            // A JWT has three dot-separated parts: header, payload and signature. The header and
            // payload are base64url JSON.
            var parts = login.Token.Split('.');
            var payload = JObject.Parse(Base64UrlEncoder.Decode(parts[1]));

            Assert.Equal(3, parts.Length);
            Assert.Equal("HS256", (string)JObject.Parse(Base64UrlEncoder.Decode(parts[0]))["alg"]);
            Assert.Equal("demo", (string)payload["name"]);
            // The audience claim lists the user types as their numeric values written as strings,
            // with employee first.
            Assert.Equal(new[] { ((int)UserTypes.Employee).ToString(), ((int)UserTypes.Student).ToString() }, payload["aud"].Values<string>().ToArray());
        }
    }
}
