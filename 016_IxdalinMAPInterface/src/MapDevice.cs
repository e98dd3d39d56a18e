/*
 * Represents one device on a panel. It can be built from a name and SIID or from an XML node, and
 * it carries the owning panel, a refresh interval and a list of internal programs. Status
 * refreshes and resets go through the panel's queue connection, which is only exposed while the
 * panel reports itself connected. A refresh that fails with an invalid session key disconnects the
 * panel, and other failures are only logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Ixdalin.MAP.Communication;

namespace Ixdalin.MAP.Interface
{
    [Serializable]
    public class MapDevice : MapItem, IRefreshable
    {
        #region Fields

        private Panel _panel;

        private int _refreshTime = 0;
        private List<InternalProgram> _internalPrograms;

        #endregion


        #region Constructors

        public MapDevice(string name, string siid, Panel panel, int refreshTime = 0)
            : base(name, siid)
        {
            Panel = panel;
            RefreshTime = refreshTime;
            // The capacity of 14 only preallocates storage; the list starts empty.
            InternalPrograms = new List<InternalProgram>(14);
        }

        /// <summary>
        /// Name and Siid stay unset here, because the protected base constructor only initializes
        /// the logger and the state list.
        /// </summary>
        protected MapDevice(Panel panel, int refreshTime = 0)
        {
            Panel = panel;
            RefreshTime = refreshTime;
            InternalPrograms = new List<InternalProgram>(14);
        }

        public MapDevice(XmlNode deviceNode, Panel panel)
        {
            Panel = panel;
            // A missing "name" or "siid" attribute makes the indexer return null, so these lines
            // throw NullReferenceException.
            Name = deviceNode.Attributes["name"].Value;
            Siid = deviceNode.Attributes["siid"].Value;
            XmlAttribute activeRefrestTime = deviceNode.Attributes["refreshtime"];
            // The XML interval is only used when the panel has active refresh on; otherwise it is
            // 0. For example, refreshtime="5000" with ActiveRefresh false gives 0. A non-numeric
            // value throws FormatException.
            RefreshTime = ((Panel.ActiveRefresh) && (activeRefrestTime != null)) ? Convert.ToInt32(activeRefrestTime.Value) : 0;
            InternalPrograms = new List<InternalProgram>(14);
        }
        #endregion


        #region public property

        public Panel Panel
        {
            get
            {
                return _panel;
            }
            private set
            {
                _panel = value;
            }
        }

        /// <summary>
        /// Returns the queue connection from the panel
        /// </summary>
        public IQueueConnection Connection
        {
            get
            {
                // This is re-evaluated on every access, so callers reading it twice can see
                // different results if the panel disconnects in between.
                return (Panel == null || !Panel.Connected) ? null : Panel.QueueConnection;
            }
        }

        /// <summary>
        /// How often is the status of the device updated?
        /// </summary>
        public int RefreshTime
        {
            get
            {
                return _refreshTime;
            }
            set
            {
                _refreshTime = value;
            }
        }

        public string SessionKey
        {
            get
            {
                // Without a panel this yields an empty key rather than null.
                return (Panel != null) ? Panel.SessionKey : string.Empty;
            }
        }

        /// <summary>
        /// Internal programs that we want to be triggered when we refresh the device
        /// </summary>
        public List<InternalProgram> InternalPrograms
        {
            get
            {
                return _internalPrograms;
            }
            private set
            {
                _internalPrograms = value;
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Refresh the state of the device on the panel
        /// </summary>
        public virtual void RefreshState()
        {
            try
            {
                if (Connection != null)
                {
                    logger.DebugFormat("Requesting device state for {0}", Siid);
                    Connection.RequestDeviceStatus(Siid);
                }
                else
                {
                    logger.ErrorFormat("No connection available for refresh of internal program {0}", Siid);
                }
            }
            catch (ArgumentException ex)
            {
                try
                {
                    // The invalid-session case is detected only by this message text; other
                    // ArgumentExceptions are swallowed without logging.
                    if (ex.Message.Contains("Session key is invalid"))
                    {
                        logger.Error("Session key invalid, closing connection");
                        // A failure while disconnecting is caught and logged below, so
                        // RefreshState itself never throws.
                        Panel.Disconnect();
                    }
                }
                catch (Exception exe)
                {
                    logger.Error(exe.Message, exe);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message, ex);
            }
        }

        public virtual void Reset()
        {
            // The device is reset once in each area it belongs to. An empty list only logs a
            // message and sends nothing.
            List<string> areaSiids = Panel.GetAreaSiidsForDeviceSiid(Siid);
            if (areaSiids.Count > 0)
            {
                foreach (string area in areaSiids)
                {
                    Connection.Reset(area, Siid);
                    logger.DebugFormat("{0} {1} in area {2} resetted", GetType(), Siid, area);
                }
            }
            else
            {
                logger.DebugFormat("Device {0} has no area so reset won't work", Siid);
            }
        }

        #endregion
    }
}
