// Event types shared by the VMS server and its clients, and their textual event-type ids.
using Ixdalin.Vms.Shared.WebServices.Contracts.EventsAndStates;

namespace Ixdalin.Vms.Shared.RemoteInterfaces.SharedEnums
{
    public enum SignalEventType
    {
        Unknown = 0,
        Motion = 1,
        VideoLoss = 2,
        ExternalData = 3,
        UserEvent = 4
    }

    public static class StateEnumTypesHelper
    {
        public static string StateEventType2EventTypeId(StateEventType stateEventType)
        {
            return "State." + stateEventType;
        }
    }

    public static class SignalEnumTypesHelper
    {
        public static string SignalEventType2EventTypeId(SignalEventType signalEventType)
        {
            return "Signal." + signalEventType;
        }
    }
}
