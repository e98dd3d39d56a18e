/*
 * Carries the backend URL and a front-channel URL as plain settable strings.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.MobileAccess;

public class IxdalinBackendConfig
{
    public string BackendUrl { get; set; }

    public string FrontChannelUrl { get; set; }
}
