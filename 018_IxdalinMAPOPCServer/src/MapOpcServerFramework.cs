/*
 * Runs the MAP panels inside an OPC server framework base class, which calls the overrides to set
 * the server up and run it. CreateDetectorTypes builds the detector types and loads their commands
 * from XML. CreateItems loads the panels and builds their items from those types. CreateEventSpace
 * then hands one shared state handler to every panel and device, so the three must run in that
 * order. OnStart queues a background loop that connects panels, refreshes each once per
 * connection, counts failed passes and sets or clears a shared error item. OnStop ends that loop
 * and disconnects the panels, and client commands go to a CommandHandler chosen by the panel part
 * of the item name.
 */
using Ixdalin.MAP.Interface;
using Ixdalin.MAP.Interface.Config;
using Ixdalin.MAP.Interface.Enums;
using Ixdalin.MAP.OPC.Interface;
using Ixdalin.MAP.OPC.Server.Config;
using log4net;
using log4net.Config;
using OpcServerFramework;
using OpcServerFrameworkImpl;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Ixdalin.Utilities.LicenseKeyChecker.Interface;
using Ixdalin.Utilities.LicenseKeyChecker.Implementations;
using System.Xml;
using System.Configuration;

namespace Ixdalin.MAP.OPC.Server
{
    /// <summary>
    /// Framework callbacks and the background poll loop share the panels list, the reconnect
    /// counters and the stop flag.
    /// </summary>
    public class MapOpcServerFramework : OpcServerFrameworkBase
    {
        #region Private Members

        /// <summary>
        /// Wait some seconds after connection to initialise refresh
        /// </summary>
        private const int InitialSleeptime = 10000;

        /// <summary>
        /// Number of maximum panel reconnects
        /// </summary>
        private readonly int maxReconnects;

        /// <summary>
        /// Dictionary for storing a counter of the reconnects for each panel
        /// </summary>
        private readonly Dictionary<string, int> panelReconnectCounter;

        /// <summary>
        /// Logger to log information
        /// </summary>
        private readonly ILog logger;

        /// <summary>
        /// handler for dynamic items
        /// </summary>
        private readonly CommandHandler commandHandler;

        /// <summary>
        /// definitions from DOpcServerFramework
        /// </summary>
        private readonly IOpcServerFrameworkDefinitions definitions;

        /// <summary>
        /// Timer to demonstration runtime
        /// </summary>
        private readonly Timer demoModeTimer;

        /// <summary>
        /// Handler for panel and device state changes
        /// </summary>
        private StateChangedHandler stateChangedHandler;

        /// <summary>
        /// Error item, which should be set when all panels are disconnected
        /// </summary>
        private ICombiLeaf errorItem;

        /// <summary>
        /// Stops the panel poll thread
        /// </summary>
        private bool stopThread;

        /// <summary>
        /// Dictionary with all detector types
        /// </summary>
        private Dictionary<string, IDetectorType> detectorTypes;

        /// <summary>
        /// category for basic category
        /// </summary>
        private IAeCategory category;

        /// <summary>
        /// list of all panels
        /// </summary>
        private List<OPCPanel> panels;

        #endregion Private Members

        #region lock objects

        /// <summary>
        /// Taken around each initial Connect and around each panel's status handling in
        /// PollConnections, so only one panel is worked on at a time.
        /// </summary>
        private readonly object panelLocker;

        #endregion lock objects

