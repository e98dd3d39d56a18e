using System;
using System.Linq;
using System.Security.Cryptography;
using Ixdalin.Ace.Bootstrapper.Common.Utils;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
    public partial class CertificatePage
    {
        private const string SubjectAlternativeNameOid = "2.5.29.17";

        /// <summary>
        /// DNS name and IP address of the machine's existing Ixdalin certificate, read from its
        /// subject alternative names; null when there is none.
        /// </summary>
        private CertSANInfo GetCertSANInfo()
        {
            try
            {
                var certificate = ConfigurationFileWorker.FindIxdalinCertificate(null);
                if (certificate == null)
                {
                    return null;
                }

                var dnsName = certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.DnsName, false);
                var extension = certificate.Extensions.Cast<System.Security.Cryptography.X509Certificates.X509Extension>()
                    .FirstOrDefault(e => e.Oid?.Value == SubjectAlternativeNameOid);
                var ipAddress = string.Empty;
                if (extension != null)
                {
                    // Formatted as "DNS Name=host, IP Address=10.0.0.1".
                    var names = new AsnEncodedData(extension.Oid, extension.RawData).Format(false);
                    ipAddress = names.Split(',')
                        .Select(n => n.Trim())
                        .Where(n => n.StartsWith("IP Address=", StringComparison.OrdinalIgnoreCase))
                        .Select(n => n.Substring("IP Address=".Length))
                        .FirstOrDefault() ?? string.Empty;
                }

                return new CertSANInfo(dnsName, ipAddress);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
