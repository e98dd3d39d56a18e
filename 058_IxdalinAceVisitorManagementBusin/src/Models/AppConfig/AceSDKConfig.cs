/*
 * Host and credentials for engine login; Login may overwrite Password at runtime.
 */
namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AppConfig;

public class AceSDKConfig
{
    public string Host { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
}
