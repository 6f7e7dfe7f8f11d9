// Stand-in for the school directory, the school's server, the changelog service and the Microsoft
// identity platform (none can be had here): serves, on 127.0.0.1, the directory at /api/..., the
// changelog at /api/log, each school at /school/{customerId}/api/... and the identity platform at
// /{tenant}/... (Identity.cs), in the form the app's API classes and MSAL send and read.
// Start: dotnet run --project stubs/Server -- --port 5080 (port 0 picks a free port; the first
// line printed is "listening on http://127.0.0.1:<port>").
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ELDANOR;
using ELDANOR.Data.Api.Resources;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.App;
using ELDANOR.Data.Models.App.Authenticate;
using ELDANOR.Data.Models.Settings;
using ELDANOR.Data.Models.Userinfo;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Server;
using static Server.Http;

var builder = WebApplication.CreateBuilder(args);
// The port comes from --port N, else ELDANOR_SERVER_PORT, else 5080.
var port = int.Parse(builder.Configuration["port"] ?? Environment.GetEnvironmentVariable("ELDANOR_SERVER_PORT") ?? "5080");
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port));
// Stdout carries only the address line; the framework's messages go to stderr.
builder.Logging.ClearProviders();
builder.Logging.AddConsole(o => o.LogToStandardErrorThreshold = LogLevel.Trace);
builder.Logging.SetMinimumLevel(LogLevel.Warning);

var app = builder.Build();
var store = new Store(Path.Combine(AppContext.BaseDirectory, "data.json"));

// The directory.
app.MapGet("/api/GetCustomers", (HttpContext http) => Json(store.Customers(ServerUrl(http))));
app.MapGet("/api/GetCustomerUrl/{id:int}", (int id, HttpContext http) =>
{
    var school = store.School(id);
    return school == null ? Results.NotFound() : Json(store.Customer(school, ServerUrl(http)));
});

// The changelog service: the release notes of one product.
app.MapGet("/api/log", (int categoryid) => Json(store.Changelog(categoryid)));

// A school's routes open to everyone: sign-in, public settings, branding and pictures.
app.MapPost("/school/{cid:int}/api/Login/Authenticate", async (int cid, HttpRequest request) =>
{
    var school = store.School(cid);
    if (school == null)
        return Results.NotFound();
    // A password, or a Microsoft access token that the identity platform's stand-in issued.
    var command = await ReadEncoded<SignInCommand>(request);
    var token = command?.AuthToken != null ? store.Login(school, store.MicrosoftUser(school, command.AuthToken)) : store.Login(school, command?.Username, command?.Password);
    if (token == null)
        return Error(command?.AuthToken != null ? ELDANORExceptionCode.Unauthorized : ELDANORExceptionCode.WrongUsernameorPassword);
    return Json(new AppLoginItem { Token = token, AppSettings = store.AppSettingsFor(school, store.UserFor(school, token)) });
});
app.MapGet("/school/{cid:int}/api/Login/GetPublicSettings", (int cid) =>
{
    var school = store.School(cid);
    return school == null ? Results.NotFound() : Json(school.PublicSettings);
});
foreach (var image in new[] { "Logo", "LoginBackground", "MenuBackground" })
    app.MapGet("/school/{cid:int}/api/Login/GetApp" + image, (int cid, HttpRequest request) =>
    {
        var school = store.School(cid);
        if (school == null || !school.Images.TryGetValue(image, out var base64))
            return Results.NotFound();
        return Image(request, Convert.FromBase64String(base64));
    });
app.MapGet("/school/{cid:int}/pictures/{kind}/{username}", (int cid, string kind, string username, HttpRequest request) =>
{
    var school = store.School(cid);
    var user = school == null ? null : store.FindUser(school, username);
    var picture = user == null ? null : store.Picture(user, kind == "pending");
    return picture == null ? Results.NotFound() : Image(request, picture);
});

// The Microsoft identity platform, where MSAL signs in; not a school's route.
app.MapIdentity(store);

// A school's routes for a signed-in user: the filter checks the Bearer token and keeps its user.
var secured = app.MapGroup("/school/{cid:int}/api").AddEndpointFilter(async (context, next) =>
{
    var http = context.HttpContext;
    var found = store.School(int.Parse((string)http.Request.RouteValues["cid"]));
    if (found == null)
        return Results.NotFound();
    var header = (string)http.Request.Headers.Authorization;
    var token = header != null && header.StartsWith("Bearer ") ? header.Substring(7).Trim() : null;
    var user = store.UserFor(found, token);
    if (user == null)
        return Results.Unauthorized();
    http.Items["school"] = found;
    http.Items["user"] = user;
    http.Items["token"] = token;
    return await next(context);
});

secured.MapGet("/Login/GetSettings", (HttpContext http) => Json(store.AppSettingsFor(SchoolOf(http), UserOf(http))));
secured.MapPost("/Login/DeleteToken", (HttpContext http) =>
{
    store.Revoke((string)http.Items["token"]);
    return Results.Ok();
});

