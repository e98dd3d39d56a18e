using System;
using Ixdalin.Ace.Bootstrapper.Common.Properties;

namespace Ixdalin.Ace.Bootstrapper.Common.Exceptions
{
    public class AceBootstrapperException : Exception
    {
        public AceBootstrapperException(AceBootstrapperErrorCode errorCode)
            : base(Resources.ResourceManager.GetString("AceBootstrapperErrorCode_" + errorCode, Resources.Culture))
        {
            ErrorCode = errorCode;
        }

        public AceBootstrapperErrorCode ErrorCode { get; }
    }
}
