/*
 * Sends one HTML email through Gmail's SMTP server over SSL, logging in with the given account,
 * which also becomes the From address. Any failure is reported as false, not thrown.
 */
using Braradex.Utils.Mail.Contracts;
using System;
using System.Net;
using System.Net.Mail;

namespace Braradex.Utils.Mail
{
    public class GmailSender : IEmailSender
    {
        /// <summary>
        /// Returns true only once Send finishes; any exception, such as a malformed address or an
        /// SMTP error, yields false with no detail kept.
        /// </summary>
        public static bool SendMail(string mailAccount, string password, string to, string subject, string message)
        {
            try
            {
                NetworkCredential credential = new NetworkCredential(mailAccount, password);
               
                using MailMessage mailMessage = new MailMessage();
                mailMessage.From = new MailAddress(mailAccount);
                mailMessage.To.Add(new MailAddress(to));
                
                mailMessage.Subject = subject;
                mailMessage.Body = message;
                mailMessage.IsBodyHtml = true;

                using SmtpClient smtpClient = new SmtpClient("smtp.gmail.com");
                smtpClient.EnableSsl = true;
                // Turned off so the explicit credential set next is the one used to log in.
                smtpClient.UseDefaultCredentials = false;
                smtpClient.Credentials = credential;

                smtpClient.Send(mailMessage);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool SendMailAtachment(string mailAccount, string password, string to, string subject, string message)
        {
            throw new NotSupportedException();
        }
    }
}
