using Braradex.Utils.Mail.Contracts;
using System;
using System.Net;
using System.Net.Mail;

namespace Braradex.Utils.Mail
{
    public class GmailSender : IEmailSender
    {
        /// <summary>
        /// Any exception, such as a malformed address or a rejected login, becomes false, so
        /// callers learn nothing about the cause.
        /// </summary>
        public static bool SendMail(string MailAccount, string password, string to, string subject, string message)
        {
            try
            {
                NetworkCredential NetworkCred = new NetworkCredential(MailAccount, password);
               
                using MailMessage mMailMessage = new MailMessage();
                // The login account is also the From address, so it must parse as an e-mail
                // address.
                mMailMessage.From = new MailAddress(MailAccount);
                mMailMessage.To.Add(new MailAddress(to));
                
                mMailMessage.Subject = subject;
                mMailMessage.Body = message;
                mMailMessage.IsBodyHtml = true;

                using SmtpClient mSmtpClient = new SmtpClient("smtp.gmail.com");
                mSmtpClient.EnableSsl = true;
                // Set before Credentials, because setting this to false afterwards can clear
                // credentials already assigned.
                mSmtpClient.UseDefaultCredentials = false;
                mSmtpClient.Credentials = NetworkCred;

                mSmtpClient.Send(mMailMessage);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool SendMailAtachment(string mailAccount, string password, string To, string sobject, string message)
        {
            throw new NotSupportedException();
        }
    }
}
