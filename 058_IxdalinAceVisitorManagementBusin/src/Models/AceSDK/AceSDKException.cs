/*
 * An exception that carries the ACE status code of a failed call and a flag marking login
 * failures; the flag defaults to false.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK
{
    public class AceSDKException : Exception
    {
        public AceSDKException(string message, API_RETURN_CODES_CS status, bool isLoginError = false) : base(message)
        {
            IsLoginError = isLoginError;
            Status = status;
        }

        /// <summary>
        /// Признак ошибки входа
        /// </summary>
        public bool IsLoginError { get; private set; }

        public API_RETURN_CODES_CS Status { get; private set; }
    }
}
