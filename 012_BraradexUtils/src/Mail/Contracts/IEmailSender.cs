/*
 * Contract for sending mail with account credentials, recipient, subject and message.
 */
namespace Braradex.Utils.Mail.Contracts
{
    public interface IEmailSender
    {
        bool SendMailAtachment(string mailAccount, string password, string to, string subject, string message);
    }
}