secured.MapGet("/News/GetNewsFeed", (HttpContext http) => Json(store.NewsFeed(SchoolOf(http))));
secured.MapGet("/News/GetNewsEntity", (int newsId, HttpContext http) =>
{
    var news = store.NewsEntity(SchoolOf(http), newsId);
    return news == null ? Results.NotFound() : Json(news);
});
secured.MapGet("/News/GetNewsSettings", (HttpContext http) => Json(SchoolOf(http).NewsSettings));

secured.MapGet("/Timetable/GetTimetable", (HttpContext http) => Json(store.Timetable(SchoolOf(http), UserOf(http))));
secured.MapPost("/Timetable/UpdateComment", async (HttpContext http) =>
{
    var item = await ReadEncoded<TimetableItem>(http.Request);
    return store.SetComment(SchoolOf(http), UserOf(http), item) ? Results.Ok() : Results.NotFound();
});

secured.MapGet("/Homework/GetHomework", (HttpContext http) => Json(store.Homework(SchoolOf(http), UserOf(http))));
secured.MapPost("/Homework/UpdateHomework", async (HttpContext http) =>
{
    var item = await ReadEncoded<TimetableItem>(http.Request);
    return store.SetHomework(SchoolOf(http), UserOf(http), item) ? Results.Ok() : Results.NotFound();
});

// The username segment is base64url; only the signed-in user's own info is given.
secured.MapGet("/UserInfo/GetUserInfo/{username}", (string username, HttpContext http) =>
{
    var user = UserOf(http);
    string name;
    try
    {
        name = Base64UrlEncoder.Decode(Uri.UnescapeDataString(username));
    }
    catch (FormatException)
    {
        return Results.NotFound();
    }
    if (!string.Equals(name, user.Username, StringComparison.OrdinalIgnoreCase))
        return Results.NotFound();
    return Json(store.UserInfo(user, PictureUrl(http)));
});
secured.MapGet("/UserInfo/GetUserCourses", (HttpContext http) => Json(store.Courses(UserOf(http))));
secured.MapGet("/UserInfo/GetUserInfoSettings", (HttpContext http) => Json(SchoolOf(http).UserInfoSettings));
secured.MapPost("/UserInfo/UpdateUserInfo", async (HttpContext http) =>
{
    var command = JsonConvert.DeserializeObject<UpdateUserInfoCommand>(await new StreamReader(http.Request.Body).ReadToEndAsync());
    store.UpdateUserInfo(UserOf(http), command);
    return Results.Ok();
});
secured.MapPost("/UserInfo/UpdateUserImage", async (HttpContext http) =>
{
    var file = http.Request.HasFormContentType ? (await http.Request.ReadFormAsync()).Files["profilepicture"] : null;
    if (file == null || file.Length == 0)
        return Error(ELDANORExceptionCode.BadRequest);
    using var bytes = new MemoryStream();
    await file.CopyToAsync(bytes);
    store.SetPendingPicture(UserOf(http), bytes.ToArray());
    return Results.Ok();
});
secured.MapPost("/UserInfo/DeletePendingImage", (HttpContext http) =>
{
    store.SetPendingPicture(UserOf(http), null);
    return Results.Ok();
});

secured.MapPost("/PushNotification/UpdatePushToken", async (HttpContext http) =>
{
    store.SetPushToken(UserOf(http), Base64UrlEncoder.Decode((await new StreamReader(http.Request.Body).ReadToEndAsync()).Trim()));
    return Results.Ok();
});
secured.MapPost("/Settings/UpdateSubscriptions", async (HttpContext http) =>
{
    store.SetSubscriptions(UserOf(http), await ReadEncoded<UpdateSubscriptionCommand>(http.Request));
    return Results.Ok();
});
// No subscriptions yet gives an empty reply, which the app reads as null.
secured.MapGet("/Settings/GetSubscriptions", (HttpContext http) =>
{
    var subscriptions = store.Subscriptions(UserOf(http));
    return subscriptions == null ? Results.Ok() : Json(subscriptions);
});
secured.MapPost("/Push/RegisterPush", async (HttpContext http) =>
{
    store.RegisterDevice(UserOf(http), await ReadEncoded<DevicePushInfoCommand>(http.Request), true);
    return Results.Ok();
});
secured.MapPost("/Push/DeRegisterPush", async (HttpContext http) =>
{
    store.RegisterDevice(UserOf(http), await ReadEncoded<DevicePushInfoCommand>(http.Request), false);
    return Results.Ok();
});

// The jobs behind licences (the app checks them; the server holds no licence rule of its own).
secured.MapAbsence(store);
secured.MapSms(store);
secured.MapContent(store);
secured.MapProfile(store);

await app.StartAsync();
Console.WriteLine("listening on " + app.Urls.First());
await app.WaitForShutdownAsync();
