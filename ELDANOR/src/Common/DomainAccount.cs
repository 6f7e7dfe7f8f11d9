/*
 * Holds one account's login, display and mail server settings as public fields. Strings start as
 * empty rather than null, and PortNumber starts at 25, the standard SMTP port.
 */
namespace ELDANOR.Common
{

    public class DomainAccount
    {

        public int ID;
        public string Username = "";
        public string Password = "";
        public string Domain = "";
        public string Description = "";
        public bool UseSSL;
        public bool ShowOnWeb;
        public string MailServer = "";
        public string MailServerUserName = "";
        public string MailServerPassword = "";
        public int PortNumber = 25;
        public MailProvider MailProvider;
        public string DisplayNameOnWeb = "";
    }
}
