using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ELDANOR.Device;
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// Parking, the cards, the user's own information, and the settings' about pages.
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
            var phone = Open(Phones.SignedIn(), "News");
            phone.Menu();

            var menu = phone.Screen();
            Assert.Contains("My information", menu);
            foreach (var refused in new[] { "Parking", "Student card", "School information", "Vouchers", "Change password" })
                Assert.DoesNotContain(refused, menu);
        }

        [Fact]
        public void In_the_demo_the_single_parking_place_opens_with_its_plate_and_a_plate_can_be_added_and_deleted()
        {
            var phone = Open(Phones.Demo(), "Parking");

            Assert.True(phone.WaitFor("== Apcoa Parking place"), phone.Screen());
            Assert.True(phone.WaitFor("AB 12 345"), phone.Screen());
            phone.Tap("(toolbar) Add");
            phone.Type("License plate", "cd 98 765");
            phone.Tap("(button) Add");
            Assert.True(phone.WaitFor("The license plate has been added."), phone.Screen());

            phone.Tap("AB 12 345");
            phone.Tap("(button) Delete");
            Assert.True(phone.WaitFor("Do you want to delete it?"), phone.Screen());
            phone.Tap("(button) Delete");
            Assert.True(phone.WaitFor("The license plate has been deleted."), phone.Screen());
        }

        [Fact]
        public void In_the_demo_the_student_card_shows_the_student_and_verifying_it_tells_that_it_has_expired()
        {
            var phone = Open(Phones.Demo(), "Student card");

            Assert.True(phone.WaitFor("Anna Holm"), phone.Screen());
            Assert.Contains("12/20/2020", phone.Screen());
            phone.Tap("Verify card");
            Assert.True(phone.WaitFor("The card has expired"), phone.Screen());
        }

        [Fact]
        public void In_the_demo_the_employee_card_shows_the_employee_and_the_birthday()
        {
            var phone = Open(Phones.Demo(), "Employee card");

            Assert.True(phone.WaitFor("Anna Holm"), phone.Screen());
            Assert.Contains("1 Jan 2001", phone.Screen());
        }

        [Fact]
        public void My_information_shows_the_users_details_and_courses_from_the_school()
        {
            var phone = Open(Phones.SignedIn(), "My information");

            Assert.True(phone.WaitFor("Skolevej 4, 8700 Horsens"), phone.Screen());
            var screen = phone.Screen();
            Assert.Contains("anna.holm@mail.example", screen);
            Assert.Contains("Matematik B", screen);
        }

        [Fact]
        public void An_edited_number_reaches_the_school_and_comes_back_and_in_the_demo_a_photo_waits_as_the_new_picture()
        {
            var phone = Open(Phones.SignedIn(), "My information");
            Assert.True(phone.WaitFor("(toolbar) Edit"), phone.Screen());
            phone.Tap("(toolbar) Edit");
            Assert.True(phone.WaitFor("Private mobile phone: 20112233"), phone.Screen());
            phone.Type("Private mobile phone", "20998877");
            phone.Tap("(toolbar) Save");
            Assert.True(phone.WaitFor("== My information"), phone.Screen());
            Assert.True(phone.WaitFor("20998877"), phone.Screen());

            // Without the UserInfo licence the school's server gives no camera; the demo has it.
            var photo = Path.Combine(Directory.CreateTempSubdirectory("photo").FullName, "photo.png");
            File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAACAAAAAgCAIAAAD8GO2jAAAASklEQVR42mM4JBFNU8QwasGoBTD04c4JTEQdC7AaTbw1DBSaTtCOAbWASNPx2zFqwagFtLVg6Gc0epRF9ChNR2u0UQtGLRi1IBoAPhrc63YnhL4AAAAASUVORK5CYII="));
            phone = Open(Phones.Demo(), "My information");
            Assert.True(phone.WaitFor("(toolbar) Edit"), phone.Screen());
            phone.Tap("(toolbar) Edit");
            phone.Tap("Change picture");
            Assert.True(phone.Photo(photo), phone.Screen());
            Assert.True(phone.WaitFor("Picture awaiting approval"), phone.Screen());
            Assert.Contains("Not saved", phone.Screen());
            phone.Tap("(toolbar) Save");
            Assert.True(phone.WaitFor("Your information has been saved."), phone.Screen());
        }

        [Fact]
        public void The_demo_menu_leaves_out_school_information_without_its_licence_and_vouchers_which_its_settings_turn_off()
        {
            var phone = Open(Phones.Demo(), "News");
            phone.Menu();

            var menu = phone.Screen();
            Assert.Contains("Parking", menu);
            Assert.DoesNotContain("School information", menu);
            Assert.DoesNotContain("Vouchers", menu);
        }

        [Fact]
        public void The_changelog_shows_the_notes_of_this_build_and_older_from_the_changelog_service()
        {
            var phone = Open(Phones.SignedIn(), "Settings");
            phone.Tap("Changelog");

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

            Assert.True(phone.WaitFor("(web) https://nordby.example/privatliv"), phone.Screen());
        }

        [Fact]
        public void In_the_demo_a_changed_password_is_confirmed_and_signs_the_user_out()
        {
            var phone = Open(Phones.Demo(), "Change password");

            Assert.True(phone.WaitFor("min. 6 tegn"), phone.Screen());
            // Old, new and repeated password: three fields with no placeholder.
            var fields = Regex.Matches(phone.Screen(), @"\[(\d+)\] \(field\)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
            phone.Type(fields[0], "42");
            phone.Type(fields[1], "hemmelig1");
            phone.Type(fields[2], "hemmelig1");
            phone.Tap("(button) Change password");
            Assert.True(phone.WaitFor("Your password has been changed."), phone.Screen());
            phone.Tap("OK");
            Assert.True(phone.WaitFor("== Choose school"), phone.Screen());
        }
    }
}
