/*
 * Checks the user's own information page and the settings pages against the school's server after
 * a normal sign-in. Open dismisses the usage data question and taps the entry straight from the
 * menu, so each test starts on the chosen page and drives it by visible text.
 */
using ELDANOR.Device;
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// The user's own information, and the settings' about pages.
    /// </summary>
    public class ProfileTests
    {
        /// <summary>
        /// Answers the usage data question that comes up after sign-in and opens a menu entry.
        /// </summary>
        private static Phone Open(Phone phone, string entry)
        {
            Assert.True(phone.WaitFor("Decline"), phone.Screen());
            phone.Tap("Decline");
            phone.Menu();
            phone.Tap(entry);
            return phone;
        }

        [Fact]
        public void On_the_schools_server_the_menu_leaves_out_the_entries_whose_licences_it_does_not_grant()
        {
            // The default account's server grants no licences, so the licensed entries must be
            // missing while the unlicensed information entry stays.
            var phone = Open(Phones.SignedIn(), "News");
            phone.Menu();

            var menu = phone.Screen();
            Assert.Contains("My information", menu);
            foreach (var refused in new[] { "Parking", "Student card", "School information", "Vouchers", "Change password" })
                Assert.DoesNotContain(refused, menu);
        }

        [Fact]
        public void My_information_shows_the_users_details_and_courses_from_the_school()
        {
            var phone = Open(Phones.SignedIn(), "My information");

            // Waiting for the address shows the details have loaded from the school; the rest is
            // then read from the same screen.
            Assert.True(phone.WaitFor("Skolevej 4, 8700 Horsens"), phone.Screen());
            var screen = phone.Screen();
            Assert.Contains("anna.holm@mail.example", screen);
            Assert.Contains("Matematik B", screen);
        }

        [Fact]
        public void An_edited_number_reaches_the_school_and_comes_back_and_without_the_licence_the_picture_cannot_be_changed()
        {
            var phone = Open(Phones.SignedIn(), "My information");
            Assert.True(phone.WaitFor("(toolbar) Edit"), phone.Screen());
            phone.Tap("(toolbar) Edit");
            Assert.True(phone.WaitFor("Private mobile phone: 20112233"), phone.Screen());
            // The school allows pictures, but without the UserInfo licence the app does not.
            Assert.Contains("(button, disabled) Change picture", phone.Screen());
            // The new number is saved, and after the app returns to the read-only page the number
            // must show again, having gone to the school and back.
            phone.Type("Private mobile phone", "20998877");
            phone.Tap("(toolbar) Save");
            Assert.True(phone.WaitFor("== My information"), phone.Screen());
            Assert.True(phone.WaitFor("20998877"), phone.Screen());
        }

        [Fact]
        public void The_changelog_shows_the_notes_of_this_build_and_older_from_the_changelog_service()
        {
            var phone = Open(Phones.SignedIn(), "Settings");
            phone.Tap("Changelog");

            // Waiting for one note means the changelog has loaded. This build's version and an
            // older note must appear, while a newer version and the other entry checked must not.
            Assert.True(phone.WaitFor("Rettet fejl ved skift af profilbillede."), phone.Screen());
            var screen = phone.Screen();
            Assert.Contains("Version 2.0.938", screen);
            Assert.Contains("Skemaet viser nu lektiernes links.", screen);
            Assert.DoesNotContain("2.1.0", screen);
            Assert.DoesNotContain("Webportalen", screen);
        }

        [Fact]
        public void The_privacy_policy_opens_the_address_the_school_sends()
        {
            var phone = Open(Phones.SignedIn(), "Settings");
            phone.Tap("Privacy policy");

            // The (web) line shows the page opened inside the app, at the address from the
            // school's settings.
            Assert.True(phone.WaitFor("(web) https://nordby.example/privatliv"), phone.Screen());
        }
    }
}
