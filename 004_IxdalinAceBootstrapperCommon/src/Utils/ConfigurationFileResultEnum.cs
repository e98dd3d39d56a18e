namespace Ixdalin.Ace.Bootstrapper.Common.Utils
{
    public enum ConfigurationFileResultEnum
    {
        Success,
        AmsBisNotFound,
        IdentityServerNotFound,
        IxdalinCertificateToolNotFound,
        IxdalinCertificateNotFound,
        IxdalinRootCertificateNotFound
    }
}
