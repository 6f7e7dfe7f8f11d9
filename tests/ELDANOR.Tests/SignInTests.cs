/*
 * Walks a phone through choosing a school and signing in: from the plain start, from the login
 * page and through the demo, judging each step by the text on the screen.
 */
using Xunit;

namespace ELDANOR.Tests
{
    /// <summary>
    /// Choosing a school and signing in, on the server stand-in and in the app's demo.
    /// </summary>
    public class SignInTests
    {
        [Fact]
        public void The_app_starts_on_the_school_list_refuses_a_school_without_a_theme_and_a_chosen_school_leads_to_its_login()
        {
            var phone = Phones.Start();

            Assert.True(phone.WaitFor("Vestby Handelsskole"), phone.Screen());
            // Østby Efterskole has no theme, so choosing it brings the refusal, and Back returns
            // to the list for a school that works.
            phone.Tap("Østby Efterskole");
            Assert.True(phone.WaitFor("The chosen school cannot be used with the app."), phone.Screen());
            phone.Tap("Back");
            phone.Tap("Nordby Gymnasium");

            Assert.True(phone.WaitFor("(field) Password"), phone.Screen());
        }

        [Fact]
        public void A_wrong_password_is_refused_and_the_right_one_signs_in_to_a_menu_without_the_licensed_entries()
        {
            var phone = Phones.AtLogin();
            phone.Type("Username", "anna");
            phone.Type("Password", "wrong");
            phone.Tap("Log in");
            Assert.True(phone.WaitFor("Wrong username or password."), phone.Screen());

            // Only the password is typed again; the username stays from the refused attempt.
            phone.Type("Password", "anna123");
            phone.Tap("Log in");
            Assert.True(phone.WaitFor("Decline"), phone.Screen());
            phone.Tap("Decline");
            phone.Menu();

            Assert.True(phone.WaitFor("Anna Holm"), phone.Screen());
            // Check in needs a licence this user lacks, so it is missing from her menu.
            Assert.DoesNotContain("Check in", phone.Screen());
        }

        [Fact]
        public void The_demo_login_signs_in_to_the_demo_users_menu()
        {
            var phone = Phones.Demo();
            Assert.True(phone.WaitFor("Decline"), phone.Screen());
            phone.Tap("Decline");
            phone.Menu();

            Assert.True(phone.WaitFor("Jane Doe"), phone.Screen());
            // No toast may appear within the shorter wait, and each licensed entry must show
            // within its own wait.
            Assert.False(phone.WaitFor("(toast)", 3), phone.Screen());
            foreach (var entry in new[] { "Grades", "Parking", "Links", "Check in" })
                Assert.True(phone.WaitFor(entry, 5), phone.Screen());
        }
    }
}
