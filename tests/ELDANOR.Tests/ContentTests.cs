/*
 * Drives the signed-in app through its news and timetable pages by tapping visible text and
 * waiting for the text that should follow. Each test dismisses the usage question with Answered.
 * The timetable test then reaches its page through Open, which waits for the side menu to be drawn
 * before tapping the row.
 */
using ELDANOR.Device;
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// The content jobs: news and the timetable (grades, links and lending: RecordsTests; homework:
    /// CardsTests).
    /// </summary>
    public class ContentTests
    {
        /// <summary>
        /// Answers the analytics question that comes up a few seconds after the first page.
        /// </summary>
        private static Phone Answered(Phone phone)
        {
            Assert.True(phone.WaitFor("Decline"), phone.Screen());
            phone.Tap("Decline");
            return phone;
        }

        private static Phone Open(Phone phone, string entry)
        {
            // Waiting for the log-out entry confirms the side menu is drawn before its row is
            // tapped.
            phone.Menu();
            Assert.True(phone.WaitFor("Log out"), phone.Screen());
            phone.Tap($"(row) {entry}");
            return phone;
        }

        [Fact]
        public void News_lists_the_schools_feed_and_an_item_opens_with_its_text()
        {
            var phone = Answered(Phones.SignedIn());

            Assert.True(phone.WaitFor("Velkommen tilbage"), phone.Screen());
            phone.Tap("Studietur til Berlin");

            // The item's page is recognised by its link button, and the feed's greeting must be
            // gone, so the text checked comes from the detail page and not from the list.
            Assert.True(phone.WaitFor("Open link"), phone.Screen());
            Assert.Contains("2.g tager til Berlin i uge 40", phone.Screen());
            Assert.DoesNotContain("Velkommen tilbage", phone.Screen());
        }

        [Fact]
        public void The_timetable_lists_the_days_lessons_and_a_lesson_opens_with_its_details()
        {
            var phone = Open(Answered(Phones.SignedIn()), "Timetable");

            // A lesson row reads start - end | subject | room. Tapping the subject opens a lesson
            // page showing the lesson's time, teacher and room.
            Assert.True(phone.WaitFor("10:00 - 11:30 | Matematik | Lokale 4"), phone.Screen());
            phone.Tap("Engelsk");

            Assert.True(phone.WaitFor("== Lesson"), phone.Screen());
            Assert.Contains("12:15 - 13:45", phone.Screen());
            Assert.Contains("Lars Mikkelsen, Lokale 7", phone.Screen());
        }
    }
}
