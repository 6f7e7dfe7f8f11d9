using ELDANOR.App.Core.Resources;
using ELDANOR.Device;
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// Absence and attendance against the server stand-in, each job behind its licence, which the
    /// test adds after sign-in: my absence, absence registration, call in sick, check in and out.
    /// </summary>
    public class AbsenceTests
    {
        private static string Day(int offset) => System.DateTime.Today.AddDays(offset).ToString("D");

        [Fact]
        public void A_student_sees_their_absence_and_a_reason_for_a_recent_lesson_reaches_the_school_but_not_for_an_old_one()
        {
            var phone = Phones.Opened(Phones.SignedIn(), "My absence", License.Absence, License.AppAbsence);
            Assert.True(phone.WaitFor("Last 30 Days"), phone.Screen());
            phone.Tap("Courses");
            Assert.True(phone.WaitFor("Matematik B"), phone.Screen());
            phone.Tap("Registrations");
            Assert.True(phone.WaitFor(Day(-20)), phone.Screen());

            // Twenty days back is beyond the seven days a reason may be given.
            phone.Tap(Day(-20));
            Assert.DoesNotContain("(toolbar) Save", phone.Screen());

            phone.Tap(Day(-1));
            Assert.True(phone.WaitFor("(toolbar) Save"), phone.Screen());
            phone.Type("(field)", "Tandlæge");
            phone.Tap("Save");
            Assert.True(phone.WaitFor("(tab, shown) Registrations"), phone.Screen());

            phone = Phones.Opened(Phones.SignedIn(), "My absence", License.Absence, License.AppAbsence);
            phone.Tap("Registrations");
            Assert.True(phone.WaitFor("Tandlæge"), phone.Screen());
        }

        [Fact]
        public void A_teacher_in_the_register_group_marks_a_student_late_then_absent_and_the_school_keeps_it_and_the_approval()
        {
            var phone = Phones.Opened(Phones.SignedIn("lars", "lars123"), "Absence registration", License.AppAbsence);
            // Through News, so the lesson comes from the school again.
            void Reopen()
            {
                phone.Menu();
                phone.Tap("(row) News");
                phone.Menu();
                phone.Tap("(row) Absence registration");
                Assert.True(phone.WaitFor("14:00 - 15:30"), phone.Screen());
                phone.Tap("14:00 - 15:30");
            }
            Assert.True(phone.WaitFor("14:00 - 15:30"), phone.Screen());
            phone.Tap("14:00 - 15:30");
            Assert.True(phone.WaitFor("(tap) Clara | Juhl"), phone.Screen());
            phone.Tap("Clara");
            Assert.True(phone.WaitFor("Clara | Juhl | 10 min."), phone.Screen());
            phone.Back();
            Assert.True(phone.WaitFor("Approve it before leaving?"), phone.Screen());
            phone.Tap("Yes, approve");
            Assert.True(phone.WaitFor("(toast) The registration has been approved."), phone.Screen());

            // Opened again, the lesson comes with the student late and approved, so leaving asks
            // nothing; marked absent, it asks again.
            Reopen();
            Assert.True(phone.WaitFor("Clara | Juhl | 10 min."), phone.Screen());
            phone.Back();
            Assert.DoesNotContain("Approve it before leaving?", phone.Screen());
            phone.Tap("14:00 - 15:30");
            Assert.True(phone.WaitFor("Clara | Juhl | 10 min."), phone.Screen());
            phone.Tap("Clara");
            Assert.DoesNotContain("10 min.", phone.Screen());
            phone.Back();
            Assert.True(phone.WaitFor("Approve it before leaving?"), phone.Screen());
            phone.Tap("No");
            phone.Tap("14:00 - 15:30");
            Assert.True(phone.WaitFor("(tap) Clara | Juhl"), phone.Screen());
            Assert.DoesNotContain("10 min.", phone.Screen());

            // Marked all late from More, the school keeps that too.
            phone.Tap("(toolbar) More");
            Assert.True(phone.WaitFor("For sent"), phone.Screen());
            phone.Tap("For sent");
            Assert.True(phone.WaitFor("Clara | Juhl | 10 min."), phone.Screen());
            phone.Back();
            Assert.True(phone.WaitFor("Approve it before leaving?"), phone.Screen());
            phone.Tap("No");
            Reopen();
            Assert.True(phone.WaitFor("Clara | Juhl | 10 min."), phone.Screen());
        }

        [Fact]
        public void A_student_calls_in_absent_for_today_only_with_a_reason_and_finds_it_among_the_registrations_earlier_leads_to()
        {
            var phone = Phones.Opened(Phones.SignedIn(), "Call in sick", License.Absence, License.AppAbsence);
            Assert.True(phone.WaitFor("Earlier"), phone.Screen());
            phone.Tap("(button)");
            Assert.True(phone.WaitFor("(segment, chosen) Sickness"), phone.Screen());
            phone.Tap("(segment) Absence");

            // The school asks for a reason on an absence: without one nothing is sent.
            Assert.True(phone.WaitFor("Reason (required)"), phone.Screen());
            phone.Tap("(toolbar) Send");
            Assert.DoesNotContain("(toast)", phone.Screen());
            phone.Type("Reason (required)", "Køreprøve");
            phone.Tap("(toolbar) Send");
            Assert.True(phone.WaitFor("(toast) Your message has been sent."), phone.Screen());
            phone.Tap("(toast)");

            // Sent, the page opens the menu; back on the choice, Earlier is the second button.
            Assert.True(phone.WaitFor("(row) Call in sick"), phone.Screen());
            phone.Tap("(row) Call in sick");
            Assert.True(phone.WaitFor("Earlier"), phone.Screen());
            phone.Tap(2);
            // Earlier opens My absence and switches to Registrations once its own load is done;
            // that load races with the page's, so the tab may still need the user's tap.
            Assert.True(phone.WaitFor("Registrations"), phone.Screen());
            phone.Tap("Registrations");
            Assert.True(phone.WaitFor("(tab, shown) Registrations"), phone.Screen());
            Assert.True(phone.WaitFor("Køreprøve"), phone.Screen());
            Assert.Contains(Day(0), phone.Screen());
        }

        [Fact]
        public void A_student_checks_in_by_a_current_typed_or_scanned_code_and_checks_out_early_with_a_reason()
        {
            var phone = Phones.Opened(Phones.SignedIn(), "Check in", License.QrAttendance);

            // Yesterday's code is as wrong as one never given.
            foreach (var code in new[] { "4242", "1234" })
            {
                phone.Tap("Enter code");
                Assert.True(phone.WaitFor("Enter the check-in code"), phone.Screen());
                phone.Type("(field)", code);
                phone.Tap("Continue");
                Assert.True(phone.WaitFor("Check-in failed"), phone.Screen());
                phone.Tap("Back");
                Assert.True(phone.WaitFor("(tap) Enter code"), phone.Screen());
            }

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

            // Just after checking in, the school asks why the student leaves.
            Assert.True(phone.WaitFor("Check out"), phone.Screen());
            phone.Tap("Check out");
            Assert.True(phone.WaitFor("Reason for leaving"), phone.Screen());
            phone.Type("Check out early", "Lægebesøg");
            phone.Tap("Check out with reason");
            Assert.True(phone.WaitFor("You are checked out"), phone.Screen());
            phone.Tap("Back");

            // Checked out, there is nothing to check out of.
            Assert.True(phone.WaitFor("(tap) Check out | Check out when you leave."), phone.Screen());
            phone.Tap("Check out");
            Assert.True(phone.WaitFor("Check-out failed"), phone.Screen());
        }
    }
}
