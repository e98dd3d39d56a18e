/*
 * Holds mobile access settings: a scope, which backend provider to use, and the backend link.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AppConfig;

public class MobileAccessConfig
{
    public string Scope { get; set; }

    public MobileAccessBackendEnum BackendProvider { get; set; }

    /// <summary>
    /// Backend link
    /// </summary>
    public string Backend { get; set; }
}
