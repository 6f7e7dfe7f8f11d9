/*
 * Signs in as the employee lars, adds the SMS licences, and checks sending an SMS, reading its log
 * and sending an SMS alert through the screens. Open reaches the menu entry with the licences in
 * place. Students then switches on whole activities and moves on to the page that counts the
 * students they bring. The tests read results from Screen text, where tags such as "(switch on)"
 * or "(toast)" mark controls. A log's detail text is split into lines so each recipient is checked
 * on its own row.
 */
using ELDANOR.App.Core.Resources;
using ELDANOR.Device;
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// SMS send, the SMS log and the SMS alert: the employee's jobs behind the SmsWeb licence (and
    /// SmsAlert with departments for the alert), which the test adds after signing in on the
    /// server stand-in.
    /// </summary>
    public class SmsTests
    {
        /// <summary>
        /// Signs in as the employee, answers the usage data question, adds the licences and opens
        /// the menu entry.
        /// </summary>
        private static Phone Open(string entry, params License[] licenses) =>
            Phones.Opened(Phones.SignedIn("lars", "lars123"), entry, licenses);

        /// <summary>
        /// Switches on the activities and goes on to their students.
        /// </summary>
        private static Phone Students(Phone phone, params string[] activities)
        {
            // Waiting for the first activity shows the list has loaded; an empty activities array
            // would throw here.
            Assert.True(phone.WaitFor(activities[0]), phone.Screen());
            foreach (var activity in activities)
                phone.Tap($"(switch off) {activity}");
            phone.Tap("(toolbar) Continue");
            Assert.True(phone.WaitFor("students selected"), phone.Screen());
            return phone;
        }

        [Fact]
        public void Sending_an_SMS_from_a_template_to_the_chosen_students_with_a_copy_stores_it_for_exactly_them_and_the_log_shows_it()
        {
            var phone = Students(Open("SMS", License.SmsWeb), "Dansk A, 2.g", "Engelsk A, 2.g");
            // The two activities bring four students, all checked at first, and unchecking Emil
            // leaves three of four.
            Assert.True(phone.WaitFor("4 of 4 students selected"), phone.Screen());
            phone.Tap("(switch on) Emil Berg");
            Assert.Contains("3 of 4 students selected", phone.Screen());
            phone.Tap("(toolbar) Continue");

            phone.Tap("(button) Choose a template");
            // The template fills the message with its text, which is checked before going on.
            phone.Tap("(button) Aflyst undervisning");
            Assert.Contains("Undervisningen i dag er aflyst.", phone.Screen());
            phone.Tap("(toolbar) Continue");
            phone.Type("Send a copy to this number", "40506070");
            phone.Tap("(switch off) Allow replies");
            phone.Tap("(toolbar) Send");
            Assert.True(phone.WaitFor("(toast) The SMS has been sent."), phone.Screen());

            Assert.True(phone.WaitFor("(row) SMS"), phone.Screen());
            phone.Tap("(row) SMS");
            phone.Tap("(tab) SMS log");
            Assert.True(phone.WaitFor("Undervisningen i dag er aflyst."), phone.Screen());
            phone.Tap("Undervisningen i dag er aflyst.");
            Assert.True(phone.WaitFor("anna"), phone.Screen());
            var log = phone.Screen();
            // lars with 30405060 is the signed-in employee, as the third test's log rows pair
            // them, and 40506070 is the typed copy number; Emil was unchecked, so he must be
            // absent.
            foreach (var recipient in new[] { "anna", "bo", "clara", "lars", "30405060", "40506070" })
                Assert.Contains(recipient, log);
            Assert.DoesNotContain("emil", log);
        }

        [Fact]
        public void Sending_is_refused_by_the_write_page_without_text_and_by_the_server_without_a_checked_student()
        {
            var phone = Students(Open("SMS", License.SmsWeb), "Dansk A, 2.g");
            // After this tap none of the three students is checked, as the count shows.
            phone.Tap("(switch on)");
            Assert.Contains("0 of 3 students selected", phone.Screen());
            // The page binds its Continue button to there being a checked student, but a toolbar
            // item's IsEnabled is read-only to bindings in Xamarin.Forms 5, so it stays enabled.
            phone.Tap("(toolbar) Continue");

            // This Continue is on the write page, which refuses an empty message itself and stays
            // on Write message.
            phone.Tap("(toolbar) Continue");
            Assert.True(phone.WaitFor("(toast) The message is empty."), phone.Screen());
            Assert.Contains("== Write message", phone.Screen());

            phone.Type("(field)", "Husk bøgerne i morgen.");
            phone.Tap("(toolbar) Continue");
            phone.Tap("(toolbar) Send");
            // The server refuses the send because no student is checked, and the page stays on
            // Extra options.
            Assert.True(phone.WaitFor("(toast) Please fill in the fields."), phone.Screen());
            Assert.Contains("== Extra options", phone.Screen());
        }

        [Fact]
        public void The_SMS_log_lists_a_sent_message_with_its_text_and_each_recipient_delivered_or_failed()
        {
            var phone = Students(Open("SMS", License.SmsWeb), "Dansk A, 1.x");
            phone.Tap("(toolbar) Continue");
            // The warning shows on the write page before any text is typed.
            Assert.True(phone.WaitFor("Some of the selected students never receive SMS."), phone.Screen());
            phone.Type("(field)", "Husk at aflevere stilen fredag.");
            phone.Tap("(toolbar) Continue");
            phone.Tap("(toolbar) Send");
            Assert.True(phone.WaitFor("(toast) The SMS has been sent."), phone.Screen());

            Assert.True(phone.WaitFor("(row) SMS"), phone.Screen());
            phone.Tap("(row) SMS");
            phone.Tap("(tab) SMS log");
            // Clara and the copy to the sender's phone delivered, Emil (no mobile number) failed.
            Assert.True(phone.WaitFor("Husk at aflevere stilen fredag. | 2 | 1"), phone.Screen());
            phone.Tap("Husk at aflevere stilen fredag.");

            Assert.True(phone.WaitFor("clara"), phone.Screen());
            // Splitting into rows keeps each recipient's name, number and status checks to a
            // single line; Emil's row ends at his username, with no phone or status.
            var rows = phone.Screen().Split('\n');
            Assert.Contains(rows, r => r.Contains("| Brugernavn | clara | Telefon | 20778899 | Sendt |"));
            Assert.Contains(rows, r => r.EndsWith("| Brugernavn | emil"));
            Assert.Contains(rows, r => r.Contains("| Brugernavn | lars | Telefon | 30405060 | Sendt |"));
        }

        [Fact]
        public void An_SMS_alert_from_a_template_of_one_of_the_employees_departments_is_sent_and_shows_among_the_active_alerts()
        {
            var phone = Open("SMS alert", License.SmsWeb, License.SmsAlert);
            Assert.True(phone.WaitFor("Idrætshallen"), phone.Screen());
            // Hovedbygningen is one of the employee's departments, and after choosing it Forlad
            // hallen is not among the offered templates.
            phone.Tap("(row) Hovedbygningen");
            Assert.True(phone.WaitFor("Bliv indenfor"), phone.Screen());
            Assert.DoesNotContain("Forlad hallen", phone.Screen());
            phone.Tap("Bliv indenfor");
            Assert.True(phone.WaitFor("(slide)"), phone.Screen());
            Assert.Contains("Hovedbygningen", phone.Screen());
            phone.Tap("(slide)");
            phone.Tap("(button) Send");
            Assert.True(phone.WaitFor("The alert has been sent."), phone.Screen());
            phone.Tap("(button) Continue");

            phone.Menu();
            phone.Tap("(row) SMS alert");
            // Opening the entry again now finds the sent alert active, and Show lists its text
            // together with lars.
            Assert.True(phone.WaitFor("There are active alerts."), phone.Screen());
            phone.Tap("(button) Show");
            Assert.True(phone.WaitFor("Bliv i lokalerne og luk dørene"), phone.Screen());
            Assert.Contains("lars", phone.Screen());
        }
    }
}
