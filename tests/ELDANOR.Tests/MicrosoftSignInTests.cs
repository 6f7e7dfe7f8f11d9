using System.Threading;
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// Signing in with Microsoft at a school whose public settings say so, through MSAL against the
    /// server stand-in's identity platform and the device's sign-in window.
    /// </summary>
    public class MicrosoftSignInTests
    {
        /// <summary>
        /// The device's sign-in window is open and asks for the account.
        /// </summary>
        private static void Asked(Device.Phone phone)
        {
            Assert.True(phone.WaitFor("== Microsoft: sign in"), phone.Screen());
            Assert.Contains("(field) Email, phone or Skype: \n", phone.Screen().Replace("\r", ""));
        }

        private static void SignIn(Device.Phone phone, string password)
        {
            Asked(phone);
            phone.Type("Email", "sofie@skovby.example");
            phone.Type("Password", password);
            phone.Tap("Sign in");
        }

        private static void Choose(Device.Phone phone)
        {
            Assert.True(phone.WaitFor("Skovby Gymnasium"), phone.Screen());
            // The school list forgets the school chosen before half a second after it appears.
            Thread.Sleep(700);
            phone.Tap("Skovby Gymnasium");
        }

        [Fact]
        public void Choosing_the_Microsoft_school_asks_for_the_account_a_wrong_password_or_cancel_signs_in_nobody_the_right_one_opens_the_menu_and_after_log_out_the_account_is_asked_again()
        {
            var phone = Phones.Start();
            Choose(phone);
            SignIn(phone, "wrong");
            Assert.True(phone.WaitFor("Your account or password is incorrect."), phone.Screen());
            phone.Tap("Cancel");

            Assert.True(phone.WaitFor("== Choose school"), phone.Screen());
            Assert.DoesNotContain("(toast)", phone.Screen());
            Assert.Null(phone.App.GetAuthService().CurrentUser);

            Choose(phone);
            SignIn(phone, "sofie123");
            Assert.True(phone.WaitFor("Decline"), phone.Screen());
            phone.Tap("Decline");
            phone.Menu();
            Assert.True(phone.WaitFor("Sofie Berg"), phone.Screen());

            phone.Tap("Log out");
            Choose(phone);
            Asked(phone);
            phone.Back();
            Assert.True(phone.WaitFor("== Choose school"), phone.Screen());
        }
    }
}
