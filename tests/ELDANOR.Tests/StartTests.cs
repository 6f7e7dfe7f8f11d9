using Xunit;

namespace ELDANOR.Tests
{
    public class StartTests
    {
        [Fact]
        public void The_app_starts_on_the_school_list_and_a_chosen_school_leads_to_its_login()
        {
            var phone = Phones.Start();

            Assert.True(phone.WaitFor("Vestby Handelsskole"), phone.Screen());
            phone.Tap("Nordby Gymnasium");

            Assert.True(phone.WaitFor("(field)"), phone.Screen());
        }
    }
}
