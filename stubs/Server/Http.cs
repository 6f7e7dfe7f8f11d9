// Stand-in for the school's server: the reply helpers that the route files share.
using System;
using System.IO;
using System.Threading.Tasks;
using ELDANOR;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Models;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace Server
{
    public static class Http
    {
        // The address the request came to, so the data holds no port.
        public static string ServerUrl(HttpContext http) => http.Request.Scheme + "://" + http.Request.Host;

        // Where the school's pictures are, {school}/pictures/.
        public static string PictureUrl(HttpContext http) => ServerUrl(http) + "/school/" + SchoolOf(http).CustomerId + "/pictures/";

        public static SchoolData SchoolOf(HttpContext http) => (SchoolData)http.Items["school"];

        public static UserData UserOf(HttpContext http) => (UserData)http.Items["user"];

        // Replies are written with Newtonsoft.Json, as the app reads them, in the models' own names.
        public static IResult Json(object value) => Results.Content(JsonConvert.SerializeObject(value), "application/json");

        // A 400 whose body carries the code, as WebService.WebserviceResult reads it.
        public static IResult Error(ELDANORExceptionCode code) => Results.Content(JsonConvert.SerializeObject(new ErrorCode { Code = (int)code, Message = code.ToString() }), "application/json", statusCode: 400);

        // A store's answer: 200 when it took the request, else the code.
        public static IResult Reply(ELDANORExceptionCode code) => code == ELDANORExceptionCode.Success ? Results.Ok() : Error(code);

        // Most bodies are the base64url text of the JSON.
        public static async Task<T> ReadEncoded<T>(HttpRequest request)
        {
            var text = (await new StreamReader(request.Body).ReadToEndAsync()).Trim();
            return text.Length == 0 ? default : JsonConvert.DeserializeObject<T>(Base64UrlEncoder.Decode(text));
        }

        // An image with its version as the ETag (a positive number from its bytes); a request whose
        // If-None-Match holds that version gets 304 and no bytes.
        public static IResult Image(HttpRequest request, byte[] bytes)
        {
            var version = (BitConverter.ToInt32(System.Security.Cryptography.SHA256.HashData(bytes), 0) & int.MaxValue).ToString();
            request.HttpContext.Response.Headers.ETag = "\"" + version + "\"";
            if (request.Headers.IfNoneMatch.ToString().Trim('"') == version)
                return Results.StatusCode(304);
            var png = bytes.Length > 3 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
            return Results.File(bytes, png ? "image/png" : "image/jpeg");
        }
    }
}
