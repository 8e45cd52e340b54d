namespace QUAREVIA.Framework.Service.MailManagerContract
{
    /// <summary>
    /// Sends the application's mail through the configured SMTP server.
    /// </summary>
    public interface IMailManager
    {
        SmtpSettings SmtpSettings { get; }

        bool IsSmtpSettingsValid { get; }

        bool CheckForValidMailAddress(string address);

        void SendSmtp(MailMessage message);

        void SendTestSmtpMessage(string address);

        void Send(MailMessage message);
    }
}
