/*
 * Password settings holding the reset policy description, empty by default.
 */
namespace ELDANOR.Data.Models.Password
{
    public class Settings
    {
		public string ResetPasswordPolicyDescription { get; set; } = "";
	}
}
