/*
 * Mobile access settings: a scope, a provider from MobileAccessBackendEnum and a backend string,
 * nested inside SettingsConfig.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig
{
    public class MobileAccessConfig
    {
        public string Scope { get; set; }
        public MobileAccessBackendEnum BackendProvider { get; set; }
        public string Backend { get; set; }
    }
}
