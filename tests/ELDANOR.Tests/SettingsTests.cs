/*
 * Drives the settings page of a signed-in phone and checks that each choice shows up elsewhere in
 * the app. Settings signs in, answers the usage data question and opens the page. The tests then
 * read results from the text that Screen returns, where tags such as "(switch off)" or "(toolbar)"
 * mark the kind of control. Open and Menu reach other pages through the side menu, and View reads
 * the timetable's mode from the page's view model rather than from the screen text.
 */
using System.Linq;
using ELDANOR.Device;
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// The settings page: the menu order, the timetable's default view, push notifications and
    /// the usage data choice.
    /// </summary>
    public class SettingsTests
    {
        /// <summary>
        /// Signs in to the server stand-in, answers the usage data question that follows and opens
        /// the settings.
        /// </summary>
        private static Phone Settings(string answer = "Decline")
        {
            var phone = Phones.SignedIn();
            Assert.True(phone.WaitFor(answer), phone.Screen());
            phone.Tap(answer);
            phone.Menu();
            phone.Tap("Settings");
            // Waiting for "Menu order" confirms the settings page has loaded before a caller taps
            // on it.
            Assert.True(phone.WaitFor("Menu order"), phone.Screen());
            return phone;
        }

        private static string Open(Phone phone, string entry)
        {
            phone.Menu();
            phone.Tap(entry);
            phone.Settle();
            return phone.Screen();
        }

        private static string Menu(Phone phone)
        {
            phone.Menu();
            // Waiting for "Log out" makes sure the returned text holds the opened menu, whose
            // entry order the callers compare by IndexOf.
            Assert.True(phone.WaitFor("Log out"), phone.Screen());
            return phone.Screen();
        }

        [Fact]
        public void An_entry_moved_up_in_the_menu_order_moves_up_in_the_menu_and_stays_there_after_a_restart()
        {
            var phone = Settings();
            phone.Tap("Menu order");
            // The "row tap" tag moves Homework one step up, so it ends up before Timetable and
            // still after News.
            Assert.True(phone.WaitFor("(row tap 1) Homework"), phone.Screen());
            phone.Tap("(row tap 1) Homework");

            var menu = Menu(phone);
            Assert.True(menu.IndexOf("Homework") < menu.IndexOf("Timetable"), menu);
            // Phone.Launch starts a new phone, so the order found there must have been stored and
            // not just kept on the page.
            menu = Menu(Phone.Launch());
            Assert.True(menu.IndexOf("News") < menu.IndexOf("Homework") && menu.IndexOf("Homework") < menu.IndexOf("Timetable"), menu);
        }

        [Fact]
        public void Each_default_view_the_settings_offer_opens_the_timetable_in_that_view_with_the_lessons_and_change_view_goes_on_from_there()
        {
            var phone = Settings();
            // Each tuple holds the chosen setting, the view the timetable opens in and the view
            // after one Change view tap; for example "Not chosen" opens in Month, and Month then
            // goes on to Week.
            foreach (var (choice, view, next) in new[] { ("Month", "Month", "Week"), ("Week", "Week", "Month"), ("Day", "Day", "Week"), ("Not chosen", "Month", "Week") })
            {
                phone.Type("Choose view mode", choice);
                Open(phone, "Timetable");
                Assert.True(phone.WaitFor("Matematik"), choice + ": " + phone.Screen());
                Assert.Equal(view, View(phone));
                phone.Tap("(toolbar) Change view");
                Assert.Equal(next, View(phone));
                // Going back to Settings lets the next round type into "Choose view mode" again.
                Open(phone, "Settings");
            }
        }

        /// <summary>
        /// The cast throws if the last visible page is not the timetable, so the test fails instead
        /// of reading some other page.
        /// </summary>
        private static string View(Phone phone) => phone.Run(() =>
            ((ELDANOR.App.Core.Forms.Pages.TimeTable.TimeTablePage)phone.Activity.VisiblePages().Last()).ViewModel.CalendarViewMode.ToString());

        [Fact]
        public void Push_turned_on_registers_the_phone_the_chosen_types_are_kept_by_the_server_and_push_turns_off_again()
        {
            var phone = Settings();
            phone.Tap("(switch off) Receive notifications");
            // The success toast shows that turning push on registered the phone.
            Assert.True(phone.WaitFor("(toast) Success"), phone.Screen());
            phone.Tap("Notification types");
            Assert.True(phone.WaitFor("(check on) News"), phone.Screen());
            phone.Tap("(check on) News");
            phone.Type("(field)", "3");
            // The bare toolbar tap stores the choices, and reopening the page below shows what was
            // kept.
            phone.Tap("(toolbar)");

            phone.Tap("Notification types");
            Assert.True(phone.WaitFor("(check off) News"), phone.Screen());
            Assert.Contains("(check on) Timetable changes", phone.Screen());
            Assert.Contains("(field) : 3", phone.Screen());
            phone.Back();
            phone.Tap("(switch on) Receive notifications");
            Assert.True(phone.WaitFor("(switch off) Receive notifications"), phone.Screen());
            // Once push is off, the Notification types entry is gone from the page.
            Assert.DoesNotContain("Notification types", phone.Screen());
        }

        [Fact]
        public void The_usage_data_switch_asks_again_and_follows_the_answer()
        {
            var phone = Settings("Accept");
            Assert.Contains("(switch on) Collect usage data", phone.Screen());
            phone.Tap("(switch on) Collect usage data");
            // Switching off does not act at once: the usage data question comes back, and its
            // answer decides the switch.
            Assert.True(phone.WaitFor("Help improve the app"), phone.Screen());
            phone.Tap("Decline");

            Assert.True(phone.WaitFor("(switch off) Collect usage data"), phone.Screen());
        }
    }
}
