using System;
using System.Net;
using System.Net.Mail;
using Braradex.Utils.Mail.Contracts;

namespace Braradex.Utils.Mail
{
    public class Sender
    {
        /// <summary>
        /// Returns true on success. Any failure leaves as an exception, never as false.
        /// </summary>
        public static bool SendMail(SmtpSetting setting, string to, string subject, string message, Attachment attachment = null)
        {
            try
            {
                NetworkCredential nc = new NetworkCredential(setting.SmtpUser, setting.SmtpPassword);

                using MailMessage m = new MailMessage();
                // The SMTP user doubles as the sender address, so it must be a valid e-mail
                // address.
                m.From = new MailAddress(setting.SmtpUser);
                m.To.Add(new MailAddress(to));
                m.Subject = subject;
                m.Body = message;
                // The body is sent as HTML.
                m.IsBodyHtml = true;

                if (attachment != null)
                    m.Attachments.Add(attachment);

                using SmtpClient client = new SmtpClient(setting.SmtpServer);
                client.EnableSsl = setting.UseSSL;
                client.UseDefaultCredentials = false;
                client.Credentials = nc;
                client.Send(m);

                return true;
            }
            catch (Exception ex)
            {
                
                throw ex;
            }
            
            
        }
    }
}
