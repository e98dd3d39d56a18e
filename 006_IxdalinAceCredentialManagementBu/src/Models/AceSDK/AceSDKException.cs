/*
 * An exception that carries an SDK return code and a login-failure flag; both are set only by the
 * constructor, which defaults the flag to false.
 */
using System;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    public class AceSDKException : Exception
    {
        public AceSDKException(string message, API_RETURN_CODES_CS status, bool isLoginError = false) : base(message)
        {
            IsLoginError = isLoginError;
            Status = status;
        }

        public bool IsLoginError { get; private set; }
        public API_RETURN_CODES_CS Status { get; private set; }
    }
}
