using System;
using System.Collections.Generic;
using QUAREVIA.Framework.Service.EmailSenderContract;
using QUAREVIA.Framework.Core.ComponentsContract;
using System.Net.Mail;
using QUAREVIA.Framework.Domain.DataContract.Exceptions;
using System.Diagnostics.CodeAnalysis;

namespace QUAREVIA.Framework.Test.Mocks.EmailSender
{
    /// <summary>
    /// Test double that sends nothing; every SendEmail and SendHtmlEmail overload raises
    /// OnEmailSend so tests can inspect recipient, subject and body.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EmailSenderMockImpl : IEmailSender
    {
        #region IEmailSender Members

        public void SendEmail(string messageTo, string subject, string body)
        {
            triggerOnEmailSend(messageTo, subject, body);
        }

        /// <summary>
        /// Priority and attachments are dropped; only recipient, subject and body reach the event.
        /// </summary>
        public void SendEmail(string messageTo, string subject, string body, System.Net.Mail.MailPriority priority, List<string> attachmentsList = null)
        {
            SendEmail(messageTo, subject, body);
        }

        /// <summary>
        /// HTML and plain messages are reported the same way; the priority is ignored.
        /// </summary>
        public void SendHtmlEmail(string messageTo, string subject, string body, MailPriority priority)
        {
            SendEmail(messageTo, subject, body);
        }


        public event EventHandler<EmailEventArgs> OnEmailSend;

        #endregion

        private void triggerOnEmailSend(string messageTo, string subject, string body)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a NullReferenceException.
            EventHandler<EmailEventArgs> handler = OnEmailSend;
            if (handler != null)
                handler(this, new EmailEventArgs(messageTo, subject, body));
        }

        /// <summary>
        /// Contains information that is passed when the OnEmailSend event is fired.
        /// </summary>
        public class EmailEventArgs : EventArgs
        {
            /// <summary>
            /// Initializes a new instance of the EmailEventArgs class with specified recipient, subject and body of email.
            /// </summary>
            /// <param name="messageTo">Recipient of the message.</param>
            /// <param name="subject">Subject of the message.</param>
            /// <param name="body">Body of the message.</param>
            public EmailEventArgs(string messageTo, string subject, string body)
            {
                Recipient = messageTo;
                Body = body;
                Subject = subject;
            }

            /// <summary>
            /// Recipient of the message.
            /// </summary>
            public string Recipient;

            /// <summary>
            /// Body of the message.
            /// </summary>
            public string Body;

            /// <summary>
            /// Subject of the message.
            /// </summary>
            public string Subject;
        }
    }
}
