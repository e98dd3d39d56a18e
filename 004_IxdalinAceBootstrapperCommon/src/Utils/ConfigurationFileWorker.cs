using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Ionic.Zip;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace Ixdalin.Ace.Bootstrapper.Common.Utils
{
    /// <summary>
    /// Creates, on the access control (ACS) machine of a distributed setup, the password protected
    /// ACS settings ZIP that the mobile access machine's setup reads: the identity server address,
    /// the machine's DNS name and IP address, the Ixdalin certificate (PFX, protected by the same
    /// password) and its root certificate. With CreateCertificate "true" the certificate is made
    /// first by the Ixdalin certificate tool shipped beside the bootstrapper application.
    /// </summary>
    public class ConfigurationFileWorker
    {
        public const string FileName = "ACSSettings.zip";
        public const string SettingsEntryName = "settings.json";
        public const string CertificateEntryName = "certificate.pfx";
        public const string RootCertificateEntryName = "rootcertificate.cer";
        public const string CertificateToolName = "IxdalinCertificateTool.exe";
        public const string CertificateIssuerName = "Ixdalin";

        private const string AmsServerKey = @"SOFTWARE\WOW6432Node\Ixdalin Sicherheitssysteme\Access Management System\Access Management System - Server";
        private const string BisAccessEngineKey = @"SOFTWARE\WOW6432Node\Security Systems\Access Engine";

        public string DnsName { get; set; }

        public string IPAddress { get; set; }

        public string DirectoryName { get; set; }

        public SecureString UserPassword { get; set; }

        public string IdentityServerHostnamePort { get; set; }

        public string CreateCertificate { get; set; }

        public Task<ConfigurationFileResultEnum> Create(Action<LogLevel, string> log)
        {
            return Task.Run(() => CreateFile(log));
        }

        /// <summary>
        /// True when the ZIP file opens with the password.
        /// </summary>
        public static bool CheckZIPFile(string path, SecureString password)
        {
            return ZipFile.CheckZipPassword(path, ToPlainText(password));
        }

        /// <summary>
        /// The newest certificate with a private key in the machine's personal store that was
        /// issued by the Ixdalin root; with a DNS name, only one made for that name.
        /// </summary>
        public static X509Certificate2 FindIxdalinCertificate(string dnsName)
        {
            using (var store = new X509Store(StoreName.My, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadOnly);
                return store.Certificates.Cast<X509Certificate2>()
                    .Where(c => c.HasPrivateKey && c.Issuer.IndexOf(CertificateIssuerName, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Where(c => string.IsNullOrEmpty(dnsName) || string.Equals(c.GetNameInfo(X509NameType.DnsName, false), dnsName, StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(c => c.NotAfter)
                    .FirstOrDefault();
            }
        }

        private ConfigurationFileResultEnum CreateFile(Action<LogLevel, string> log)
        {
            if (!IsAmsOrBisInstalled())
            {
                return ConfigurationFileResultEnum.AmsBisNotFound;
            }

            if (string.IsNullOrWhiteSpace(IdentityServerHostnamePort))
            {
                return ConfigurationFileResultEnum.IdentityServerNotFound;
            }

            if (string.Equals(CreateCertificate, "true", StringComparison.OrdinalIgnoreCase))
            {
                var tool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CertificateToolName);
                if (!File.Exists(tool))
                {
                    return ConfigurationFileResultEnum.IxdalinCertificateToolNotFound;
                }

                var arguments = $"-dns \"{DnsName}\"" + (string.IsNullOrEmpty(IPAddress) ? string.Empty : $" -ip \"{IPAddress}\"");
                using (var process = Process.Start(new ProcessStartInfo(tool, arguments) { UseShellExecute = false, CreateNoWindow = true }))
                {
                    process.WaitForExit();
                    log?.Invoke(LogLevel.Standard, $"{CertificateToolName} {arguments} exited with {process.ExitCode}");
                }
            }

            var certificate = FindIxdalinCertificate(DnsName);
            if (certificate == null)
            {
                return ConfigurationFileResultEnum.IxdalinCertificateNotFound;
            }

            var root = FindRootCertificate(certificate);
            if (root == null)
            {
                return ConfigurationFileResultEnum.IxdalinRootCertificateNotFound;
            }

            var password = ToPlainText(UserPassword);
            var settings = new JObject
            {
                ["DnsName"] = DnsName,
                ["IPAddress"] = IPAddress,
                ["IdentityServerHostnamePort"] = IdentityServerHostnamePort,
            };

            Directory.CreateDirectory(DirectoryName);
            var path = Path.Combine(DirectoryName, FileName);
            using (var zip = new ZipFile())
            {
                zip.Password = password;
                zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                zip.AddEntry(SettingsEntryName, Encoding.UTF8.GetBytes(settings.ToString()));
                zip.AddEntry(CertificateEntryName, certificate.Export(X509ContentType.Pfx, password));
                zip.AddEntry(RootCertificateEntryName, root.Export(X509ContentType.Cert));
                zip.Save(path);
            }

            log?.Invoke(LogLevel.Standard, "Created " + path);
            return ConfigurationFileResultEnum.Success;
        }

        private static X509Certificate2 FindRootCertificate(X509Certificate2 certificate)
        {
            using (var store = new X509Store(StoreName.Root, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadOnly);
                return store.Certificates.Cast<X509Certificate2>().FirstOrDefault(c => c.Subject == certificate.Issuer);
            }
        }

        private static bool IsAmsOrBisInstalled()
        {
            using (var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var ams = localMachine.OpenSubKey(AmsServerKey))
            using (var bis = localMachine.OpenSubKey(BisAccessEngineKey))
            {
                return ams != null || bis != null;
            }
        }

        private static string ToPlainText(SecureString value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var pointer = Marshal.SecureStringToGlobalAllocUnicode(value);
            try
            {
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }
}
