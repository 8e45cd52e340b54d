namespace QUAREVIA.Framework.Service.MailManagerContract
{
    /// <summary>
    /// The SMTP server, port, user and mailbox mail is sent with.
    /// </summary>
    public sealed class SmtpSettings
    {
        public SmtpSettings(string serverName, int port, string userName, string mailBox)
        {
            ServerName = serverName;
            Port = port;
            UserName = userName;
            MailBox = mailBox;
        }

        public string ServerName { get; }

        public int Port { get; }

        public string UserName { get; }

        public string MailBox { get; }
    }
}
