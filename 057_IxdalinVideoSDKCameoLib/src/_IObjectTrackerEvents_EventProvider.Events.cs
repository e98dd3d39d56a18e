namespace Ixdalin.VideoSDK.CameoLib
{
    /// <summary>
    /// The events of _IObjectTrackerEvents_Event, each handed to the provider's add_/remove_ pair.
    /// </summary>
    internal sealed partial class _IObjectTrackerEvents_EventProvider
    {
        event _IObjectTrackerEvents_ObjectTrackedEventHandler _IObjectTrackerEvents_Event.ObjectTracked
        {
            add { this.add_ObjectTracked(value); }
            remove { this.remove_ObjectTracked(value); }
        }

        event _IObjectTrackerEvents_ObjectUntrackedEventHandler _IObjectTrackerEvents_Event.ObjectUntracked
        {
            add { this.add_ObjectUntracked(value); }
            remove { this.remove_ObjectUntracked(value); }
        }

        event _IObjectTrackerEvents_ObjectLostEventHandler _IObjectTrackerEvents_Event.ObjectLost
        {
            add { this.add_ObjectLost(value); }
            remove { this.remove_ObjectLost(value); }
        }
    }
}
