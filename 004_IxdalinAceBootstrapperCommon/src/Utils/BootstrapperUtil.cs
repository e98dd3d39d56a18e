using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ixdalin.Ace.Bootstrapper.Common.Exceptions;
using Ixdalin.Ace.Bootstrapper.Common.Models;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.Utils
{
    public static class BootstrapperUtil
    {
        private const string DataFileName = "BootstrapperApplicationData.xml";
        private static readonly XNamespace DataNamespace = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";

        /// <summary>
        /// Reads the bundle and its packages from the BootstrapperApplicationData.xml that the
        /// engine puts in the bootstrapper application's folder (the application base of its domain).
        /// </summary>
        public static Bundle ParseBootstrapperApplicationData()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataFileName);
            if (!File.Exists(path))
            {
                throw new AceBootstrapperException(AceBootstrapperErrorCode.InitializationFailed);
            }

            var root = XDocument.Load(path).Root;
            var bundleElement = root?.Element(DataNamespace + "WixBundleProperties");
            if (bundleElement == null)
            {
                throw new AceBootstrapperException(AceBootstrapperErrorCode.InitializationFailed);
            }

            var packages = root.Elements(DataNamespace + "WixPackageProperties")
                .Select(e => new Package
                {
                    Id = (string)e.Attribute("Package"),
                    DisplayName = (string)e.Attribute("DisplayName"),
                    IsPermanent = IsYes(e.Attribute("Permanent")),
                })
                .ToList();

            if (packages.Any(p => string.IsNullOrEmpty(p.Id)))
            {
                throw new AceBootstrapperException(AceBootstrapperErrorCode.BadPackage);
            }

            return new Bundle
            {
                ProductCode = (string)bundleElement.Attribute("Id"),
                UpgradeCode = (string)bundleElement.Attribute("UpgradeCode"),
                Name = (string)bundleElement.Attribute("DisplayName"),
                PerMachine = IsYes(bundleElement.Attribute("PerMachine")),
                LogVariable = (string)bundleElement.Attribute("LogPathVariable"),
                Packages = packages,
            };
        }

        /// <summary>
        /// True when a newer version of this bundle was detected, which is the case while the
        /// newer bundle removes this one as part of its upgrade.
        /// </summary>
        public static bool IsUpgrading(Bundle bundle)
        {
            return bundle?.RelatedBundle?.Operation == RelatedOperation.Downgrade;
        }

        private static bool IsYes(XAttribute attribute)
        {
            return string.Equals((string)attribute, "yes", StringComparison.OrdinalIgnoreCase);
        }
    }
}