        /// <summary>
        /// Constructor for MapOpcServerFramework
        /// </summary>
        ///
        public MapOpcServerFramework()
        {
            // definition
            definitions = new OpcServerFrameworkDefinitions();
            panelLocker = new object();
            // The log4net configuration is read from the application's own .config file and
            // watched, so edits to it take effect while the server runs.
            try
            {
                // configure log4net
                XmlConfigurator.ConfigureAndWatch(new FileInfo(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile));
                logger = LogManager.GetLogger(typeof(MapOpcServerFramework));
                logger.InfoFormat("Starting MAPOPCServer Console verion: {0}", Assembly.GetExecutingAssembly().GetName().Version);
                logger.Info("Instantiating and starting OPCServer");

                // Filled in PollConnections with one zero entry per panel Siid; OnCommandReceived
                // also passes this same dictionary to the command handler.
                panelReconnectCounter = new Dictionary<string, int>();
                // A value below 1 turns off the reconnect limit in the poll loop's panel filter.
                maxReconnects = Settings.Instance.MaxNumberOfReconnects;
                stopThread = false;
                commandHandler = new CommandHandler();
                // Created with no due time, so it does not fire until CheckLicenseKey calls
                // Change; it invokes the OnStop(object) overload.
                demoModeTimer = new Timer(OnStop);
            }
            catch (Exception e)
            {
                logger.Error(e.Message, e);
                throw;
            }
        }


        /// <summary>
        /// method to create all detector types
        /// </summary>
        public override void CreateDetectorTypes()
        {
            //// create detectortypes
            detectorTypes = new Dictionary<string, IDetectorType>
            {
                { "panel", CmdItem.CreateNewDetectorType("Panel") },
                { "area", CmdItem.CreateNewDetectorType("Area") },
                { "point", CmdItem.CreateNewDetectorType("Point") },
                { "systemdevice", CmdItem.CreateNewDetectorType("System device") },
                { "output", CmdItem.CreateNewDetectorType("Output") },
                { "internalprogram", CmdItem.CreateNewDetectorType("Internal program") },
                { "generaldetector", CmdItem.CreateNewDetectorType("GeneralDetector") }
            };

            //// create all command from xml file
            using (var loader = new CommandLoader())
            {
                // Only command elements whose tag names match these keys ("panel", "area", "point"
                // ...) get commands; elements with other names are skipped.
                loader.LoadCommands(detectorTypes);
            }

            // The command handler receives the same dictionary instance, so it sees the commands
            // that were just attached.
            commandHandler.DetectorTypes = detectorTypes;
        }

        /// <summary>
        /// method to create the event space
        /// </summary>
        public override void CreateEventSpace()
        {
            // Reads panels, so CreateItems must already have loaded them; with no panels loaded
            // the foreach below throws.
            logger.Debug("Creating category");
            //// create event space
            category = CreateNewCategory("Basic Category");

            //// Create EventSpaceHandler for callback function
            stateChangedHandler = new StateChangedHandler(category);
            // Every state change reported through the handler ends up as a string written to the
            // DA item named by the node.
            stateChangedHandler.OnHandleStateChangeEvent += OnHandleStateChangeEvent;

            //// Add new StateChangedHandler to Panel and all Devices
            foreach (var panel in panels)
            {
                logger.DebugFormat("Adding state changed handler to panel {0} and its devices", panel.Siid);
                // One handler instance is shared by all panels and devices, so every state change
                // flows through the same category and event.
                panel.StateChangedHandler = stateChangedHandler;
                foreach (var device in panel.Devices)
                {
                    device.StateChangedHandler = stateChangedHandler;
                }
            }

            logger.Debug("Created EventSpace");
        }

        /// <summary>
        /// Writes the state text into the DA item whose address is the node's qualified name, then
        /// logs it.
        /// </summary>
        private void OnHandleStateChangeEvent(object sender, ICombiLeaf node, string stateTypeString)
        {
            WriteStringToDaItem(node.QualifiedName, stateTypeString);
            logger.DebugFormat("Perform HandleStateChange for DA: node.QualifiedName: {0}, stateMapper.GetStateNumber(stateType).ToString() {1} ", node.QualifiedName, stateTypeString);
        }

