using System.Collections.Generic;
using log4net;

namespace Ixdalin.MAP.Interface.Test
{
    /// <summary>
    /// Connection test of a panel (setting "execute test"): after authentication every item of the panel
    /// is asked for its state, and each item is ticked off when its state arrives (the state machine
    /// calls RemoveItem); the test is logged as passed when every item has answered.
    /// </summary>
    public class TestConnection
    {
        private static readonly TestConnection Instance = new TestConnection();

        private readonly ILog logger = LogManager.GetLogger(typeof(TestConnection));
        private readonly Dictionary<Panel, List<MapDevice>> openItems = new Dictionary<Panel, List<MapDevice>>();
        private readonly object itemsLock = new object();

        private TestConnection()
        {
        }

        public static TestConnection GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// Starts the test of a panel: all its devices are waited for, and their states are requested.
        /// </summary>
        public void StartTest(Panel panel)
        {
            lock (itemsLock)
            {
                openItems[panel] = panel.AllDevices;
            }
            logger.InfoFormat("Connection test of panel {0} started with {1} items", panel.Siid, panel.AllDevices.Count);
            panel.Refresh(true);
        }

        /// <summary>
        /// Ticks off a device whose state arrived; logs the end of its panel's test when none is left.
        /// </summary>
        public void RemoveItem(MapDevice device)
        {
            lock (itemsLock)
            {
                List<MapDevice> items;
                if (device.Panel == null || !openItems.TryGetValue(device.Panel, out items) || !items.Remove(device))
                {
                    return;
                }
                logger.DebugFormat("Connection test of panel {0}: state of {1} received, {2} items left", device.Panel.Siid, device.Siid, items.Count);
                if (items.Count == 0)
                {
                    openItems.Remove(device.Panel);
                    logger.InfoFormat("Connection test of panel {0} passed: every item answered", device.Panel.Siid);
                }
            }
        }
    }
}
