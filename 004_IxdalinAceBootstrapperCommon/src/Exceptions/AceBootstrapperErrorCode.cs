namespace Ixdalin.Ace.Bootstrapper.Common.Exceptions
{
    public enum AceBootstrapperErrorCode
    {
        NoError,
        InitializationFailed,
        BadPackage,
        Uknown
    }
}
