/*
 * Holds one mail account's settings (addresses, server, login, port, SSL) as plain public fields.
 */
namespace ELDANOR.Common
{
	public class MailAccount
	{
		public int ID;

		public bool UseSSL;

		public MailProvider MailProvider;

		public string Description = "";

		public string MailAccountFrom = "";

		public string MailAccountTo = "";

		public string MailServer = "";

		public string MailServerUserName = "";

		public string MailServerPassword = "";

		/// <summary>
		/// Defaults to 25, the standard SMTP port.
		/// </summary>
		public int PortNumber = 25;
	}
}
