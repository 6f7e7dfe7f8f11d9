/*
 * Checks the app core's rules directly on its classes rather than through screens: stored
 * configuration, text lookup, message routing, check-in code parsing, grade terms, menu ordering,
 * frontend version comparison and the demo login. Some tests build a class alone, with small
 * in-memory doubles for its server interfaces. Others start the app and resolve the class from its
 * container, so it gets its usual dependencies. Demo signs in as the demo user for the menu and
 * login tests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.App.Core;
using ELDANOR.App.Core.Events;
using ELDANOR.App.Core.Events.Commands;
using ELDANOR.App.Core.Forms;
using ELDANOR.App.Core.Interfaces;
using ELDANOR.App.Core.Interfaces.Services;
using ELDANOR.App.Core.Models;
using ELDANOR.App.Core.Services;
using ELDANOR.App.Core.ViewModels.CheckInOut;
using ELDANOR.App.Core.ViewModels.Grades;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Api.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Data.Models.App;
using ELDANOR.Data.Models.Localization;
using ELDANOR.Device;
using Ninject;
using Ninject.Parameters;
using PCLStorage;
using Xunit;
using static ELDANOR.Common.App;

namespace ELDANOR.Tests
{
    /// <summary>
    /// The rules of the app's core (001) that the jobs rest on, through its real classes.
    /// </summary>
    public class CoreRuleTests
    {
        /// <summary>
        /// Signs in to the demo (81422 / 42) and answers the analytics question the first sign-in
        /// asks a few seconds later, so it does not come up over the next test's screens. The
        /// school list forgets the chosen school when it takes focus, half a second after it
        /// appears, so the school is tapped once the app has settled, as a user would.
        /// </summary>
        private static Phone Demo()
        {
            var phone = Phones.Start();
            phone.WaitFor("Nordby Gymnasium");
            phone.Settle(700);
            phone.Tap("Nordby Gymnasium");
            phone.WaitFor("Log in");
            phone.Type("Username", "81422");
            phone.Type("Password", "42");
            phone.Tap("Log in");
            // The analytics question follows sign-in after a pause, so its text is waited for
            // before Decline is tapped.
            Assert.True(phone.WaitFor("anonymous usage"), phone.Screen());
            phone.Tap("Decline");
            return phone;
        }

        public class Stored
        {
            [Fact]
            public async Task The_school_and_demo_mode_are_read_back_after_a_restart_and_log_out_forgets_them()
            {
                // A new temporary data folder means the first Initialize finds nothing stored, so
                // it falls back to the given address with demo mode off.
                Environment.SetEnvironmentVariable(FileSystem.DataFolderVariable, Directory.CreateTempSubdirectory("eldanor").FullName);
                var files = new FileManager(FileSystem.Current);
                await GlobalConfig.Initialize(files, "https://fallback.example/");
                Assert.False(GlobalConfig.Config.IsDemo());

                GlobalConfig.Config.Uri = new Uri("https://nordby.example/");
                GlobalConfig.Config.SetDemo();
                // Calling Initialize again stands in for a restart: the values set above are only
                // seen afterwards if they were written to storage.
                await GlobalConfig.Initialize(files, "https://fallback.example/");

                Assert.True(GlobalConfig.Config.IsDemo());
                Assert.Equal("https://nordby.example/", GlobalConfig.Config.Uri.ToString());
                // The configuration file on disk itself holds the school address.
                Assert.Contains("nordby", File.ReadAllText(Path.Combine(FileSystem.LocalStoragePath, FilePaths.Statics.GlobalConfig)));

                // After LogOut, a further Initialize must again find nothing stored and return to
                // the fallback address.
                await GlobalConfig.Config.LogOut();
                await GlobalConfig.Initialize(files, "https://fallback.example/");

                Assert.False(GlobalConfig.Config.IsDemo());
                Assert.Equal("https://fallback.example/", GlobalConfig.Config.Uri.ToString());
            }
        }

        public class Texts
        {
            [Theory]
            [InlineData("MenuNews", "Nyheder")]
            [InlineData("MenuSettings", "Settings")]
            [InlineData("OnlyTheSchoolsEnglish", "In English")]
            [InlineData("NoSuchKey", "NoSuchKey")]
            public void A_text_comes_from_the_current_language_else_the_default_language_else_the_key(string key, string expected)
            {
                // Worked cases: MenuNews is found in the Danish override, and
                // OnlyTheSchoolsEnglish only in the en-US one, reached as the default language.
                // MenuSettings is in neither override and yields the default language's built-in
                // text. An unknown key comes back unchanged.
                var translator = new Translator
                {
                    Language = new CultureInfo("da-DK"),
                    Overrides = new[]
                    {
                        new Translation { Culture = "da", Entries = new Dictionary<string, string> { { "MenuNews", "Nyheder" } } },
                        new Translation { Culture = "en-US", Entries = new Dictionary<string, string> { { "OnlyTheSchoolsEnglish", "In English" } } }
                    }
                };

                Assert.Equal(expected, translator.GetText(key));
            }
        }

        public class Events
        {
            /// <summary>
            /// Counts the messages of type T it was handed, so a test can see which listeners a
            /// send reached.
            /// </summary>
            private class Heard<T> : IListener<T>
            {
                public int Count { get; private set; }

                public void Handle(T message) => Count++;
            }

            [Fact]
            public void A_message_reaches_the_listeners_of_its_type_and_no_others()
            {
                var events = new EventAggregator();
                var login = new Heard<LoginCommand>();
                var logout = new Heard<LogoutCommand>();
                events.AddListener(login);
                events.AddListener(logout);

                // Only a LoginCommand is sent; the logout listener staying at zero shows that
                // delivery follows the message type.
                events.SendMessage(new LoginCommand());

                Assert.Equal((1, 0), (login.Count, logout.Count));
            }
        }

        public class CheckIn
        {
            [Theory]
            [InlineData("0f8fad5b-d9cb-469f-a165-70867728950e")]
            [InlineData("eldanor-app://checkin?code=0f8fad5b-d9cb-469f-a165-70867728950e&room=12")]
            public void A_scanned_text_yields_the_check_in_code_it_carries(string scanned)
            {
                var checkIn = Phones.Start().App.Resolve<CheckInOutViewModel>();

                // A bare code is returned as it is, and a link yields only the value of its code
                // parameter, ignoring the other parameters. A link without a code parameter throws
                // rather than returning an empty code.
                Assert.Equal("0f8fad5b-d9cb-469f-a165-70867728950e", checkIn.ExtractQrCode(scanned));
                Assert.Throws<InvalidOperationException>(() => checkIn.ExtractQrCode("https://nordby.example/room/12"));
            }
        }

        public class Grades
        {
            /// <summary>
            /// In-memory grades API that returns whatever settings and grades the test assigns,
            /// with no server involved.
            /// </summary>
            private class School : IGradesApi
            {
                public GradeSettings Settings { get; set; }

                public GradeItem[] Grades { get; set; }

                public Task<GradeSettings> GetGradesSettings() => Task.FromResult(Settings);

                public Task<GradeItem[]> GetGrades() => Task.FromResult(Grades);
            }

            [Fact]
            public async Task A_grade_lands_in_each_term_whose_first_and_last_day_include_it()
            {
                // Worked case: the first term runs January to June, the second March to December,
                // and the third a year earlier. The February grade fits only the first term, the
                // April and last-day grades fit both, and the grade in the following year fits
                // none.
                var spring = new GradeItem { CourseDescription = "Danish", DueDate = new DateTime(2024, 2, 10) };
                var april = new GradeItem { CourseDescription = "Maths", DueDate = new DateTime(2024, 4, 5) };
                // Due at 14:00 on the first term's last day, while that term's end is midnight, so
                // it lands there only because the end day counts whole.
                var lastDay = new GradeItem { CourseDescription = "History", DueDate = new DateTime(2024, 6, 30, 14, 0, 0) };
                var later = new GradeItem { CourseDescription = "Physics", DueDate = new DateTime(2025, 3, 1) };
                var school = new School
                {
                    Grades = new[] { spring, april, lastDay, later },
                    Settings = new GradeSettings
                    {
                        Terms = new List<GradeItemTerm>
                        {
                            new GradeItemTerm { TermStart = new DateTime(2024, 1, 1), TermEnd = new DateTime(2024, 6, 30) },
                            new GradeItemTerm { TermStart = new DateTime(2024, 3, 1), TermEnd = new DateTime(2024, 12, 31) },
                            new GradeItemTerm { TermStart = new DateTime(2023, 1, 1), TermEnd = new DateTime(2023, 6, 30) }
                        }
                    }
                };
                // Getting the view model from the kernel with a constructor argument named
                // gradesApi puts the in-memory school in place of the configured API. The name has
                // to match the constructor's parameter for that swap to happen.
                var grades = Phones.Start().App.Resolve<IKernel>().Get<GradesViewModel>(new ConstructorArgument("gradesApi", school));

                await grades.Initialize();

                // Expected order: the earlier-year term holds no grades and is left out, and the
                // remaining terms come latest start first. Within a term, grades come latest due
                // date first.
                Assert.Collection(grades.GradesTerms,
                    t => Assert.Equal(new[] { lastDay, april }, t.GradesForTerm.Select(g => g.Item)),
                    t => Assert.Equal(new[] { lastDay, april, spring }, t.GradesForTerm.Select(g => g.Item)));
            }
        }

        public class Menu
        {
            /// <summary>
            /// In the demo (student and employee) AbsenceRegistration is invalid: its user variable
            /// AbsenceRegisterGroup is off.
            /// </summary>
            private static EldanorApp DemoWithServerOrder(params MenuType[] serverOrder)
            {
                var app = Demo().App;
                // The menu service builds its list from this order on the signed-in user's
                // settings, so setting it here replaces what the server sent.
                app.GetAuthService().CurrentUser.AppSettings.AppMenuListOrder = serverOrder.ToList();
                return app;
            }

            [Fact]
            public async Task Without_a_local_order_the_menu_is_the_servers_order_without_invalid_entries_or_repeats()
            {
                // Worked case: AbsenceRegistration is dropped as invalid and the second News as a
                // repeat, which leaves Homework, News, Timetable in the server's order.
                var app = DemoWithServerOrder(MenuType.Homework, MenuType.News, MenuType.AbsenceRegistration, MenuType.News, MenuType.Timetable);

                Assert.Equal(new[] { MenuType.Homework, MenuType.News, MenuType.Timetable }, await app.Resolve<IMenuService>().LoadItems());
            }

            [Fact]
            public async Task A_local_order_is_kept_for_the_servers_entries_and_new_server_entries_follow_it()
            {
                var app = DemoWithServerOrder(MenuType.Homework, MenuType.News, MenuType.Timetable, MenuType.UserInformation);
                // The saved local order names an entry the server did not send (Grades), an
                // invalid one (AbsenceRegistration) and a repeat (Timetable).
                await app.Resolve<IFileManager>().SaveFile(
                    new[] { "Timetable", "AbsenceRegistration", "Grades", "News", "Timetable", "Homework" }, FilePaths.FileNameMenu);

                // The local order keeps Timetable, News, Homework and drops the rest it names.
                // UserInformation, sent by the server but absent locally, is appended after them.
                Assert.Equal(new[] { MenuType.Timetable, MenuType.News, MenuType.Homework, MenuType.UserInformation }, await app.Resolve<IMenuService>().LoadItems());
            }
        }

        public class Versions
        {
            /// <summary>
            /// The test fills only Info, whose public settings carry the frontend version; the
            /// other members do nothing.
            /// </summary>
            private class Customer : ICustomerService
            {
                public CustomerInfo Info { get; set; }

                public Task Initialize() => Task.CompletedTask;

                public Task<bool> UpdatePublicSettings(string lastversion = null) => Task.FromResult(false);

                public Task UpdateCustomer(string name, string url, int id) => Task.CompletedTask;

                public Task ClearCustomer() => Task.CompletedTask;
            }

            [Theory]
            [InlineData("2018.9.19.1", true)]
            [InlineData("2019.1.1.1", true)]
            [InlineData("2018.9.14.2", true)]
            [InlineData("2018.9.14.1", false)]
            [InlineData("2018.8.30.9", false)]
            [InlineData("2018.9.14", false)]
            [InlineData("2018.9.x.1", false)]
            [InlineData(null, false)]
            public void The_frontend_version_is_compared_by_date_then_build_and_a_missing_one_is_never_greater(string version, bool greater)
            {
                // Worked cases against the reference date and build 2: a later date gives true
                // whatever its build. The same date gives true with build 2 but not with build 1,
                // so an equal version counts. An earlier date, a three-part version, a non-numeric
                // part or no version give false.
                var web = new WebVersion(new Customer { Info = new CustomerInfo { PublicSettings = new PublicSettings { EldanorFrontendVersion = version } } });

                Assert.Equal(greater, web.GreaterEldanorFrontendVersion(new DateTime(2018, 9, 14), 2));
            }
        }

        public class Login
        {
            [Fact]
            public void The_demo_login_takes_its_name_and_both_user_types_from_the_demo_token()
            {
                var auth = Demo().App.GetAuthService();

                // The typed number is not the user name: the demo token supplies the name and
                // marks the user as both employee and student.
                Assert.Equal(("demo", true, true), (auth.Username, auth.IsEmployee, auth.IsStudent));
            }
        }
    }
}
