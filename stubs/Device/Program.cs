// Stand-in for an Android phone (no Android here): the console program that launches the app and
// takes a user's commands from standard input, so a run can be typed by hand or piped in.
using System;
using System.Linq;
using Android.Content;
using ELDANOR.Data.Api.API;

namespace ELDANOR.Device
{
    public static class Program
    {
        private const string Help = @"Commands:
  show                 show the screen again
  tap N                tap [N] (a button, row, tab, switch or dialog button)
  type N TEXT          type TEXT into the field [N]
  back                 the back button
  menu                 open or close the side menu
  scan TEXT            hold a code with TEXT in front of the camera
  photo PATH           take a photo: the camera the app opened gets the picture file PATH
  notify JSON          tap a push notification with this content
  wait [SECONDS]       let the app work, then show the screen
  quit";

        /// <summary>
        /// Options: --server URL (the school directory, default http://127.0.0.1:5080/api),
        /// --data DIR (the app's data folder), --link URI (open the app from an eldanor-app: link),
        /// --notification JSON (open the app from a push notification), --changelog URL (the
        /// changelog service, default the server's /log?categoryid=3), --language (the phone's
        /// language, default en-US), --client-id ID (the app's registration with the Microsoft
        /// identity platform, default the one in the server stand-in's data).
        /// </summary>
        public static int Main(string[] args)
        {
            string Option(string name) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault();

            AzureApi.BaseUrl = Option("--server") ?? Environment.GetEnvironmentVariable("ELDANOR_SERVER") ?? "http://127.0.0.1:5080/api";
            ELDANOR.App.Core.Services.AzureAuthService.ClientId = Option("--client-id") ?? "3c9a1f52-7e4b-4d1a-9f0e-5b2d8c6a41e7";
            ELDANOR.App.Core.ViewModels.Changelog.ChangelogViewModel.LogUrl = Option("--changelog") ?? AzureApi.BaseUrl + "/log?categoryid=3";
            Phone.Language = Option("--language") ?? Phone.Language;
            if (Option("--data") != null)
                Environment.SetEnvironmentVariable("ELDANOR_DATA", System.IO.Path.GetFullPath(Option("--data")));

            Intent intent = null;
            if (Option("--link") != null)
                intent = Phone.LinkIntent(Option("--link"));
            else if (Option("--notification") != null)
                intent = Phone.NotificationIntent(Option("--notification"));

            // The app's log (analytics events, caught errors) goes to standard error.
            System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.TextWriterTraceListener(Console.Error));
            System.Diagnostics.Trace.AutoFlush = true;
            var phone = Phone.Launch(intent);
            Console.WriteLine(phone.Screen());
            Console.WriteLine(Help);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 3);
                try
                {
                    switch (words[0])
                    {
                        case "":
                        case "show":
                            break;
                        case "tap":
                            phone.Tap(int.Parse(words[1]));
                            break;
                        case "type":
                            phone.Type(int.Parse(words[1]), words.Length > 2 ? words[2] : string.Empty);
                            break;
                        case "back":
                            phone.Back();
                            break;
                        case "menu":
                            phone.Menu();
                            break;
                        case "scan":
                            phone.Scan(line.Trim().Substring(5));
                            break;
                        case "photo":
                            if (!phone.Photo(System.IO.Path.GetFullPath(line.Trim().Substring(6))))
                                Console.WriteLine("No camera is open");
                            break;
                        case "notify":
                            phone.TapNotification(line.Trim().Substring(7));
                            break;
                        case "wait":
                            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(words.Length > 1 ? double.Parse(words[1]) : 2));
                            phone.Settle();
                            break;
                        case "quit":
                            phone.Stop();
                            return 0;
                        default:
                            Console.WriteLine(Help);
                            continue;
                    }
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
                {
                    Console.WriteLine(e.Message);
                }
                Console.WriteLine(phone.Screen());
            }
            return 0;
        }
    }
}