        /// <summary>
        /// method to create all items
        /// </summary>
        public override void CreateItems()
        {
            //// create and initialise panels
            using (var loader = new PanelLoader())
            {
                logger.Debug("Loading panels");
                // This list is later used by CreateEventSpace, OnCommandReceived, PollConnections
                // and DisconnectPanels.
                panels = loader.LoadAllPanels();
                foreach (var panel in panels)
                {
                    // Builds each panel's item tree under the root node using detectorTypes, so
                    // CreateDetectorTypes must have run first.
                    panel.OPCInit(CombiNode, detectorTypes);
                }
            }

            logger.Debug("Creating error item");
            // The error item is a leaf on the root node whose name and description are both "Error
            // item"; the poll loop switches it between PL and PE.
            errorItem = CombiNode.CreateNewLeaf(CmdItem.ErrorDetectorType, GetErrorDetectorTypeName(), Hierarchy.Object);
            errorItem.Description = GetErrorDetectorTypeName();
        }

        /// <summary>
        /// method to get the definition
        /// </summary>
        /// <returns>Definisions from DOpcServerFramework</returns>
        public override IOpcServerFrameworkDefinitions GetDefinitions()
        {
            // Returns the instance created in the constructor, so every caller gets the same
            // object.
            return definitions;
        }

        /// <summary>
        /// method to get the name of the error item
        /// </summary>
        /// <returns>ErrorItem</returns>
        public override string GetErrorDetectorTypeName()
        {
            // Also used as the error leaf's name in CreateItems, so changing it renames that item.
            return "Error item";
        }

        /// <summary>
        /// callback method for command received
        /// </summary>
        /// <param name="address">address of the state changed leaf</param>
        /// <param name="command"> command to execute</param>
        public override void OnCommandReceived(ICombiItem address, ICommand command)
        {
            logger.DebugFormat("Command to execute: {0}", command.Name);

            // The panel name is taken as the text before the first dot, so "Panel1.Area2" gives
            // "Panel1". A name with no dot is used whole as the panel name.
            var dotIndex = address.QualifiedName.IndexOf(".", StringComparison.Ordinal);
            var panelName = dotIndex < 0 ? address.QualifiedName : address.QualifiedName.Substring(0, dotIndex);
            // Panels are matched by Name here, while the counters elsewhere are keyed by Siid; if
            // no name matches, panel is null and is still passed on.
            var panel = panels.FirstOrDefault(panel => panel.Name == panelName);

            //// pass hidden reconnectcounter to handler
            commandHandler.PanelReconnectCounter = panelReconnectCounter;

            // The counter dictionary is reassigned before every command, but it is always the same
            // reference, so the handler sees live counts.
            commandHandler.HandleCommand(command, address, panel);
        }

        /// <summary>
        /// method to test
        /// </summary>
        /// <returns>765358 if data access is used else 0</returns>
        public override int Test()
        {
            var result = 0;
            // The result depends only on the UseDA setting and is logged before it is returned.
            if (Settings.Instance.UseDA)
                result = 765358;

            logger.DebugFormat("Test method called with result {0}", result);
            return result;
        }

        /// <summary>
        /// method to set the state types (here by starting the callback thread)
        /// </summary>
        public override void OnStart()
        {
            logger.Debug("OnStart method of OPC Server called");

            // The poll loop runs on a thread-pool thread, so OnStart returns at once and the
            // license check runs while panels are connecting.
            ThreadPool.QueueUserWorkItem(PollConnections);

            // A missing or unreadable config file throws out of OnStart here, after the poll loop
            // has already been queued.
            CheckLicenseKey();
        }

        /// <summary>
        /// method to set the state types (here by stopping the device thread)
        /// </summary>
        public override void OnStop()
        {
            logger.Debug("OnStop method of OPC Server called");
            // The loop tests this flag only at the top of each pass, so it can finish a pass and a
            // poll-interval sleep first; if set during the initial 10 s wait, no pass runs at all.
            stopThread = true;

            //Disconnect all panels to remove authentication
            DisconnectPanels();

            logger.Debug("OnStop finished");
        }

