/*
 * Carries a single backend URL as a plain settable string, with no validation.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess
{
    public class IxdalinBackendConfig
    {
        public string BackendUrl { get; set; }
    }
}
