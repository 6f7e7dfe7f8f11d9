using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELDANOR.Data.Api.API.Fakes;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models;
using ELDANOR.Device;
using Ninject;
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// The content jobs: news, grades, timetable, homework, links and lending.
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
            phone.Menu();
            Assert.True(phone.WaitFor("Log out"), phone.Screen());
            phone.Tap($"(row) {entry}");
            return phone;
        }

        private static string Menu(Phone phone)
        {
            phone.Menu();
            Assert.True(phone.WaitFor("Log out"), phone.Screen());
            return phone.Screen();
        }

        [Fact]
        public void News_lists_the_schools_feed_and_an_item_opens_with_its_text()
        {
            var phone = Answered(Phones.SignedIn());

            Assert.True(phone.WaitFor("Velkommen tilbage"), phone.Screen());
            phone.Tap("Studietur til Berlin");

            Assert.True(phone.WaitFor("Open link"), phone.Screen());
            Assert.Contains("2.g tager til Berlin i uge 40", phone.Screen());
            Assert.DoesNotContain("Velkommen tilbage", phone.Screen());
        }

        [Fact]
        public void Grades_in_the_demo_show_the_students_recent_grades_and_group_them_by_type()
        {
            var phone = Open(Answered(Phones.Demo()), "Grades");

            Assert.True(phone.WaitFor("Bachelorprojekt"), phone.Screen());
            Assert.Contains("IKKE BESTÅET", phone.Screen());
            phone.Tap("TYPE");

            Assert.True(phone.WaitFor("(tab, shown) TYPE"), phone.Screen());
            Assert.Contains("Ekstern Prøve", phone.Screen());
        }

        [Fact]
        public void The_timetable_lists_the_days_lessons_and_a_lesson_opens_with_its_details()
        {
            var phone = Open(Answered(Phones.SignedIn()), "Timetable");

            Assert.True(phone.WaitFor("10:00 - 11:30 | Matematik | Lokale 4"), phone.Screen());
            phone.Tap("Engelsk");

            Assert.True(phone.WaitFor("== Lesson"), phone.Screen());
            Assert.Contains("12:15 - 13:45", phone.Screen());
            Assert.Contains("Lars Mikkelsen, Lokale 7", phone.Screen());
        }

        [Fact]
        public void Homework_is_listed_for_an_employee_and_an_update_is_sent_only_with_the_homework_licence()
        {
            var server = Open(Answered(Phones.SignedIn("lars", "lars123")), "Homework");
            Assert.True(server.WaitFor("Skriv en analyse af novellen"), server.Screen());
            Assert.DoesNotContain("(toolbar) Add", server.Screen());

            var phone = Answered(Phones.Demo());
            var api = new RecordingHomeworkApi();
            phone.Run(() => phone.App.Resolve<IKernel>().Rebind<IHomeworkApi>().ToConstant(api));
            Open(phone, "Homework");
            Assert.True(phone.WaitFor("Læs kapitel 3"), phone.Screen());
            phone.Tap("(toolbar) Add");
            Assert.True(phone.WaitFor("Matematik"), phone.Screen());
            phone.Tap("Matematik");
            Assert.True(phone.WaitFor("== Edit homework"), phone.Screen());
            phone.Type("(field)", "Regn opgave 1-5\nSide 40");
            phone.Tap("(toolbar) Save");

            Assert.True(phone.WaitFor("== Homework"), phone.Screen());
            var sent = Assert.Single(api.Updated);
            Assert.Equal(("tt_2", "Regn opgave 1-5<br>Side 40"), (sent.TimetableId, sent.EldanorHomework));
        }

        [Fact]
        public void Links_are_hidden_without_their_licence_and_in_the_demo_a_link_opens_its_address()
        {
            Assert.DoesNotContain("Links", Menu(Answered(Phones.SignedIn())));

            var phone = Open(Answered(Phones.Demo()), "Links");
            Assert.True(phone.WaitFor("dalleFen.dk"), phone.Screen());
            phone.Tap("Download Office");

            Assert.Contains("http://www.office365.com/getoffice", Xamarin.Essentials.Launcher.Opened.Select(u => u.ToString()));
        }

        [Fact]
        public void Lending_is_hidden_without_its_licence_and_in_the_demo_shows_that_nothing_is_lent()
        {
            Assert.DoesNotContain("Lending", Menu(Answered(Phones.SignedIn("lars", "lars123"))));

            var phone = Open(Answered(Phones.Demo()), "Lending");

            Assert.True(phone.WaitFor("You have no lendings."), phone.Screen());
        }

        /// <summary>
        /// The demo's homework API, keeping what the app sends it.
        /// </summary>
        private class RecordingHomeworkApi : IHomeworkApi
        {
            private readonly FakeHomeworkApi fake = new FakeHomeworkApi();

            public List<TimetableItem> Updated { get; } = new List<TimetableItem>();

            public Task<TimetableItem[]> GetHomework(string language) => fake.GetHomework(language);

            public Task UpdateHomework(TimetableItem timetableItem)
            {
                Updated.Add(timetableItem);
                return fake.UpdateHomework(timetableItem);
            }
        }
    }
}
