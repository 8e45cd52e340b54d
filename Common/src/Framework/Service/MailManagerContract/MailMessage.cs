namespace QUAREVIA.Framework.Service.MailManagerContract
{
    /// <summary>
    /// A message handed to the mail manager.
    /// </summary>
    public class MailMessage
    {
    }
}
