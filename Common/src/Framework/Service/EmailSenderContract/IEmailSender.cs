/*
 * Declares how the application sends e-mail: a plain overload, one that adds a priority and an
 * optional attachments list that defaults to null, and an HTML variant that takes a priority.
 */
using System.Collections.Generic;
using System.Net.Mail;

namespace QUAREVIA.Framework.Service.EmailSenderContract
{
    /// <summary>
    /// Sends plain and HTML e-mail.
    /// </summary>
    public interface IEmailSender
    {
        void SendEmail(string messageTo, string subject, string body);

        void SendEmail(string messageTo, string subject, string body, MailPriority priority, List<string> attachmentsList = null);

        void SendHtmlEmail(string messageTo, string subject, string body, MailPriority priority);
    }
}
