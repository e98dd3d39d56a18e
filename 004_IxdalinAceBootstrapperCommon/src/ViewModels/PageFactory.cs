using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Ace.Bootstrapper.Common.Models;

namespace Ixdalin.Ace.Bootstrapper.Common.ViewModels
{
    /// <summary>
    /// Builds the wizard pages of a bundle and answers which kind of setup runs. A page is made
    /// when the bundle defines the engine variable the page fills in; the distributed pages when
    /// the bundle defines "IsDistributed" (set from the command line, e.g. IsDistributed=1).
    /// </summary>
    public static class PageFactory
    {
        public const string IsDistributedVariable = "IsDistributed";
        public const string IsDistributedAcsVariable = "IsDistributedACS";

        public static bool IsDistributed(BootstrapperModel model)
        {
            return IsTrue(model?.GetStringVariable(IsDistributedVariable));
        }

        public static bool IsDistributedACS(BootstrapperModel model)
        {
            return IsTrue(model?.GetStringVariable(IsDistributedAcsVariable));
        }

        public static bool IsDistributedMobileAccess(BootstrapperModel model)
        {
            return !IsDistributedACS(model);
        }

        /// <summary>
        /// The pages in wizard order, each for the bundle's first core package.
        /// </summary>
        public static List<InstallerPageBase> CreatePages(BootstrapperModel model, InstallerViewModel installerViewModel)
        {
            var coreIds = model.InstallStrategy?.InstallSpec?.CorePackageIds ?? Array.Empty<string>();
            var package = model.Packages.FirstOrDefault(p => coreIds.Contains(p.Id));
            var distributed = model.GetStringVariable(IsDistributedVariable) != null;

            var pages = new List<InstallerPageBase>();
            if (distributed)
            {
                pages.Add(new DistributedEnvPlacePage(package, model, installerViewModel));
                pages.Add(new DistributedACSInfoPage(package, model, installerViewModel));
                pages.Add(new DistributedMobileAccessSwitchMachinePage(package, model, installerViewModel));
                pages.Add(new DistributedMobileAccessUploadFilePage(package, model, installerViewModel));
            }

            if (model.GetStringVariable("InstallFolder") != null)
            {
                pages.Add(new CommonConfigPage(package, model, installerViewModel));
            }

            if (model.GetStringVariable("SqlServer") != null)
            {
                pages.Add(new SqlConfigPage(package, model, installerViewModel));
            }

            if (model.GetStringVariable("DMSNAME") != null)
            {
                pages.Add(new MacConfigPage(package, model, installerViewModel));
            }

            if (model.GetStringVariable("PluginInstallFolder") != null)
            {
                pages.Add(new XProtectPluginConfigPage(package, model, installerViewModel));
            }

            if (model.GetStringVariable("DnsName") != null)
            {
                pages.Add(new CertificatePage(package, model, installerViewModel));
            }

            if (distributed)
            {
                pages.Add(new DistributedACSCreateFilePage(package, model, installerViewModel));
                pages.Add(new DistributedACSSwitchMachinePage(package, model, installerViewModel));
                pages.Add(new DistributedACSCongratulationsPage(package, model, installerViewModel));
            }

            return pages;
        }

        private static bool IsTrue(string value)
        {
            return value != null
                && (value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase) || value.Equals("yes", StringComparison.OrdinalIgnoreCase));
        }
    }
}
