using ELDANOR.Device;
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// SMS send, the SMS log and the SMS alert: an employee's jobs behind the SmsWeb licence (and
    /// SmsAlert with departments for the alert). The school server grants no licence, and the
    /// demo's SMS APIs answer every call with a server error.
    /// </summary>
    public class SmsTests
    {
        /// <summary>
        /// Answers the usage data question that comes up after sign-in and opens the menu.
        /// </summary>
        private static Phone Menu(Phone phone)
        {
            Assert.True(phone.WaitFor("Decline"), phone.Screen());
            phone.Tap("Decline");
            phone.Menu();
            return phone;
        }

        [Fact]
        public void Sending_an_SMS_is_refused_to_an_employee_on_the_schools_server_and_in_the_demo_shows_the_server_error_and_no_activities()
        {
            var menu = Menu(Phones.SignedIn("lars", "lars123")).Screen();
            Assert.Contains("My information", menu);
            Assert.DoesNotContain("(row) SMS", menu);

            var phone = Menu(Phones.Demo());
            phone.Tap("(row) SMS");

            Assert.True(phone.WaitFor("There are no activities to send SMS to."), phone.Screen());
            Assert.True(phone.WaitFor("(toast) The server reported an error."), phone.Screen());
        }

        [Fact]
        public void In_the_demo_the_SMS_log_tab_shows_the_server_error_and_that_no_SMS_has_been_sent()
        {
            var phone = Menu(Phones.Demo());
            phone.Tap("(row) SMS");
            Assert.True(phone.WaitFor("(toast) The server reported an error."), phone.Screen());
            phone.Tap("(toast)");

            phone.Tap("(tab) SMS log");

            Assert.True(phone.WaitFor("No SMS has been sent."), phone.Screen());
            Assert.True(phone.WaitFor("(toast) The server reported an error."), phone.Screen());
        }

        [Fact]
        public void In_the_demo_the_SMS_alert_entry_is_hidden_as_the_login_gives_no_departments()
        {
            var menu = Menu(Phones.Demo()).Screen();

            Assert.Contains("(row) SMS", menu);
            Assert.DoesNotContain("SMS alert", menu);
        }
    }
}
