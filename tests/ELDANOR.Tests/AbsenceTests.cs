using System;
using Time = ELDANOR.App.Core.Helpers.Time;
using ELDANOR.Device;
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// Absence and attendance: absence registration, my absence, call in sick, check in and out.
    /// The server stand-in grants no licence, so there these jobs are refused; the demo's licences
    /// let them through.
    /// </summary>
    public class AbsenceTests
    {
        /// <summary>
        /// Signed in, with the analytics question answered, and the menu item opened.
        /// </summary>
        private static Phone Open(Phone phone, string entry = null)
        {
            Assert.True(phone.WaitFor("Decline"), phone.Screen());
            phone.Tap("Decline");
            phone.Menu();
            Assert.True(phone.WaitFor(entry ?? "Log out"), phone.Screen());
            if (entry != null)
                phone.Tap(entry);
            return phone;
        }

        [Fact]
        public void The_server_refuses_every_absence_and_check_in_entry_and_the_demo_hides_absence_registration()
        {
            var student = Open(Phones.SignedIn()).Screen();
            Assert.DoesNotContain("My absence", student);
            Assert.DoesNotContain("Call in sick", student);
            Assert.DoesNotContain("Check in", student);

            var employee = Open(Phones.SignedIn("lars", "lars123")).Screen();
            Assert.DoesNotContain("Absence registration", employee);

            var demo = Open(Phones.Demo()).Screen();
            Assert.Contains("My absence", demo);
            Assert.DoesNotContain("Absence registration", demo);
        }

        [Fact]
        public void A_student_in_the_demo_sees_their_absence_and_gives_a_reason_for_a_missed_lesson()
        {
            var phone = Open(Phones.Demo(), "My absence");
            Assert.True(phone.WaitFor("14.89%"), phone.Screen());
            phone.Tap("Registrations");

            // The demo's absences are from September 2018, and a reason may be given 7 days back.
            Time.NowGetter = () => new DateTime(2018, 9, 20, 12, 0, 0);
            try
            {
                phone.Tap("September 19, 2018");
            }
            finally
            {
                Time.NowGetter = () => DateTime.Now;
            }

            Assert.True(phone.WaitFor("(toolbar) Save"), phone.Screen());
            phone.Type("(field)", "Sick with flu");
            phone.Tap("Save");

            Assert.True(phone.WaitFor("(tab, shown) Registrations"), phone.Screen());
        }

        [Fact]
        public void A_student_in_the_demo_is_told_calling_in_sick_is_off_and_earlier_leads_to_their_registrations()
        {
            var phone = Open(Phones.Demo(), "Call in sick");
            Assert.True(phone.WaitFor("Earlier"), phone.Screen());

            phone.Tap("(button)");
            Assert.True(phone.WaitFor("(toast) Calling in sick is not enabled at your school."), phone.Screen());
            phone.Tap("(toast)");
            // With the toast gone, the screen numbers Today [1] and Earlier [2].
            Assert.DoesNotContain("(toast)", phone.Screen());
            phone.Tap(2);

            Assert.True(phone.WaitFor("(tab, shown) Registrations"), phone.Screen());
            Assert.Contains("Wednesday, September 19, 2018", phone.Screen());
        }

        [Fact]
        public void A_student_in_the_demo_checks_in_by_code_and_by_qr_code_and_checks_out()
        {
            var phone = Open(Phones.Demo(), "Check in");

            phone.Tap("Enter code");
            Assert.True(phone.WaitFor("Enter the check-in code"), phone.Screen());
            phone.Type("(field)", "4711");
            phone.Tap("Continue");
            Assert.True(phone.WaitFor("You are checked in"), phone.Screen());
            phone.Tap("OK");

            phone.Tap("Scan QR code");
            Assert.True(phone.WaitFor("Peg kamera mod QR kode"), phone.Screen());
            Assert.True(phone.Scan("eldanor-app://checkin?code=3f2504e0-4f89-11d3-9a0c-0305e82c3301"));
            Assert.True(phone.WaitFor("You are checked in"), phone.Screen());
            phone.Tap("OK");

            Assert.True(phone.WaitFor("Check out"), phone.Screen());
            phone.Tap("Check out");
            Assert.True(phone.WaitFor("You are checked out"), phone.Screen());
        }
    }
}
