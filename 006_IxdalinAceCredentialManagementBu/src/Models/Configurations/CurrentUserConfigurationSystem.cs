/*
 * Holds the current user's configuration as two string-keyed dictionaries, one for person-level
 * settings and one for role-level settings.
 */
using System.Collections.Generic;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Configurations
{
    public class CurrentUserConfigurationSystem
    {
        public Dictionary<string, ConfigurationSystemByGroup> PersonConfigurationSystem { get; set; }
        public Dictionary<string, ConfigurationSystemByGroup> RoleConfigurationSystem { get; set; }
    }
}