        /// <summary>
        /// Reads the license key from the same XML file that CommandLoader uses, and arms the
        /// shutdown timer when the key is rejected.
        /// </summary>
        private void CheckLicenseKey()
        {
            using (ILicenseKeyChecker _licenseKeyChecker = new SimpleLicenseKeyChecker())
            {
                string opcConfigPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string licenseKey = string.Empty;

                //decide whether to use path from configuration or to combine with complete path
                string opcConfig = ConfigurationManager.AppSettings["startParameters"];
                // A bare file name such as "mapopc.xml" has no directory part and is joined to the
                // assembly folder; "config\mapopc.xml" has the directory "config" and is used as
                // given, relative to the current directory.
                if (string.IsNullOrEmpty(Path.GetDirectoryName(opcConfig)))
                {
                    opcConfigPath = Path.Combine(opcConfigPath, opcConfig);
                }
                else
                {
                    opcConfigPath = opcConfig;
                }

                var xmlDoc = new XmlDocument();
                xmlDoc.Load(opcConfigPath);

                logger.DebugFormat("Getting infos from doc {0}", opcConfigPath);

                var xmlKeyNode = xmlDoc.SelectSingleNode("mapopc/license/key");
                // Without a mapopc/license/key node the key stays string.Empty and is checked as
                // such.
                if (xmlKeyNode != null)
                {
                    logger.Debug("KeyNode is not null taking its value");
                    licenseKey = xmlKeyNode.InnerText;
                }

                if (!_licenseKeyChecker.CheckLicenseKey(licenseKey))
                {
                    logger.Info("Runtime timer activated because of invalid or missing license");
                    // 90 × 60000 = 5,400,000 ms; the infinite period makes the timer fire only
                    // once.
                    demoModeTimer.Change(90 * 60000, Timeout.Infinite); //shutdown after 90 min
                }
            }
        }

        /// <summary>
        /// Timer callback, run on a timer thread; it performs the same shutdown as the framework's
        /// OnStop.
        /// </summary>
        private void OnStop(object obj)
        {
            logger.Info("Stopping Ixdalin MAP OPC Server because of invalid or missing license.");

            OnStop();
        }

