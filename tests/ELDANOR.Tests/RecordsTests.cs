/*
 * Checks the record pages reached through the menu, each fed by the school's server. Open signs in
 * a named user whose password is the name followed by 123, dismisses the usage question, grants
 * the listed licences inside the app and opens the entry. Calling Open again, as the lending test
 * does, starts the app anew on a new data folder.
 */
using System.Linq;
using ELDANOR.App.Core.Resources;
using ELDANOR.Device;
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// The jobs that show the user's records from the school's server: grades, parking, links and
    /// lending.
    /// </summary>
    public class RecordsTests
    {
        /// <summary>
        /// Signs in, answers the usage data question, adds the licences inside the app and opens
        /// the menu entry.
        /// </summary>
        private static Phone Open(string username, string entry, params License[] licenses) =>
            Phones.Opened(Phones.SignedIn(username, username + "123"), entry, licenses);

        [Fact]
        public void Grades_show_the_students_grades_from_the_school_by_day_course_term_and_type()
        {
            var phone = Open("anna", "Grades");

            Assert.True(phone.WaitFor("Matematik B"), phone.Screen());
            Assert.Contains("Standpunktskarakter", phone.Screen());
            // Under the four tabs each tab starts with its first group: the first course, the
            // newer of the two terms (both hold grades), the first type.
            foreach (var (tab, header, terms) in new[] { ("COURSE", "Dansk A", 0), ("TERM", " - ", 2), ("TYPE", "Intern prøve", 0) })
            {
                phone.Tap(tab);
                Assert.True(phone.WaitFor($"(tab, shown) {tab}"), phone.Screen());
                // The sixth screen line is taken as the first group header under the tab bar.
                // Lines containing " - " count term headers, which appear only on the term tab.
                var lines = phone.Screen().Split('\n');
                Assert.Contains(header, lines[5]);
                Assert.Equal(terms, lines.Count(l => l.Contains(" - ")));
            }
        }

        [Fact]
        public void Parking_lists_the_users_places_and_a_plate_added_or_deleted_there_is_kept_by_the_school_and_a_too_short_one_is_refused()
        {
            var phone = Open("anna", "Parking", License.Apcoa);
            Assert.True(phone.WaitFor("P-hus Bakkegade"), phone.Screen());
            phone.Tap("Elevparkering Nord");
            Assert.True(phone.WaitFor("AB12345"), phone.Screen());

            phone.Tap("(toolbar) Add");
            // The plate is typed in lower case with spaces; it comes back later as CD98765, in
            // upper case without spaces.
            phone.Type("License plate", "cd 98 765");
            phone.Tap("(button) Add");
            Assert.True(phone.WaitFor("The license plate has been added."), phone.Screen());
            phone.Tap("AB12345");
            // The first Delete opens the confirmation, and the second, on the dialog, confirms it.
            phone.Tap("(button) Delete");
            Assert.True(phone.WaitFor("Do you want to delete it?"), phone.Screen());
            phone.Tap("(button) Delete");
            Assert.True(phone.WaitFor("The license plate has been deleted."), phone.Screen());
            phone.Tap("(toolbar) Add");
            phone.Type("License plate", "ab");
            phone.Tap("(button) Add");
            Assert.True(phone.WaitFor("The license plate is too short."), phone.Screen());

            // Going back and reopening the area reloads its plates from the school, so what shows
            // is what the server kept.
            phone.Back();
            phone.Tap("Elevparkering Nord");
            Assert.True(phone.WaitFor("CD98765"), phone.Screen());
            Assert.DoesNotContain("AB12345", phone.Screen());
        }

        [Fact]
        public void Links_list_the_schools_links_and_a_tap_opens_its_address()
        {
            var phone = Open("anna", "Links", License.Links);

            Assert.True(phone.WaitFor("Lectio"), phone.Screen());
            phone.Tap("Lectio");

            // Launcher.Opened collects the addresses the app handed to the launcher, so the tap is
            // checked without leaving the app.
            Assert.Contains("https://www.lectio.dk/lectio/174", Xamarin.Essentials.Launcher.Opened.Select(u => u.ToString()));
        }

        [Fact]
        public void Lending_lists_the_users_lent_items_and_tells_a_user_with_none_that_nothing_is_lent()
        {
            var phone = Open("anna", "Lending", License.Boss);
            Assert.True(phone.WaitFor("Kortprosa i Danmark"), phone.Screen());

            // The second user has nothing lent, so the page must show its empty-list text.
            phone = Open("lars", "Lending", License.Boss);
            Assert.True(phone.WaitFor("You have no lendings."), phone.Screen());
        }
    }
}
