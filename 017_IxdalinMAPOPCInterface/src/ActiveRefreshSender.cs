/*
 * Runs periodic state refreshes for one panel's devices on thread-pool timers. Start sets Running
 * and creates one System.Threading.Timer per device with a non-zero RefreshTime, keyed by Siid.
 * Each tick calls CallRefresh, which refreshes the item only while its panel reports Connected.
 * Stop clears Running and disposes the timers for the same device set. Only Start and Stop touch
 * the timer dictionary; CallRefresh runs on timer threads and uses its state argument, the logger
 * and opcPanel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;
using Ixdalin.MAP.Interface;
using Ixdalin.Utilities.Base;

namespace Ixdalin.MAP.OPC.Interface
{
    [HandleException(typeof(Exception), false)]
    public class ActiveRefreshSender
    {
        private readonly ILog logger;
        public bool Running { get; private set; }
        private readonly Random random;
        private readonly OPCPanel opcPanel;

        /// <summary>
        /// Maps a device Siid to its timer, one timer per Siid, so a repeated Start or a duplicate
        /// Siid adds no second timer.
        /// </summary>
        private readonly Dictionary<string, Timer> refreshTimers;

        public ActiveRefreshSender(OPCPanel panel)
        {
            logger = LogManager.GetLogger(typeof(ActiveRefreshSender));
            logger.Debug("Loading ActiveRefreshSender");
            refreshTimers = new Dictionary<string, Timer>();
            opcPanel = panel;
            Running = false;
            random = new Random();
            logger.Debug("Loaded ActiveRefreshSender");
        }

        public void Start()
        {
            logger.DebugFormat("Starting ActiveRefreshSender for panel {0}", opcPanel.Siid);
            Running = true;
            ActivateTimer();
        }

        public void Stop()
        {
            logger.DebugFormat("Stopping ActiveRefreshSender for panel {0}", opcPanel.Siid);
            Running = false;
            DeactivateTimer();
        }

        #region Timer handling
        private void ActivateTimer()
        {
            /* Get all Areas and Devices which have active refresh enabled */
            var deviceList = opcPanel.AllDevices.Where(device => device.RefreshTime != 0);

            foreach (var device in deviceList)
            {
                AddRefreshTimerForDevice(device);
            }
        }
        
        private void AddRefreshTimerForDevice(MapDevice device)
        {
            var siid = device.Siid;
            if (refreshTimers.ContainsKey(siid))
            {
                logger.DebugFormat("Device with siid {0} has already a timer", siid);
                return;
            }

            var log = "Added active refresh timer for device {0} with time {1}";
            // Gives a start delay in whole seconds from 0 to 19 s, since Next(20) returns 0..19.
            // For example, 7 gives 7000 ms. Timers created together therefore don't all fire at
            // once; after the first tick each fires every RefreshTime milliseconds.
            var startDelay = random.Next(20) * 1000;
            // The device is the timer state, so CallRefresh receives it. A negative RefreshTime
            // other than -1 makes the Timer constructor throw ArgumentOutOfRangeException.
            var refreshTimer = new Timer(CallRefresh, device, startDelay, device.RefreshTime);
            refreshTimers.Add(siid, refreshTimer);

            log = string.Format(log, siid, device.RefreshTime); 
            logger.Debug(log);
        }

        private void CallRefresh(object state)
        {
            var panelConnected = false;

            if(state is OPCPanel)
            {
                var panel = (OPCPanel) state;
                panelConnected = panel.Connected;
            }
            else if(state is MapDevice)
            {
                var device = (MapDevice) state;
                panelConnected = device.Panel.Connected;
            }

            if (panelConnected)
            {
                // Areas are tested before the general MapDevice case, so they get
                // RefreshState(false) rather than RefreshState().
                if (state is OPCPanel)
                {
                    var panel = (OPCPanel) state;
                    panel.Refresh(false);
                }
                else if (state is OPCArea)
                {
                    var area = (OPCArea) state;
                    area.RefreshState(false);
                }
                else if (state is MapDevice)
                {
                    var device = (MapDevice) state;
                    device.RefreshState();
                }

                logger.DebugFormat("Actively refreshing device {0} in panel {1}", ((MapItem)state).Siid, opcPanel.Siid);
            }
            else
            {
                logger.DebugFormat("Not refreshing actively because panel {0} of device {1} not connected", opcPanel.Siid, ((MapItem)state).Siid);
            }
        }

        private void DeactivateTimer()
        {
            /* Get all Areas and Devices which have active refresh enabled */
            var deviceList = opcPanel.AllDevices.Where(device => device.RefreshTime != 0);

            foreach (var device in deviceList)
            {
                RemoveRefreshTimerForDevice(device);
            }
        }

        private void RemoveRefreshTimerForDevice(MapDevice device)
        {
            var siid = device.Siid;
            if(refreshTimers.ContainsKey(siid))
            {
                // Dispose stops further ticks, but a callback already running on a timer thread
                // can still finish after Stop returns. Siids without a timer are skipped, so a
                // repeated Stop does nothing more.
                refreshTimers[siid].Dispose();
                refreshTimers.Remove(siid);
            }
        }
        #endregion
    }
}
