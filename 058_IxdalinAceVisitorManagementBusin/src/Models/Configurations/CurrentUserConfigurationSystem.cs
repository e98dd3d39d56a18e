/*
 * Two string-keyed maps of value pairs, one for visitor settings and one for role settings; both
 * start null.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Configurations
{
    public class CurrentUserConfigurationSystem
    {
        public Dictionary<string, ConfigurationSystemByGroup> VisitorConfigurationSystem { get; set; }

        public Dictionary<string, ConfigurationSystemByGroup> RoleConfigurationSystem { get; set; }
    }
}
