/*
 * Holds an access authorization's identifier, name, description and last update time as plain
 * settable properties.
 */
using System;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    public class AceAuthorization
    {
        public string AuthorizationID { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public DateTime LastUpdated { get; set; }
    }
}
