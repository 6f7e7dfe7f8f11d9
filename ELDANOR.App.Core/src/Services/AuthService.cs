/*
 * Keeps the signed-in user's login, their name and their employee or student flags, and raises
 * AuthChanged whenever that state is set or cleared. Initialize restores a saved login from file,
 * while Authenticate and AuthenticateToken get a fresh login through the login API. ParseLogin
 * reads the flags and name out of the token's payload, and SaveLogin writes CurrentUser back to
 * the login file. Logout deregisters push and deletes the server token unless fast-tracked, then
 * deletes the stored files and caches before clearing the state. The login API can be replaced at
 * runtime, so later calls use whichever instance was set last.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Helpers;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models;
using ELDANOR.App.Core.Resources;
using ELDANOR.App.Core.Resources.JsonParse;
using ELDANOR.Common;
using ELDANOR.Data.Api;
using ELDANOR.Data.Api.API;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models.App;
using ELDANOR.Data.Models.App.Authenticate;
using ELDANOR.Data.Models.Settings;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ELDANOR.App.Core.Services
{
    public class AuthService : IAuthService
    {
        #region IAuthService

        public bool IsEmployee { get; private set; }

        public bool IsStudent { get; private set; }

        public string Username { get; private set; }

        public Login CurrentUser { get; private set; }

        /// <summary>
        /// Null whenever no user is loaded, and Logout uses this to decide whether any state needs
        /// clearing.
        /// </summary>
        public string Token => CurrentUser?.Token;

        public event EventHandler AuthChanged;

        #region Fields
        private readonly IDeviceInfoService deviceInfo;
        private readonly IFileManager fileManager;
        private readonly IWebVersion webVersion;
        /// <summary>
        /// Not readonly because Authenticate and TriggerDemo can swap in another implementation,
        /// which every later call then uses.
        /// </summary>
        private ILoginApi loginApi;
        private readonly IDataCache cache;
        private readonly IAzureAuthService azureAuthService;
        private EldanorApp eldanorApp;
        /// <summary>
        /// Resolved from the app the first time Logout needs it, then kept for reuse.
        /// </summary>
        private PushNotificationApi pushNotificationApi;
        #endregion

        /// <summary>
        /// Application.Current must be a EldanorApp; otherwise eldanorApp is null and the Resolve
        /// call throws.
        /// </summary>
        public AuthService(IDeviceInfoService deviceInfo, IFileManager fileManager, ILoginApi loginApi, IDataCache cache, IAzureAuthService azureAuthService)
        {
            this.deviceInfo = deviceInfo;
            this.fileManager = fileManager;
            this.loginApi = loginApi;
            this.cache = cache;
            this.azureAuthService = azureAuthService;

            eldanorApp = Xamarin.Forms.Application.Current as EldanorApp;
            webVersion = eldanorApp.Resolve<IWebVersion>();
        }

        public async Task Initialize()
        {
            // A user already held in memory wins over the file, so repeated calls do not reload it
            // or raise AuthChanged again.
            if (CurrentUser != null)
                return;

            var jsonLogin = "";
            try
            {
                jsonLogin = await fileManager.ReadFromFile(FilePaths.FileNameLogin);
            }
            catch (NullReferenceException)
            {
                return;
            }

            try
            {
                if (!string.IsNullOrEmpty(jsonLogin))
                {
                    var user = JsonHandler.DeserializeObject<Login>(jsonLogin);
                    CurrentUser = user;
                    // Only called for its side effects on Username, IsEmployee and IsStudent; the
                    // Login it returns is discarded.
                    ParseLogin(user.Token);
                    if (IsEmployee)
                    {
                        // Employees whose saved settings have no user variables get a default set
                        // with the absence register group switched on.
                        if (user.AppSettings.UserVariables == null)
                        {
                            user.AppSettings.UserVariables = new UserVariablesApp() { AbsenceRegisterGroup = true };
                        }
                    }

                    // If any step above throws, the catch below swallows it. CurrentUser may then
                    // already be set, but no AuthChanged is raised.
                    AuthChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a Login from a JWT-style token and sets the name and role flags as a side effect.
        /// An empty token returns a blank Login and leaves the flags untouched.
        /// </summary>
        private Login ParseLogin(string token)
        {
            if (string.IsNullOrEmpty(token))
                return new Login();

            // The payload is the second dot-separated segment, so a non-empty token with no '.'
            // throws here, before any try.
            var tokenParts = token.Split(new[] { '.' });
            var tokenString = (ELDANOR.Data.Api.Resources.Base64UrlEncoder.Decode(tokenParts[1]));

            // Licenses are taken from the previous user before it is replaced, so a re-parse keeps
            // a non-empty license list.
            var licenses = CurrentUser?.AppSettings?.Licenses;

            try
            {
                var eldanorToken = JsonHandler.DeserializeObject<JwtSecurityToken>(tokenString);

                Username = eldanorToken.name;
                // In this payload shape the audience holds the user-type numbers as strings, so
                // the enum is cast to int and formatted before comparing.
                IsEmployee = eldanorToken.aud.Contains(((int)UserTypes.Employee).ToString());
                IsStudent = eldanorToken.aud.Contains(((int)UserTypes.Student).ToString());

                Login user = new Login
                {
                    Token = token,
                    LastUpdated = Time.Now.AddDays(-1),
                    AppSettings = new AppSettings
                    {
                        Licenses = new System.Collections.Generic.List<int>()
                    }
                };
                if (licenses != null && licenses.Count > 0)
                {
                    user.AppSettings.Licenses = licenses;
                }

                return user;
            }
            catch
            {
                try
                {
                    // Fallback when the first payload shape fails to deserialize, where the
                    // audience is compared with UserTypes values directly. If this also fails, the
                    // exception goes to the caller.
                    var eldanorToken = JsonHandler.DeserializeObject<Token>(tokenString);

                    Username = eldanorToken.name;
                    IsEmployee = eldanorToken.aud.Contains(UserTypes.Employee);
                    IsStudent = eldanorToken.aud.Contains(UserTypes.Student);

                    Login user = new Login
                    {
                        Token = token,
                        LastUpdated = Time.Now.AddDays(-1),
                        AppSettings = new AppSettings
                        {
                            Licenses = new System.Collections.Generic.List<int>()
                        }
                    };
                    if (licenses != null && licenses.Count > 0)
                    {
                        user.AppSettings.Licenses = licenses;
                    }

                    return user;
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        public async Task<ELDANORExceptionCode> Authenticate(string username, string password)
        {
            // Null and empty inputs both give NoInput, because a null Length makes the comparison
            // false.
            if (!(username?.Length > 0))
                return ELDANORExceptionCode.NoInput;
            if (!(password?.Length > 0))
                return ELDANORExceptionCode.NoInput;
            if ((username.Equals("81422") && password.Equals("42")) || (username.ToLower().Equals("user81422") && password.Equals("DEMO_PASSWORD")))
                loginApi = ((EldanorApp)Xamarin.Forms.Application.Current).TriggerDemoData();
            // Set before the call, so the typed name remains even when authentication fails.
            Username = username;
            try
            {
                var user = await loginApi.Authenticate(new BasicAuthenticateCommand()
                {
                    Username = username,
                    Password = password,
                    PhoneType = deviceInfo.DevicePlatform,
                    DeviceId = deviceInfo.DeviceId,
                    DeviceName = deviceInfo.DeviceName,
                }, deviceInfo.AppVersion);
                // Stored once the call returns, including when it returns null.
                Preferences.Set("Version", deviceInfo.AppVersion);
                if (user == null)
                    return ELDANORExceptionCode.NoNetworkAvailable;
                // The parsed login gets the server's AppSettings, which replaces any licenses that
                // ParseLogin carried over.
                CurrentUser = ParseLogin(user.Token);
                CurrentUser.AppSettings = user.AppSettings;
                CurrentUser.LastUpdated = Time.Now;
                SaveLogin();
                AuthChanged?.Invoke(this, EventArgs.Empty);
                return ELDANORExceptionCode.Success;
            }
            catch (ELDANORException e)
            {
                // Only ELDANORException is turned into a code; any other exception reaches the
                // caller.
                return e.ExceptionCode;
            }
        }

        public async Task<ELDANORExceptionCode> AuthenticateToken(string token)
        {
            try
            {
                var newUser = await loginApi.Authenticate(new TokenAuthenticateCommand()
                {
                    AuthToken = token,
                    PhoneType = deviceInfo.DevicePlatform,
                    DeviceId = deviceInfo.DeviceId,
                    DeviceName = deviceInfo.DeviceName,
                }, deviceInfo.AppVersion);

                if (newUser == null)
                    return ELDANORExceptionCode.NoNetworkAvailable;
                CurrentUser = ParseLogin(newUser.Token);
                CurrentUser.AppSettings = newUser.AppSettings;
                CurrentUser.LastUpdated = Time.Now;
                // Here the name comes from the server's user variables, overwriting the token name
                // that ParseLogin set. It becomes null if those variables are missing.
                Username = CurrentUser.AppSettings?.UserVariables?.Username;
                SaveLogin();
                AuthChanged?.Invoke(this, EventArgs.Empty);
                return ELDANORExceptionCode.Success;
            }
            catch (ELDANORException e)
            {
                return e.ExceptionCode;
            }
        }

        public bool HasLicense(License license)
        {
            // Comparing with true turns a missing user, settings or license list into false.
            return CurrentUser?.AppSettings?.Licenses?.Contains((int)license) == true;
        }

        /// <summary>
        /// With fasttrack set, only local cleanup runs; the server-side push deregistration and
        /// token deletion are skipped.
        /// </summary>
        public async Task Logout(bool fasttrack = false)
        {
            if (!fasttrack)
            {
                try
                {
                    var pushSettings = CurrentUser?.AppSettings?.PushSettings;

                    // Push is left alone when the settings are missing, empty, or contain an entry
                    // with neither a hub name nor a listen endpoint.
                    if (pushSettings == null 
                        || pushSettings.ConnectionSettings == null 
                        || pushSettings.ConnectionSettings.Length == 0 
                        || (pushSettings != null && pushSettings.ConnectionSettings.Any(c => string.IsNullOrWhiteSpace(c.HubName) && string.IsNullOrWhiteSpace(c.ListenEndpoint))))
                    {
                    }
                    else if (webVersion.GreaterEldanorFrontendVersion(new DateTime(2022, 6, 20), 1))
                    {
                        if (pushNotificationApi == null)
                        {
                            pushNotificationApi = eldanorApp.Resolve<PushNotificationApi>();
                        }
                        string deviceToken = await deviceInfo.GetDeviceToken();
                        var pushInfo = new DevicePushInfoCommand()
                        {
                            DeviceID = deviceInfo.DeviceId,
                            DeviceToken = deviceToken,
                            DeviceOS = deviceInfo.DevicePlatform
                        };
                        await pushNotificationApi.DeRegisterPush(pushInfo);
                    }
                    else
                    {
                        await deviceInfo.UnregisterPushToken(pushSettings);
                    }
                }
                catch (Exception e)
                {
                    // Push failures are swallowed so that token deletion and local cleanup still
                    // run.
                    e.ToString();
                }

                try
                {
                    await (loginApi?.DeleteToken());
                }
                catch (Exception e)
                {
                    e.ToString();
                }
            }
            // Local cleanup runs in sequence and always happens, whether or not the server calls
            // above succeeded.
            await azureAuthService.SignOutAsync();
            await EmptyFolder(typeof(FilePaths));
            await EmptyFolder(typeof(FilePaths.Settings));
            await EmptyFolder(typeof(Data.Api.FilePaths));
            await EmptyFolder(typeof(Data.Api.FilePaths.Settings));
            await GlobalConfig.Config.LogOut();
            await cache.ClearCache();
            // State is reset and AuthChanged raised only if a user was signed in. SaveLogin then
            // writes the now-null CurrentUser to the login file.
            if (!string.IsNullOrEmpty(Token))
            {
                Username = "";
                IsEmployee = false;
                IsStudent = false;
                CurrentUser = null;
                SaveLogin();
                AuthChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Because this is async void, callers cannot await the write; it continues after they
        /// return, and its exceptions cannot be caught by them.
        /// </summary>
        public async void SaveLogin() => await fileManager.SaveFile(CurrentUser, FilePaths.FileNameLogin);

        #endregion

        public void TriggerDemo(ILoginApi newLoginApi) => loginApi = newLoginApi;

        /// <summary>
        /// Deletes every file named by a public string constant of the given type. IsLiteral
        /// together with !IsInitOnly selects const fields and skips static readonly ones. GetFields
        /// does not include nested types, so each nested class needs its own call. A non-string
        /// constant would make Cast&lt;string&gt; throw. All deletions run concurrently and finish
        /// together.
        /// </summary>
        private async Task EmptyFolder(Type type)
        {
            await Task.WhenAll(type.GetFields().Where(x => x.IsPublic && x.IsStatic && x.IsLiteral && !x.IsInitOnly).Select(x => x.GetValue(null)).Cast<string>().Select(p => fileManager.DeleteFile(p)));
        }
    }
}
