using System.Configuration;

namespace Braradex.Utils.Mail
{
    /// <summary>
    /// Holds the server, credentials and SSL flag that Sender.SendMail reads.
    /// </summary>
    public class SmtpSetting
    {
        private string _smtpServer;

        public string SmtpServer
        {
            get { return _smtpServer; }
            set { _smtpServer = value; }
        }
        private string _smtpUser;

        public string SmtpUser
        {
            get { return _smtpUser; }
            set { _smtpUser = value; }
        }
        private string _smtpPassword;

        public string SmtpPassword
        {
            get { return _smtpPassword; }
            set { _smtpPassword = value; }
        }
        private bool _useSSL;

        public bool UseSSL
        {
            get { return _useSSL; }
            set { _useSSL = value; }
        }

        /// <summary>
        /// Fixes the server to smtp.gmail.com with SSL. Only the account name and password vary
        /// between callers; a password not given is read from the SmtpPassword app setting.
        /// </summary>
        public static SmtpSetting GetGmailSetting(string user = "mailer@example.com", string password = null)
        {

            SmtpSetting setting = new SmtpSetting();
            setting.SmtpUser = user;
            setting.SmtpPassword = password ?? ConfigurationManager.AppSettings["SmtpPassword"];
            setting.SmtpServer = "smtp.gmail.com";
            setting.UseSSL = true;

            return setting;
        }

    }
}
