using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Smtp;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers
{
    /// <summary>
    /// Projection helpers: the mail test setting into a regular one.
    /// </summary>
    public static class ModelSelector
    {
        /// <summary>
        /// Copies every connection field one to one, so a setting that passed a test is used
        /// unchanged; a field added to both types must be added here too.
        /// </summary>
        public static SmtpClientOption ToSmtpClientOption(this SmtpClientTestOption item)
        {
            // The item is dereferenced directly, so a null argument throws NullReferenceException.
            return new SmtpClientOption
            {
                Password = item.Password,
                Port = item.Port,
                SecureSocketOption = item.SecureSocketOption,
                Sender = item.Sender,
                Server = item.Server,
                UserName = item.UserName,
                IsPasswordExplicit = item.IsPasswordExplicit,
            };
        }
    }
}
