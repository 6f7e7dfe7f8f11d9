// Stand-in for the Microsoft identity platform (Azure AD), which cannot be reached here: the
// instance discovery, authorize and token endpoints MSAL uses for an interactive sign-in with PKCE,
// for the accounts of the schools whose data has an AzureAD tenant (user@domain, the password from
// data.json), and the check of the access tokens it issued when one is handed to the school's
// Login/Authenticate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Models.App.Authenticate;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    /// <summary>
    /// A school's tenant: its id, the domain of its accounts and the app's registration in it.
    /// </summary>
    public class TenantData
    {
        public string TenantId { get; set; }
        public string Domain { get; set; }
        public string ClientId { get; set; }
        public string RedirectUri { get; set; }
    }

    public partial class SchoolData
    {
        public TenantData AzureAD { get; set; }
    }

    /// <summary>
    /// What the app posts to Login/Authenticate: a BasicAuthenticateCommand, or a
    /// TokenAuthenticateCommand, whose AuthToken is a Microsoft access token.
    /// </summary>
    public class SignInCommand : BasicAuthenticateCommand
    {
        public string AuthToken { get; set; }
    }

    public partial class Store
    {
        private static readonly TimeSpan AccessTokenLifetime = TimeSpan.FromHours(1);

        private readonly byte[] identityKey = RandomNumberGenerator.GetBytes(32);
        private readonly Dictionary<string, (SchoolData School, UserData User, string ClientId, string RedirectUri, string Challenge, string Scope, DateTimeOffset Expires)> codes = new();

        /// <summary>
        /// Whether a tenant has the app registered with this client id and redirect URI.
        /// </summary>
        public bool Registered(string clientId, string redirectUri) =>
            schools.Any(s => s.AzureAD?.ClientId == clientId && s.AzureAD.RedirectUri == redirectUri);

        /// <summary>
        /// The school and user of an account (user@domain) whose password is right, else nulls.
        /// </summary>
        public (SchoolData, UserData) MicrosoftAccount(string account, string password)
        {
            var at = account?.LastIndexOf('@') ?? -1;
            var school = at < 0 ? null : schools.FirstOrDefault(s => string.Equals(s.AzureAD?.Domain, account.Substring(at + 1), StringComparison.OrdinalIgnoreCase));
            var user = school == null ? null : FindUser(school, account.Substring(0, at));
            return user != null && user.Password == password ? (school, user) : (null, null);
        }

        /// <summary>
        /// A single-use code for ten minutes, bound to the registration and the PKCE challenge.
        /// </summary>
        public string IssueCode(SchoolData school, UserData user, string clientId, string redirectUri, string challenge, string scope)
        {
            var code = Base64UrlEncoder.Encode(RandomNumberGenerator.GetBytes(32));
            lock (gate)
            {
                codes[code] = (school, user, clientId, redirectUri, challenge, scope, DateTimeOffset.UtcNow.AddMinutes(10));
            }
            return code;
        }

        /// <summary>
        /// The token reply for a code redeemed by the client it was issued to with the verifier of its
        /// challenge, else null.
        /// </summary>
        public object RedeemCode(string code, string clientId, string redirectUri, string verifier)
        {
            lock (gate)
            {
                if (code == null || !codes.Remove(code, out var issued))
                    return null;
                var challenge = Base64UrlEncoder.Encode(SHA256.HashData(Encoding.ASCII.GetBytes(verifier ?? "")));
                if (issued.Expires < DateTimeOffset.UtcNow || issued.ClientId != clientId || issued.RedirectUri != redirectUri || issued.Challenge != challenge)
                    return null;

                var (school, user) = (issued.School, issued.User);
                var tenant = school.AzureAD.TenantId;
                var oid = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(tenant + "/" + user.Username))).ToString();
                var upn = user.Username + "@" + school.AzureAD.Domain;
                var name = $"{user.Info.FirstName} {user.Info.LastName}".Trim();
                var now = DateTimeOffset.UtcNow;
                return new
                {
                    token_type = "Bearer",
                    scope = issued.Scope,
                    expires_in = (int)AccessTokenLifetime.TotalSeconds,
                    ext_expires_in = (int)AccessTokenLifetime.TotalSeconds,
                    access_token = Token(identityKey, new { aud = "00000003-0000-0000-c000-000000000000", iss = $"https://sts.windows.net/{tenant}/", tid = tenant, oid, upn, name, scp = "User.Read", appid = clientId, iat = now.ToUnixTimeSeconds(), exp = now.Add(AccessTokenLifetime).ToUnixTimeSeconds() }),
                    id_token = Token(identityKey, new { ver = "2.0", aud = clientId, iss = $"https://login.microsoftonline.com/{tenant}/v2.0", tid = tenant, oid, sub = oid, preferred_username = upn, name, iat = now.ToUnixTimeSeconds(), exp = now.Add(AccessTokenLifetime).ToUnixTimeSeconds() }),
                    client_info = Base64UrlEncoder.Encode(JsonConvert.SerializeObject(new { uid = oid, utid = tenant }))
                };
            }
        }

        /// <summary>
        /// The user of this school that an access token issued here names, while it is valid.
        /// </summary>
        public UserData MicrosoftUser(SchoolData school, string accessToken)
        {
            var payload = Payload(identityKey, accessToken);
            if (school.AzureAD == null || payload == null || (string)payload["tid"] != school.AzureAD.TenantId || (long)payload["exp"] < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                return null;
            return FindUser(school, ((string)payload["upn"]).Split('@')[0]);
        }

        /// <summary>
        /// The school's own token for a user, as a password login gives it.
        /// </summary>
        public string Login(SchoolData school, UserData user) => user == null ? null : Login(school, user.Username, user.Password);
    }

    public static class Identity
    {
        /// <summary>
        /// The endpoints at login.microsoftonline.com/{tenant}/ that MSAL calls, reached through the
        /// device's HTTP client factory, which sends MSAL's requests here.
        /// </summary>
        public static void MapIdentity(this IEndpointRouteBuilder app, Store store)
        {
            // Instance discovery: the host MSAL asks about is the one cloud here, with no aliases.
            app.MapGet("/{tenant}/discovery/instance", (string tenant, string authorization_endpoint) =>
            {
                var host = new Uri(authorization_endpoint).Host;
                return Http.Json(new Dictionary<string, object>
                {
                    ["tenant_discovery_endpoint"] = $"https://{host}/{tenant}/v2.0/.well-known/openid-configuration",
                    ["api-version"] = "1.1",
                    ["metadata"] = new[] { new { preferred_network = host, preferred_cache = host, aliases = new[] { host } } }
                });
            });

            // The sign-in page's form: the account and password are posted to the authorize address
            // MSAL made; a right one is sent back to the app's redirect URI with a code, a wrong one
            // gets the page's message.
            app.MapPost("/{tenant}/oauth2/v2.0/authorize", async (HttpRequest request) =>
            {
                var query = request.Query;
                var form = await request.ReadFormAsync();
                var clientId = (string)query["client_id"];
                var redirectUri = (string)query["redirect_uri"];
                if (!store.Registered(clientId, redirectUri))
                    return Results.Text($"AADSTS700016: Application with identifier '{clientId}' and redirect URI '{redirectUri}' was not found.", statusCode: 400);
                if (query["response_type"] != "code" || query["code_challenge_method"] != "S256" || string.IsNullOrEmpty(query["code_challenge"]))
                    return Results.Text("AADSTS900144: The request must ask for a code with a PKCE challenge (S256).", statusCode: 400);
                var (school, user) = store.MicrosoftAccount(form["login"], form["passwd"]);
                if (user == null || school.AzureAD.ClientId != clientId)
                    return Results.Text("Your account or password is incorrect.");
                var code = store.IssueCode(school, user, clientId, redirectUri, query["code_challenge"], query["scope"]);
                return Results.Redirect($"{redirectUri}?code={Uri.EscapeDataString(code)}&state={Uri.EscapeDataString(query["state"].ToString())}");
            });

            app.MapPost("/{tenant}/oauth2/v2.0/token", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                if (form["grant_type"] != "authorization_code")
                    return OAuthError("unsupported_grant_type", "Only the authorization code is redeemed here.");
                var reply = store.RedeemCode(form["code"], form["client_id"], form["redirect_uri"], form["code_verifier"]);
                return reply == null
                    ? OAuthError("invalid_grant", "The code is unknown, used, expired or not for this client and verifier.")
                    : Http.Json(reply);
            });
        }

        private static IResult OAuthError(string error, string description) =>
            Results.Content(JsonConvert.SerializeObject(new { error, error_description = description }), "application/json", statusCode: 400);
    }
}
