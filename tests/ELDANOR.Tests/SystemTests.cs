/*
 * Starts the app in its different ways and checks where each one lands: after sign-in, from a
 * tapped notification, from an eldanor-app link, on a relaunch and after logging out. Answered
 * taps the usage data answer that follows sign-in. TurnPushOn switches notifications on from
 * Settings and expects push to be off when it starts. The Events listener collects Trace output so
 * the first test can see which usage events were handed on before and after the answer.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ELDANOR.Device;
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// What the phone starts: the usage data question, a tapped push notification, an
    /// eldanor-app: link, a restart, and logging out.
    /// </summary>
    public class SystemTests
    {
        /// <summary>
        /// The usage events the app hands to App Center, whose stand-in writes them to the trace.
        /// </summary>
        private sealed class Events : TraceListener
        {
            public List<string> Lines { get; } = new List<string>();

            /// <summary>
            /// Write goes through WriteLine, so each piece of text becomes its own line.
            /// </summary>
            public override void Write(string message) => WriteLine(message);

            public override void WriteLine(string message)
            {
                // The lock guards the list, since Has can read it while the app writes to the
                // trace from another thread.
                lock (Lines)
                    Lines.Add(message);
            }

            public bool Has(string text)
            {
                lock (Lines)
                    return Lines.Exists(l => l.Contains(text));
            }
        }

        private static void TurnPushOn(Phone phone)
        {
            phone.Menu();
            phone.Tap("Settings");
            Assert.True(phone.WaitFor("(switch off) Receive notifications"), phone.Screen());
            phone.Tap("(switch off) Receive notifications");
            // Notification types only shows once push is on, so waiting for it confirms the
            // switch.
            Assert.True(phone.WaitFor("Notification types"), phone.Screen());
        }

        private static Phone Answered(Phone phone, string answer = "Decline")
        {
            Assert.True(phone.WaitFor(answer), phone.Screen());
            phone.Tap(answer);
            return phone;
        }

        [Fact]
        public void After_sign_in_the_app_asks_for_usage_data_and_sends_it_once_accepted()
        {
            var events = new Events();
            // Trace.Listeners is shared across the process, so the listener is removed in finally
            // even when an assertion fails, which keeps it from collecting other tests' output.
            Trace.Listeners.Add(events);
            try
            {
                var phone = Phones.SignedIn();
                Assert.True(phone.WaitFor("Help improve the app by sending anonymous usage data."), phone.Screen());
                // Before Accept no App_Start event has been handed on; after it, opening Settings
                // yields a Settings viewed event.
                Assert.False(events.Has("App_Start"));
                phone.Tap("Accept");
                phone.Menu();
                phone.Tap("Settings");

                Assert.True(phone.WaitFor("(switch on) Collect usage data"), phone.Screen());
                Assert.True(events.Has("Settings viewed"));
            }
            finally
            {
                Trace.Listeners.Remove(events);
            }
        }

        [Fact]
        public void With_push_turned_on_a_tapped_news_notification_opens_that_news()
        {
            var phone = Answered(Phones.SignedIn());
            TurnPushOn(phone);

            // The payload names NewsId 4, and the app opens that news, whose body and link button
            // are checked.
            phone.TapNotification("{\"type\":1,\"Title\":\"Nyhed\",\"Message\":\"Ny nyhed på skolen\",\"NewsId\":4}");

            Assert.True(phone.WaitFor("Årets gallafest holdes i næste måned."), phone.Screen());
            Assert.Contains("Open link", phone.Screen());
        }

        [Fact]
        public void An_eldanor_app_link_checks_in_with_the_code_it_carries_when_the_school_knows_the_code()
        {
            var phone = Phones.Licensed(Answered(Phones.SignedIn()), ELDANOR.App.Core.Resources.License.QrAttendance);
            TurnPushOn(phone);
            // The app keeps the user's settings, licence included, for the day, as sign-in saves
            // them.
            phone.Run(() => phone.App.GetAuthService().SaveLogin());
            phone.Settle();

            // Launching with a link intent starts a new phone on that link; the school does not
            // know this first code, so the check-in fails.
            phone = Phone.Launch(Phone.LinkIntent("eldanor-app://checkin/00000000-0000-0000-0000-000000000000"));
            Assert.True(phone.WaitFor("Check-in failed"), phone.Screen());
            phone.Tap("Back");

            // The school knows the second code, so this check-in succeeds.
            phone = Phone.Launch(Phone.LinkIntent("eldanor-app://checkin/3f2504e0-4f89-11d3-9a0c-0305e82c3301"));
            Assert.True(phone.WaitFor("You are checked in"), phone.Screen());
        }

        [Fact]
        public void A_restarted_app_opens_on_the_signed_in_users_menu_with_what_the_schools_version_allows()
        {
            Answered(Phones.Demo());

            // The new phone skips sign-in and opens on News for the demo user who signed in
            // before.
            var phone = Phone.Launch();
            Assert.True(phone.WaitFor("== News"), phone.Screen());
            phone.Menu();

            Assert.True(phone.WaitFor("Jane Doe"), phone.Screen());
            Assert.True(phone.WaitFor("Check in"), phone.Screen());
        }

        [Fact]
        public void Logging_out_of_the_demo_leads_back_to_the_school_list_and_out_of_demo_mode()
        {
            var phone = Answered(Phones.Demo());
            phone.Menu();
            phone.Tap("Log out");
            Assert.True(phone.WaitFor("== Choose school"), phone.Screen());

            System.Threading.Thread.Sleep(700);
            phone.Tap("Nordby Gymnasium");
            Assert.True(phone.WaitFor("Log in"), phone.Screen());
            phone.Type("Username", "anna");
            phone.Type("Password", "anna123");
            phone.Tap("Log in");
            Assert.True(phone.WaitFor("== News"), phone.Screen());
            phone.Menu();

            // Anna Holm in the menu, instead of Jane Doe, shows that demo mode has ended.
            Assert.True(phone.WaitFor("Anna Holm"), phone.Screen());
        }
    }
}
