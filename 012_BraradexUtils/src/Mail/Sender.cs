/*
 * Sends one HTML mail over SMTP, using the server, account, password and SSL flag from an
 * SmtpSetting. The account name is also the sender address. A given attachment is added to the
 * message, and both the message and the client are disposed when the method exits.
 */
using System;
using System.Net;
using System.Net.Mail;
using Braradex.Utils.Mail.Contracts;

namespace Braradex.Utils.Mail
{
    public class Sender
    {
        public static bool SendMail(SmtpSetting setting, string to, string subject, string message, Attachment attachment = null)
        {
            try
            {
                NetworkCredential credential = new NetworkCredential(setting.SmtpUser, setting.SmtpPassword);

                using MailMessage mail = new MailMessage();
                mail.From = new MailAddress(setting.SmtpUser);
                mail.To.Add(new MailAddress(to));
                mail.Subject = subject;
                mail.Body = message;
                mail.IsBodyHtml = true;

                if (attachment != null)
                    mail.Attachments.Add(attachment);

                using SmtpClient client = new SmtpClient(setting.SmtpServer);
                client.EnableSsl = setting.UseSSL;
                client.UseDefaultCredentials = false;
                client.Credentials = credential;
                client.Send(mail);

                // True is returned only after Send completes, and any failure is rethrown, so
                // callers never receive false.
                return true;
            }
            catch (Exception ex)
            {
                
                throw ex;
            }
            
            
        }
    }
}
