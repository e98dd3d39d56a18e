/*
 * Models one area of an alarm panel: it holds the siids of its devices, the devices read from XML,
 * the siids of child areas and a ready-to-arm state, and it is built either from explicit values
 * or from an XML node. Commands on the area as a whole (arm, disarm, watch mode, clearing events,
 * status requests) go straight to the inherited Connection with this area's Siid. Bypass, enable,
 * reset, walk test and point refresh instead resolve each entry of DeviceSiids through
 * Panel.GetDeviceBySiid and act on every device returned. DeviceSiids is never filled here, so
 * callers must set or fill it before those per-device methods do anything. RefreshState logs its
 * failures instead of rethrowing them, and disconnects the panel when the failure reports an
 * invalid session key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Interface.Enums;
using log4net;

namespace Ixdalin.MAP.Interface
{
    [Serializable]
    public class Area : MapDevice
    {
        #region Private Properties

        /// <summary>
        /// Siids that the per-device commands resolve through the panel; it starts empty and is
        /// only filled from outside the class.
        /// </summary>
        private List<string> deviceSiids;

        /// <summary>
        /// Devices built from the XML node's devices children; none of the command methods read
        /// this list.
        /// </summary>
        private List<MapDevice> childDevices;

        /// <summary>
        /// Starts empty in Initialize and is not read or filled anywhere in this class.
        /// </summary>
        private List<string> childAreaSiids;

        /// <summary>
        /// Set to None by Initialize and then overwritten by the value-based constructor; the XML
        /// constructor leaves it at None.
        /// </summary>
        private ReadyToArmStateType readyToArmState;

        /// <summary>
        /// IsControlPanelArea matches this text anywhere in the Siid, case-sensitively, not only as
        /// a prefix.
        /// </summary>
        private const string ControlPanelSiidPart = "ControlPanelArea";

        #endregion Private Properties Region

        #region Constructors

        /// <summary>
        /// Initialize runs first so the lists exist and the None default is in place before the
        /// given readyToArmState replaces it.
        /// </summary>
        public Area(string name, string siid,ReadyToArmStateType readyToArmState, Panel panel, int refreshTime)
            : base(name, siid, panel, refreshTime)
        {
            try
            {
                Initialize();
                ReadyToArmState = readyToArmState;
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the same exception with its original stack trace, so this
                // catch changes nothing for callers; the same holds for every catch that only
                // rethrows.
                throw;
            }
        }

        /// <summary>
        /// The base gets a refresh time of 0, which is corrected below once the attribute and the
        /// panel's ActiveRefresh flag are known; a missing name or siid attribute makes the indexer
        /// return null and the .Value access throw.
        /// </summary>
        public Area(XmlNode areaNode, Panel panel)
            : base(panel, 0)
        {
            try
            {
                Initialize();

                this.Name = areaNode.Attributes["name"].Value;
                this.Siid = areaNode.Attributes["siid"].Value;
                var refreshTimeNode = areaNode.Attributes["refreshtime"];

                // For example, with ActiveRefresh true and refreshtime="30" the result is 30; with
                // ActiveRefresh false, or no refreshtime attribute, it is 0; a non-numeric value
                // makes Convert.ToInt32 throw a FormatException.
                this.RefreshTime = this.Panel.ActiveRefresh && refreshTimeNode != null ? Convert.ToInt32(refreshTimeNode.Value) : 0;

                // Each element under a devices child becomes a MapDevice appended to ChildDevices,
                // which Initialize must already have created; with no devices element the node
                // list is empty and nothing is added.
                areaNode.SelectNodes("devices/*")
                        .Cast<XmlNode>()
                        .Select(deviceNode => new MapDevice(deviceNode, panel))
                        .ToList()
                        .ForEach(childDevice => ChildDevices.Add(childDevice));

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the logger, adds the seven states this area accepts to the inherited allowedStates
        /// collection, and creates empty lists; both constructors call it exactly once, before
        /// anything else touches these members.
        /// </summary>
        private void Initialize()
        {
            try
            {
                logger = LogManager.GetLogger(typeof(Area));

                allowedStates.Add(StateType.WalkTest);
                allowedStates.Add(StateType.Armed);
                allowedStates.Add(StateType.Disarmed);
                allowedStates.Add(StateType.InstallerMode);
                allowedStates.Add(StateType.Normal);
                allowedStates.Add(StateType.FireExternal);
                allowedStates.Add(StateType.Trouble);

                DeviceSiids = new List<string>();
                ChildDevices = new List<MapDevice>();
                ChildAreaSiids = new List<string>();
                ReadyToArmState = ReadyToArmStateType.None;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion Constructors

        #region Public Properties


        /// <summary>
        /// The setter stores the caller's list itself, so later changes to that list are seen by
        /// the area and the reverse.
        /// </summary>
        public List<string> DeviceSiids
        {
            get
            {
                try
                {
                    return deviceSiids;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    deviceSiids = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public List<MapDevice> ChildDevices
        {
            get
            {
                try
                {
                    return childDevices;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    childDevices = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        public List<string> ChildAreaSiids
        {
            get
            {
                try
                {
                    return childAreaSiids;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    childAreaSiids = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Virtual and assigned from the constructors, so an override's setter runs before a
        /// derived class's constructor body.
        /// </summary>
        public virtual ReadyToArmStateType ReadyToArmState
        {
            get
            {
                try
                {
                    return readyToArmState;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    readyToArmState = value;
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Throws NullReferenceException if Siid is null.
        /// </summary>
        public bool IsControlPanelArea
        {
            get
            {
                try
                {
                    return this.Siid.Contains(ControlPanelSiidPart);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        #endregion Public Properties Region

        #region Public Methods

        /// <summary>
        /// Sends a full arm for this area only; Disarm uses the same Connection.Arm call with the
        /// Disarmed condition.
        /// </summary>
        public void Arm()
        {
            try
            {
                Connection.Arm(ArmConditionTypes.Full, this.Siid);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Disarm()
        {
            try
            {
                Connection.Arm(ArmConditionTypes.Disarmed, this.Siid);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// GetDeviceBySiid yields a collection per siid, which SelectMany flattens, so one siid can
        /// produce several devices; ToList gathers them all before any is bypassed. The three type
        /// checks are separate ifs, so every one that matches runs, and devices of none of these
        /// types are skipped.
        /// </summary>
        public void Bypass()
        {
            try
            {
                this.DeviceSiids.Select(siid => this.Panel.GetDeviceBySiid(siid))
                                .SelectMany(devices => devices)
                                .ToList()
                                .ForEach(device =>
                                             {
                                                 if (device is Point)
                                                     ((Point)device).Bypass();
                                                 if (device is Output)
                                                     ((Output)device).Bypass();
                                                 if (device is SystemDevice)
                                                     ((SystemDevice)device).Bypass();

                                             });

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Resolves devices the same way as Bypass and reverses it for each Point, Output or
        /// SystemDevice found.
        /// </summary>
        public void UnBypass()
        {
            try
            {
                this.DeviceSiids.Select(siid => this.Panel.GetDeviceBySiid(siid))
                                .SelectMany(devices => devices)
                                .ToList()
                                .ForEach(device =>
                                             {
                                                 if (device is Point)
                                                     ((Point)device).UnBypass();
                                                 if (device is Output)
                                                     ((Output)device).UnBypass();
                                                 if (device is SystemDevice)
                                                     ((SystemDevice)device).UnBypass();
                                             });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike Bypass, these checks form an else-if chain, so only the first matching type's
        /// Enable runs, with Point checked first.
        /// </summary>
        public void Enable()
        {
            try
            {
                this.DeviceSiids.Select(siid => this.Panel.GetDeviceBySiid(siid))
                                .SelectMany(devices => devices)
                                .ToList()
                                .ForEach(device =>
                                             {
                                                 if (device is Point)
                                                     ((Point)device).Enable();
                                                 else if (device is Output)
                                                     ((Output)device).Enable();
                                                 else if (device is SystemDevice)
                                                     ((SystemDevice)device).Enable();

                                             });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Same resolution as Bypass, with independent type checks, calling Disable on each match.
        /// </summary>
        public void Disable()
        {
            try
            {
                this.DeviceSiids.Select(siid => this.Panel.GetDeviceBySiid(siid))
                                .SelectMany(devices => devices)
                                .ToList()
                                .ForEach(device =>
                                             {
                                                 if (device is Point)
                                                     ((Point)device).Disable();
                                                 if (device is Output)
                                                     ((Output)device).Disable();
                                                 if (device is SystemDevice)
                                                     ((SystemDevice)device).Disable();
                                             });
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Asks the panel to clear the event memory for this area's Siid only.
        /// </summary>
        public void ClearEvents()
        {
            try
            {
                this.Connection.RequestClearEventMemory(this.Siid);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The local list hides the field of the same name, so the device lookup below goes through
        /// the DeviceSiids property. The result holds the Siid of each device after its Reset call,
        /// in lookup order, and is empty when no devices resolve. If one Reset throws, the
        /// exception propagates and the list built so far is lost.
        /// </summary>
        public List<string> Reset()
        {
            List<string> deviceSiids = null;
            try
            {
                deviceSiids = new List<string>();

                logger.DebugFormat("Resetting area {0}", this.Siid);

                this.DeviceSiids.Select(siid => this.Panel.GetDeviceBySiid(siid))
                                .SelectMany(devices => devices)
                                .ToList()
                                .ForEach(device =>
                                         {
                                             device.Reset();
                                             deviceSiids.Add(device.Siid);
                                         });
            }
            catch (Exception ex)
            {
                throw;
            }
            return deviceSiids;
        }

        /// <summary>
        /// Requests are sent in a fixed order: area status, then each device's refresh when
        /// refreshPoints is true, then block status and bypass status. Without a connection it only
        /// logs an error.
        /// </summary>
        public void RefreshState(bool refreshPoints)
        {
            try
            {
                try
                {
                    if (this.Connection != null)
                    {
                        logger.DebugFormat("RefreshingState for area {0}", this.Siid);

                        // refresh area state
                        logger.DebugFormat("Requesting AreaStatus for area {0}", this.Siid);
                        this.Connection.RequestAreaStatus(this.Siid);

                        if (refreshPoints)
                        {
                            // refresh point state
                            this.DeviceSiids.Select(siid => this.Panel.GetDeviceBySiid(siid))
                                            .SelectMany(devices => devices)
                                            .ToList()
                                            .ForEach(device => device.RefreshState());
                        }


                        logger.DebugFormat("Requesting BlockStatus for area {0}", this.Siid);
                        this.Connection.RequestBlockStatus(this.Siid);

                        logger.DebugFormat("Requesting BypassStatus for area {0}", this.Siid);
                        this.Connection.RequestBypassStatus(this.Siid);

                    }
                    else
                    {
                        logger.ErrorFormat("No connection existing to execute RefreshStateMethod on Area  {0}", this.Siid);
                    }
                }
                catch (ArgumentException ae)
                {
                    try
                    {
                        // Only an ArgumentException whose message contains this text disconnects
                        // the panel; any other ArgumentException ends here without being logged.
                        if (ae.Message.Contains("Session key is invalid"))
                        {
                            logger.Error("Session key invalid, closing connection");
                            this.Panel.Disconnect();
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.Message, ex);
                    }
                }
                catch (Exception ex)
                {
                    // Other failures are logged and not rethrown, so the caller cannot tell that
                    // the refresh did not complete.
                    logger.Error(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void WalkTestOn()
        {
            try
            {
                // walktest on => all inputs, which are not tamper or arming should be set (only possible when all tamper/arming were set manually before)
                this.DeviceSiids.Select(siid => this.Panel.GetDeviceBySiid(siid))
                                .SelectMany(devices => devices)
                                .OfType<Point>()
                                .Where(point => point.PointType != PointType.Tamper && point.PointType != PointType.ArmingDevice)
                                .ToList()
                                .ForEach(point => point.WalkTestOn());
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the same filter as WalkTestOn, so the same points that were switched on are
        /// switched off.
        /// </summary>
        public void WalkTestOff()
        {
            try
            {
                this.DeviceSiids.Select(siid => this.Panel.GetDeviceBySiid(siid))
                                .SelectMany(devices => devices)
                                .OfType<Point>()
                                .Where(point => point.PointType != PointType.Tamper && point.PointType != PointType.ArmingDevice)
                                .ToList()
                                .ForEach(point => point.WalkTestOff());
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Turns watch mode on for this area through the connection; WatchModeOff sends the Off
        /// condition with the same Siid.
        /// </summary>
        public void WatchModeOn()
        {
            try
            {
                this.Connection.WatchMode(OnOffConditionTypes.On, this.Siid);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void WatchModeOff()
        {
            try
            {
                this.Connection.WatchMode(OnOffConditionTypes.Off, this.Siid);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends only the block-status request that RefreshState also sends; the panel's reply is
        /// not handled in this method.
        /// </summary>
        public void RequestBlockStatus()
        {
            try
            {
                this.Connection.RequestBlockStatus(this.Siid);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends only the bypass-status request that RefreshState also sends.
        /// </summary>
        public void RequestBypassStatus()
        {
            try
            {
                this.Connection.RequestBypassStatus(this.Siid);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Pending-alarm status is not part of RefreshState, so this is the only path in this class
        /// that requests it.
        /// </summary>
        public void RequestPendingAlarmStatus()
        {
            try
            {
                this.Connection.RequestPendingAlarmStatus(this.Siid);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion Public Methods Region
    }
}
