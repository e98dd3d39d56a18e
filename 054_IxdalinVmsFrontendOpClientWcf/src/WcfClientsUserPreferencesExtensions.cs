/*
 * Adds a UserPreferences extension that returns an accessor typed for SerializableTimeZone over
 * the given preferences.
 */
using Ixdalin.HostApplication.Api;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf
{
    public static class WcfClientsUserPreferencesExtensions
    {
        public static UserPreferencesAccessor<SerializableTimeZone> OfTypeSerializableTimeZone(this UserPreferences p)
        {
            return new UserPreferencesAccessor<SerializableTimeZone>(p);
        }
    }
}
