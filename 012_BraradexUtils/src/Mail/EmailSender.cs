using System.Configuration;
using Braradex.Utils.Mail.Contracts;

namespace Braradex.Utils.Mail
{
    public class EmailSender
    {
        public IEmailSender emailSender { get; set; }

        public void SetSender(IEmailSender sender)
        {
            this.emailSender = sender;
        }

        /// <summary>
        /// Returns false instead of throwing when an address is malformed or the send fails.
        /// </summary>
        public static bool SendMessage(string mailAccount, string password, string to, string subject, string message)
        {
            return GmailSender.SendMail(mailAccount, password, to, subject, message);
        }

        /// <summary>
        /// Sends from the account that the MailAccount and MailPassword app settings name; the
        /// account serves as both login and From address.
        /// </summary>
        public static bool SendMessageFromBraradex(string to, string subject, string message)
        {
            return GmailSender.SendMail(ConfigurationManager.AppSettings["MailAccount"], ConfigurationManager.AppSettings["MailPassword"], to, subject, message);
        }

    }
}
