using System;
using QUAREVIA.Framework.Core.Utility;
using QUAREVIA.Framework.Service.MailManagerContract;
using System.Diagnostics.CodeAnalysis;

namespace QUAREVIA.Framework.Test.Mocks.Components
{
    /// <summary>
    /// Mail manager double: settings are fixed and valid, every address passes validation, and the
    /// SendSmtp paths do nothing.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public sealed class MailManagerMockImpl : IMailManager
    {
        #region Implementation of the IMailManager interface

        #region Explicit implementation of IMailManager.SmtpSettings property

        SmtpSettings IMailManager.SmtpSettings
        {
            get
            {
                // A new SmtpSettings object is returned on every read.
                return new SmtpSettings("TestServerName", 0, "TestUserName", "TestMailBox"); 
            }
        }

        #endregion

        #region Explicit implementation of IMailManager.IsSmtpSettingsValid property
        
        bool IMailManager.IsSmtpSettingsValid
        {
            get { return true; }
        }

        #endregion

        #region Explicit implementation of IMailManager.CheckForValidMailAddress method declaration

        bool IMailManager.CheckForValidMailAddress(string address)
        {
            return true;
        }
        #endregion

        #region Explicit implementation of IMailManager.SendSmtp method declaration

        void IMailManager.SendSmtp(MailMessage message)
        {
            
        }

        #endregion

        #region Explicit implementation of IMailManager.SendTestSmtpMessage method declaration

        void IMailManager.SendTestSmtpMessage(string address)
        {
            
        }

        #endregion

        #endregion

        #region Private fields
        /// <summary>
        /// Only the public Send method invokes this callback; the explicit SendSmtp and
        /// SendTestSmtpMessage do not.
        /// </summary>
        private Action<MailMessage> _onMailSentCallback;
        #endregion

        #region Public methods

        /// <summary>
        /// Sets callback for TestMail in mock implementation. 
        /// </summary>
        /// <param name="onMailSentCallback">Delegate that is executed every time an email is sent using <see cref="Send"/> method.</param>
        public void SetCallback(Action<MailMessage> onMailSentCallback)
        {
            // Null is rejected here; use ResetCallback to clear.
            QUAREVIAUtils.VerifyArgumentNotNull(onMailSentCallback, "onMailSentCallback");
            _onMailSentCallback = onMailSentCallback;
        }

        /// <summary>
        /// Resets callback created by <see cref="SetCallback"/> method.
        /// </summary>
        public void ResetCallback()
        {
            _onMailSentCallback = null;
        }

        #endregion
        #region Implementation of IMailManager

        /// <summary>
        /// Executes callback for mock mailer implementation if it was set by <see cref="SetCallback"/> method and does nothing otherwise.
        /// </summary>
        /// <param name="message">Message to be "sent"</param>
        public void Send(MailMessage message)
        {
            if (_onMailSentCallback != null)
                _onMailSentCallback(message);
        }
        
        #endregion
    }
}