        /// <summary>
        /// method to connect to panels and pole for the connection states
        /// </summary>
        /// <param name="obj">dummy object to get the right syntax for creating threads</param>
        private void PollConnections(object obj)
        {
            // Any exception that reaches the outer catch ends polling for good and is only logged;
            // exceptions from a single panel are caught inside so the loop goes on.
            try
            {
                if (panels != null)
                {
                    //// start connection to panels
                    foreach (var panel in panels)
                    {
                        try
                        {
                            lock (panelLocker)
                            {
                                // A failed connect is logged and the loop moves on to the next
                                // panel; later reconnects happen in the poll loop.
                                panel.Connect();
                            }

                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex.Message, ex);
                        }
                    }

                    // Passed to Thread.Sleep, so the setting is in milliseconds.
                    var pollTime = Settings.Instance.ConnectionPollingTime;

                    //// wait 10 seconds for panel connection established
                    Thread.Sleep(InitialSleeptime);

                    // Holds the Siids of panels seen disconnected and not yet seen connected and
                    // authenticated again.
                    var disconnectedPanels = new List<string>();

                    //// initialize dictionary with panels first refresh flag
                    var panelsFirstRefresh = new Dictionary<string, bool>();
                    // The Where runs lazily, so a later panel with a Siid already added is
                    // skipped; without that, the Add calls would throw on a duplicate key.
                    foreach (var opcPanel in panels.Where(opcPanel => !panelsFirstRefresh.ContainsKey(opcPanel.Siid)))
                    {
                        panelsFirstRefresh.Add(opcPanel.Siid, true);
                        panelReconnectCounter.Add(opcPanel.Siid, 0);
                    }

                    logger.DebugFormat("StopThread: {0}", stopThread);
                    // ignoreErrorCounter counts consecutive passes with every panel down; errorSet
                    // and noErrorSet make the error item change only on a transition, and both
                    // start false so the first pass always writes one state.
                    var ignoreErrorCounter = 0;
                    bool errorSet = false;
                    bool noErrorSet = false;
                    var ignoreValue = Settings.Instance.IgnoreValue;
                    logger.DebugFormat("Ignoring disconnection of panels for {0} times", ignoreValue);
                    while (!stopThread)
                    {
                        // With maxReconnects at 3, a panel that fails three passes in a row
                        // reaches counter 3 and is skipped from then on; this loop only resets the
                        // counter inside the skipped body.
                        foreach (var opcPanel in panels.Where(opcPanel => maxReconnects < 1 || panelReconnectCounter[opcPanel.Siid] < maxReconnects))
                        {
                            lock (panelLocker)
                            {
                                try
                                {
                                    logger.DebugFormat("OPC panel {0} info Connected {1} and authenticated {2}", opcPanel.Siid, opcPanel.Connected, opcPanel.Authenticated);
                                    if (opcPanel.Connected && opcPanel.Authenticated)
                                    {
                                        // The one-time refresh runs once per connection; the two
                                        // other branches set this flag to true again.
                                        if (panelsFirstRefresh[opcPanel.Siid])
                                        {
                                            logger.DebugFormat("Setting connection and panel state to PE for panel {0}", opcPanel.Siid);
                                            opcPanel.ConnectionState = StateType.PE;
                                            opcPanel.State = StateType.PE;

                                            // refresh panel once after connection
                                            if (!Settings.Instance.ExecuteTest)
                                            {
                                                logger.DebugFormat("Refreshing panel {0}", opcPanel.Siid);
                                                // After the refresh, the bypass and blocked request
                                                // (optional) and the pending alarm request follow;
                                                // the flag is then cleared so they are not repeated.
                                                opcPanel.Refresh(true);

                                                if (Settings.Instance.UseSingleRequestForPanelState)
                                                {
                                                    opcPanel.RequestBypassAndBlockedStatus();
                                                }

                                                opcPanel.RequestPendingAlarmStatus();

                                                panelsFirstRefresh[opcPanel.Siid] = false;

                                                // after refresh set times for panel heartbeat (keep-alive)
                                                opcPanel.SetHeartbeatTimes(Settings.Instance.HeartbeatInterval, Settings.Instance.HeartbeatTimeout, Settings.Instance.HeartbeatPeriod);
                                                // The active refresh sender starts only after the
                                                // heartbeat times are set, and only on the first
                                                // pass of a connection.
                                                if (opcPanel.ActiveRefresh)
                                                {
                                                    opcPanel.ActiveRefreshSender.Start();
                                                }
                                            }
                                            else
                                            {
                                                // In test mode the flag is never cleared, so the PE
                                                // states and this message repeat on every pass while
                                                // the panel is connected.
                                                logger.DebugFormat("Refreshing panel {0} not executed, because running test connection", opcPanel.Siid);
                                            }

                                        }

                                        // Resetting here means the reconnect limit and the ignore
                                        // threshold count only consecutive failed passes.
                                        panelReconnectCounter[opcPanel.Siid] = 0;
                                        ////remove from list
                                        if (disconnectedPanels.Contains(opcPanel.Siid))
                                        {
                                            disconnectedPanels.Remove(opcPanel.Siid);
                                        }

                                    }
                                    // if panel is disconnected while hardware matrix is connected, then perform new authentification
                                    else if (opcPanel.Connected && !opcPanel.Authenticated)
                                    {
                                        logger.DebugFormat("OPC panel {0} connected but not authenticated", opcPanel.Siid);
                                        // Marks the panel for a new first refresh once it is
                                        // authenticated again after this disconnect.
                                        panelsFirstRefresh[opcPanel.Siid] = true;
                                        opcPanel.Disconnect();

                                    }
                                    else if (!opcPanel.Connected)
                                    {
                                        // stop active refresh sender
                                        if(opcPanel.ActiveRefresh && opcPanel.ActiveRefreshSender.Running)
                                        {
                                            opcPanel.ActiveRefreshSender.Stop();
                                        }
                                        
                                        // With IgnoreValue 2, failed passes 1 and 2 are only
                                        // logged; on pass 3 the counter is 3 > 2, so SetErrorState
                                        // is called unless the state is already PL.
                                        panelReconnectCounter[opcPanel.Siid]++;
                                        if (panelReconnectCounter[opcPanel.Siid] <= ignoreValue)
                                        {
                                            logger.DebugFormat("Ignoring disconnection of panel {0} for the {1}. time", opcPanel.Siid, panelReconnectCounter[opcPanel.Siid]);
                                        }

                                        //// add to list if not exists
                                        if (!disconnectedPanels.Contains(opcPanel.Siid))
                                        {
                                            disconnectedPanels.Add(opcPanel.Siid);
                                            logger.DebugFormat("Adding panel {0} to disconnected panels", opcPanel.Siid);
                                        }

                                        logger.DebugFormat("Panel {0} reconnect {1}, IgnoreValue {2}", opcPanel.Siid, panelReconnectCounter[opcPanel.Siid], ignoreValue);

                                        if (panelReconnectCounter[opcPanel.Siid] > ignoreValue && opcPanel.State != StateType.PL)
                                        {
                                            //// set state for panel in opc interface and error state
                                            opcPanel.SetErrorState();
                                        }

                                        panelsFirstRefresh[opcPanel.Siid] = true;
                                        // A reconnect is tried on every failed pass; if it throws,
                                        // the catch below logs it and the next panel is handled.
                                        opcPanel.Connect();
                                        logger.DebugFormat("Connection attempt: {0} for panel {1}", panelReconnectCounter[opcPanel.Siid], opcPanel.Siid);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    logger.Error(ex.Message, ex);
                                }
                            }
                        }

                        if (disconnectedPanels.Count > 0)
                        {
                            logger.DebugFormat("Disconnected panels: {0}", disconnectedPanels.Count);
                        }

                        // Panels skipped by the reconnect limit stay in disconnectedPanels, so
                        // they still count toward "all panels down".
                        if (disconnectedPanels.Count == panels.Count)
                        {
                            ignoreErrorCounter++;
                            logger.DebugFormat("Disconnected panels == panels.Count ({0}) and ignorecounter {1} ignorevalue {2} and errorSet {3}", panels.Count, ignoreErrorCounter, ignoreValue, errorSet);
                            // With IgnoreValue 2, the third consecutive all-down pass sets the
                            // error item to PL, and only once until a panel comes back.
                            if (ignoreErrorCounter > ignoreValue && !errorSet)
                            {
                                logger.DebugFormat("Disconnected panels: {0}", disconnectedPanels.Count);
                                // Goes through the shared handler, so the new state also reaches
                                // the error item's DA value through OnHandleStateChangeEvent.
                                stateChangedHandler.HandleStateChange(errorItem, StateType.PL);
                                errorSet = true;
                                noErrorSet = false;
                            }
                        }
                        else
                        {
                            //// set state for connected panels in opc interface
                            if (!noErrorSet)
                            {
                                // Written on the first pass with at least one panel up, and again
                                // only after an error was set; the all-down counter starts again
                                // from zero.
                                stateChangedHandler.HandleStateChange(errorItem, StateType.PE);
                                noErrorSet = true;
                                errorSet = false;
                                if (ignoreErrorCounter != 0)
                                {
                                    ignoreErrorCounter = 0;
                                    logger.DebugFormat("Resetting ignore counter to {0}", ignoreErrorCounter);
                                }

                            }
                        }
                        logger.DebugFormat("Sleeping for {0}", pollTime);
                        // Waits one polling interval before the next pass.
                        Thread.Sleep(pollTime);
                    }
                }
                else
                {
                    // panels is null when CreateItems has not run before OnStart.
                    logger.Error("No panels in list, no connection polling");
                }
            }
            catch (Exception exception)
            {
                // Logged only; no restart follows, so panel states stop updating until the server
                // restarts.
                logger.Error(exception.Message, exception);
            }
        }

        /// <summary>
        /// disconnect method for all panels
        /// </summary>
        private void DisconnectPanels()
        {
            logger.Debug("Disconnecting all panels");
            // Called from OnStop; each panel is disconnected in list order, and the loop does not
            // take panelLocker.
            foreach (var panel in panels)
            {
                panel.Disconnect();
            }
        }
    }
}
