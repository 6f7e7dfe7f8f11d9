/*
 * Mail server connection settings: strings start empty, the port starts at 25 and SSL is off.
 */
namespace ELDANOR.Data.Models.Mail
{
    public class MailServerSettings
    {
        public string Description { get; set; } = "";
        public string MailServer { get; set; } = "";
        public string Domain { get; set; } = "";
        public string DomainUser { get; set; } = "";
        public string DomainPassword { get; set; } = "";
        public int PortNumber { get; set; } = 25;
        public bool UseSSL { get; set; }

        /// <summary>
        /// Joins with one backslash: Domain "CORP" and DomainUser "svc" give "CORP\svc"; an empty
        /// Domain still yields a leading backslash.
        /// </summary>
        public string DomainAndUser { get { return Domain + "\\" + DomainUser; } }
    }
}
