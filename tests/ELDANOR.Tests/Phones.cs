using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Android.Content;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Events.Commands;
using ELDANOR.App.Core.Resources;
using ELDANOR.Data.Api.API;
using ELDANOR.Device;
using Rg.Plugins.Popup.Services;
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// Starts the app as the device does, on a fresh data folder, against the server stand-in
    /// running on a free loopback port.
    /// </summary>
    public static class Phones
    {
        private static string server;

        public static string Server
        {
            get
            {
                if (server == null)
                {
                    var dll = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "Server", "bin", "Debug", "net10.0", "Server.dll");
                    var own = Environment.GetEnvironmentVariable("ELDANOR_OUT");
                    if (own != null)
                        dll = Path.Combine(own, "Server", "bin", "Debug", "net10.0", "Server.dll");
                    var process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --port 0") { RedirectStandardOutput = true, RedirectStandardError = true });
                    AppDomain.CurrentDomain.ProcessExit += (s, e) => process.Kill();
                    server = process.StandardOutput.ReadLine().Replace("listening on ", string.Empty);
                }
                return server;
            }
        }

        public static Phone Start(Intent intent = null)
        {
            AzureApi.BaseUrl = Server + "/api";
            ELDANOR.App.Core.Services.AzureAuthService.ClientId = "3c9a1f52-7e4b-4d1a-9f0e-5b2d8c6a41e7";
            ELDANOR.App.Core.ViewModels.Changelog.ChangelogViewModel.LogUrl = Server + "/api/log?categoryid=3";
            Environment.SetEnvironmentVariable("ELDANOR_DATA", Directory.CreateTempSubdirectory("eldanor").FullName);
            Xamarin.Forms.Platform.Android.Forms.Dialogs.Clear();
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAllAsync().Wait();
            return Phone.Launch(intent);
        }

        /// <summary>
        /// Chooses the school, signs in (on the server stand-in, or with the demo's 81422 / 42)
        /// and waits for the first page of the menu.
        /// </summary>
        public static Phone SignedIn(string username = "anna", string password = "anna123", string school = "Nordby Gymnasium")
        {
            var phone = AtLogin(school);
            phone.Type("Username", username);
            phone.Type("Password", password);
            phone.Tap("Log in");
            phone.WaitFor("== News");
            return phone;
        }

        /// <summary>
        /// The test's own step behind the licence check, after sign-in: adds the licences to the
        /// signed-in user's settings inside the app and has the menu built again, as a saved menu
        /// order does. The server grants none.
        /// </summary>
        public static Phone Licensed(Phone phone, params License[] licenses)
        {
            phone.Run(() =>
            {
                phone.App.GetAuthService().CurrentUser.AppSettings.Licenses.AddRange(licenses.Select(l => (int)l));
                phone.App.Resolve<IEventAggregator>().SendMessage(new MainMenuItemsChanged(null));
            });
            phone.Settle();
            return phone;
        }

        /// <summary>
        /// After sign-in: answers the usage data question, adds the licences (Licensed) and opens
        /// the menu entry.
        /// </summary>
        public static Phone Opened(Phone phone, string entry, params License[] licenses)
        {
            Assert.True(phone.WaitFor("Decline"), phone.Screen());
            phone.Tap("Decline");
            Licensed(phone, licenses);
            phone.Menu();
            Assert.True(phone.WaitFor($"(row) {entry}"), phone.Screen());
            phone.Tap($"(row) {entry}");
            return phone;
        }

        public static Phone Demo() => SignedIn("81422", "42");

        /// <summary>
        /// Chooses the school on the first screen and waits for the login page.
        /// </summary>
        public static Phone AtLogin(string school = "Nordby Gymnasium")
        {
            var phone = Start();
            phone.WaitFor(school);
            // Half a second after it appears the school list forgets the school chosen before;
            // a user taps later than that.
            System.Threading.Thread.Sleep(700);
            phone.Tap(school);
            phone.WaitFor("Log in");
            return phone;
        }
    }
}
