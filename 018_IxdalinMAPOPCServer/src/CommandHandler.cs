/*
 * Routes incoming OPC commands either to the panel as a whole or to one device on it.
 * HandleCommand turns the command's item address into a device name through GetMapDevice and looks
 * that name up on the panel. It then dispatches by the device's runtime type to a handler for that
 * type, and a command whose address names no device is treated as a panel command. Each handler
 * runs a switch on the command name only while the owning panel is connected, then logs whether
 * the command ran, was unknown, or was skipped. The caller assigns the two public dictionaries
 * after construction; DetectorTypes is read during name resolution and PanelReconnectCounter by
 * the Connect command.
 */
using System;
using OpcServerFramework;
using Ixdalin.MAP.Interface;
using Ixdalin.MAP.OPC.Interface;
using Ixdalin.MAP.OPC.Server.Aspects;
using System.Collections.Generic;

namespace Ixdalin.MAP.OPC.Server
{
    /// <summary>
    /// Holds no device state of its own: every call works on the Panel and device objects passed
    /// in, plus the two dictionaries the caller assigns.
    /// </summary>
    public class CommandHandler
    {
        /// <summary>
        /// One logger per class, created in the constructor and used for every outcome message.
        /// </summary>
        private readonly log4net.ILog logger;

        /// <summary>
        /// Only the logger is set here; DetectorTypes and PanelReconnectCounter stay null until
        /// assigned from outside.
        /// </summary>
        public CommandHandler()
        {
            logger = log4net.LogManager.GetLogger(typeof(CommandHandler));
        }

        /// <summary>
        /// Detector types keyed by name; only the "area" entry is read, to recognise ready-to-arm
        /// leaves. May be null, in which case GetMapDevice skips that check and logs it.
        /// </summary>
        public Dictionary<string, IDetectorType> DetectorTypes { get; set; }

        /// <summary>
        /// Reconnect counts keyed by panel Siid. The Connect command zeroes an existing entry, so
        /// this must be assigned before any Connect command arrives.
        /// </summary>
        public Dictionary<string, int> PanelReconnectCounter { get; set; }

        /// <summary>
        /// Returns false only when panel is null. Once a panel is given it returns true whether or
        /// not any handler matched the command name, so the result tells the caller that a panel
        /// was present, not that anything was executed.
        /// </summary>
        [Log]
        public bool HandleCommand(ICommand command, ICombiItem address, Panel panel)
        {
            if (panel != null)
            {
                // A null result means the name after the panel prefix matched no device on the
                // panel, which sends the command down the panel path.
                MapDevice mapDevice = GetMapDevice(address, panel); //Get the device based on the signal id from the event
                if (mapDevice != null) //If found a specific one, handle the specific command
                {
                    // These are separate if statements rather than else-if, so each type test runs
                    // on its own. A device that is none of the five types gets no handler, and the
                    // method still returns true.
                    if ((mapDevice as Area) != null)
                    {
                        // Only the area handler receives the full command, because its Refresh
                        // case reads the RefreshPoints parameter; the other handlers need only the
                        // name.
                        HandleAreaCommand((mapDevice as Area), command);
                    }
                    if ((mapDevice as SystemDevice) != null)
                    {
                        HandleSystemDeviceCommand((mapDevice as SystemDevice), command.Name);
                    }
                    if ((mapDevice as Point) != null)
                    {
                        HandlePointCommand((mapDevice as Point), command.Name);
                    }
                    if ((mapDevice as Output) != null)
                    {
                        HandleOutputCommand((mapDevice as Output), command.Name);
                    }
                    if ((mapDevice as InternalProgram) != null)
                    {
                        HandleInternalProgramCommand((mapDevice as InternalProgram), command.Name);
                    }
                }
                else //Generic panel command
                {
                    // Also reached when the address has no dot and resolves to no device, since
                    // then the whole qualified name is looked up as a device name.
                    HandlePanelCommand(panel, command);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each handler sets commandMatched only when a case matched while the panel was connected, and logs one
        /// of three outcomes: executed, unknown command, or panel not connected.
        /// </summary>
        private void HandlePanelCommand(Panel panel, ICommand command)
        {
            bool commandMatched = false;
            // Command names are matched exactly and case-sensitively by the switch, so "arm" is
            // not treated as "Arm".
            string cmd = command.Name;
            // Connect is let through while the panel is offline because it is the command that
            // restarts reconnection; every other case needs a live connection.
            if (panel.Connected || cmd == "Connect")
            {
                switch (cmd)
                {
                    case "Arm":
                        commandMatched = true;
                        panel.Arm();
                        break;
                    case "Disarm":
                        commandMatched = true;
                        panel.Disarm();
                        break;
                    case "Refresh":
                        logger.Debug("Found command refresh panel");
                        // The parameter is optional. resetPoints defaults to true and becomes
                        // false only for the exact string "0", so "1", "false" or an empty value
                        // all still refresh the points.
                        ICommandParameterValue icommand = command.GetParameterValue("RefreshPoints");
                        bool resetPoints = true;
                        if (icommand != null)
                        {
                            logger.Debug("Found node parameter");
                            if (icommand.Value == "0")
                            {
                                resetPoints = false;
                            }
                        }
                        commandMatched = true;
                        panel.Refresh(resetPoints);
                        break;
                    case "Reset":
                        commandMatched = true;
                        panel.Reset();
                        break;
                    case "SilenceOn":
                        commandMatched = true;
                        panel.Silence(true);
                        break;
                    case "SilenceOff":
                        commandMatched = true;
                        panel.Silence(false);
                        break;
                    case "Connect":
                        commandMatched = true;
                        // Connect sends nothing to the panel; it only zeroes the reconnect counter
                        // so the reconnect logic starts counting again. It runs whether or not
                        // the panel is connected.
                        ResetPanelReconnectCounter(panel.Siid);
                        break;
                    case "SetTime":
                        commandMatched = true;
                        // With no Time parameter the panel is set to the current local time.
                        var time = command.GetParameterValue("Time");
                        DateTime setTime = DateTime.Now;
                        if (time != null)
                        {
                            // Convert.ToDateTime parses using the current culture, and an
                            // unparseable string throws a FormatException, which leaves this
                            // method before any outcome is logged.
                            setTime = Convert.ToDateTime(time.Value);

                            // A value whose time part is midnight is taken as a date only: the
                            // parsed date is kept and the current hour, minute and second are put
                            // in its place, so a date-only request does not set the panel clock to
                            // 00:00:00.
                            if (time.Value.Contains("00:00:00"))
                            {
                                setTime = new DateTime(setTime.Year, setTime.Month, setTime.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                            }
                            logger.DebugFormat("Found node parameter with value: {0}", setTime);
                        }
                        // Reached whether or not the parameter was given, so SetTime always sends
                        // a time to the panel.
                        panel.SetSystemTime(setTime);
                        break;
                }
            }
            // The order of these checks gives exactly one of the three log messages per call.
            if (commandMatched)
            {
                logger.DebugFormat("Executed command {0} on panel {1}", cmd, panel.Siid);
                return;
            }
            // Here commandMatched is false, so this branch means the panel is online but the name matched no
            // case.
            if (!commandMatched && panel.Connected)
            {
                logger.DebugFormat("Command {0} doesn't exist for panel {1}", cmd, panel.Siid);
                return;
            }
            // Reached only when the panel is offline and the command is not Connect, because
            // Connect always sets commandMatched.
            logger.DebugFormat("Command not executed {0} on panel {1}, because panel not connected", cmd, panel.Siid);
        }

        /// <summary>
        /// Only an existing entry is zeroed; a Siid with no entry is neither added nor changed.
        /// </summary>
        private void ResetPanelReconnectCounter(string siid)
        {
            if (PanelReconnectCounter.ContainsKey(siid))
            {
                PanelReconnectCounter[siid] = 0;
            }
        }

        /// <summary>
        /// Internal programs accept only arming and a state refresh; bypass and enable commands
        /// fall through to the unknown-command log.
        /// </summary>
        private void HandleInternalProgramCommand(InternalProgram internalProgram, string cmdName)
        {
            bool commandMatched = false;
            // Connection state comes from the program's owning panel, so a device cannot be
            // commanded while its panel is offline even if the device object exists.
            if (internalProgram.Panel.Connected)
            {
                switch (cmdName)
                {
                    case "Arm":
                        commandMatched = true;
                        internalProgram.Arm();
                        break;
                    case "Disarm":
                        commandMatched = true;
                        internalProgram.Disarm();
                        break;
                    // Devices use RefreshDevice, while panels and areas use Refresh; sending
                    // Refresh to a device is logged as unknown.
                    case "RefreshDevice":
                        commandMatched = true;
                        internalProgram.RefreshState();
                        break;
                }
            }
            if (commandMatched)
            {
                logger.DebugFormat("Executed command {0} on internal program {1}", cmdName, internalProgram.Siid);
                return;
            }
            if (!commandMatched && internalProgram.Panel.Connected)
            {
                logger.DebugFormat("Command {0} doesn't exist for internal program {1}", cmdName, internalProgram.Siid);
                return;
            }
            logger.DebugFormat("Command not executed {0} on internal program {1}, because panel not connected", cmdName, internalProgram.Siid);
        }

        /// <summary>
        /// Outputs take the same bypass, enable and refresh commands as points, plus Activate and
        /// Deactivate to drive the output itself.
        /// </summary>
        private void HandleOutputCommand(Output output, string cmdName)
        {
            bool commandMatched = false;
            if (output.Panel.Connected)
            {
                switch (cmdName)
                {
                    case "BypassOn":
                        commandMatched = true;
                        output.Bypass();
                        break;
                    case "BypassOff":
                        commandMatched = true;
                        output.UnBypass();
                        break;
                    case "Enable":
                        commandMatched = true;
                        output.Enable();
                        break;
                    case "Disable":
                        commandMatched = true;
                        output.Disable();
                        break;
                    case "Activate":
                        commandMatched = true;
                        output.Activate();
                        break;
                    case "Deactivate":
                        commandMatched = true;
                        output.Deactivate();
                        break;
                    case "RefreshDevice":
                        commandMatched = true;
                        output.RefreshState();
                        break;
                }
            }
            if (commandMatched)
            {
                logger.DebugFormat("Executed command {0} on output {1}", cmdName, output.Siid);
                return;
            }
            if (!commandMatched && output.Panel.Connected)
            {
                logger.DebugFormat("Command {0} doesn't exist for output {1}", cmdName, output.Siid);
                return;
            }
            logger.DebugFormat("Command not executed {0} on output {1}, because panel not connected", cmdName, output.Siid);
        }

        /// <summary>
        /// Points accept bypass, enable/disable and refresh; Arm, Activate and the like are logged
        /// as unknown for a point.
        /// </summary>
        private void HandlePointCommand(Point point, string cmdName)
        {
            bool commandMatched = false;
            if (point.Panel.Connected)
            {
                switch (cmdName)
                {
                    case "BypassOn":
                        commandMatched = true;
                        point.Bypass();
                        break;
                    case "BypassOff":
                        commandMatched = true;
                        point.UnBypass();
                        break;
                    case "Enable":
                        commandMatched = true;
                        point.Enable();
                        break;
                    case "Disable":
                        commandMatched = true;
                        point.Disable();
                        break;
                    case "RefreshDevice":
                        commandMatched = true;
                        point.RefreshState();
                        break;
                }
            }
            if (commandMatched)
            {
                logger.DebugFormat("Executed command {0} on point {1}", cmdName, point.Siid);
                return;
            }
            if (!commandMatched && point.Panel.Connected)
            {
                logger.DebugFormat("Command {0} doesn't exist for point {1}", cmdName, point.Siid);
                return;
            }
            logger.DebugFormat("Command not executed {0} on point {1}, because panel not connected", cmdName, point.Siid);
        }

        /// <summary>
        /// Same command set as a point: bypass, enable/disable and RefreshDevice.
        /// </summary>
        private void HandleSystemDeviceCommand(SystemDevice systemDevice, string cmdName)
        {
            bool commandMatched = false;
            if (systemDevice.Panel.Connected)
            {
                switch (cmdName)
                {
                    case "BypassOn":
                        commandMatched = true;
                        systemDevice.Bypass();
                        break;
                    case "BypassOff":
                        commandMatched = true;
                        systemDevice.UnBypass();
                        break;
                    case "Enable":
                        commandMatched = true;
                        systemDevice.Enable();
                        break;
                    case "Disable":
                        commandMatched = true;
                        systemDevice.Disable();
                        break;
                    case "RefreshDevice":
                        commandMatched = true;
                        systemDevice.RefreshState();
                        break;
                }
            }
            if (commandMatched)
            {
                logger.DebugFormat("Executed command {0} on system device {1}", cmdName, systemDevice.Siid);
                return;
            }
            if (!commandMatched && systemDevice.Panel.Connected)
            {
                logger.DebugFormat("Command {0} doesn't exist for system device {1}", cmdName, systemDevice.Siid);
                return;
            }
            logger.DebugFormat("Command not executed {0} on system device {1}, because panel not connected", cmdName, systemDevice.Siid);
        }

        /// <summary>
        /// Takes the whole command, unlike the other device handlers, because Refresh reads a
        /// parameter from it.
        /// </summary>
        private void HandleAreaCommand(Area area, ICommand command)
        {
            bool commandMatched = false;
            if (area.Panel.Connected)
            {
                // The name is read inside the connected branch, so the log lines below read
                // command.Name again instead of this local.
                string cmdName = command.Name;
                switch (cmdName)
                {
                    case "Arm":
                        commandMatched = true;
                        area.Arm();
                        break;
                    case "Disarm":
                        commandMatched = true;
                        area.Disarm();
                        break;
                    case "BypassOn":
                        commandMatched = true;
                        area.Bypass();
                        break;
                    case "BypassOff":
                        commandMatched = true;
                        area.UnBypass();
                        break;
                    case "Enable":
                        commandMatched = true;
                        area.Enable();
                        break;
                    case "Disable":
                        commandMatched = true;
                        area.Disable();
                        break;
                    case "WalktestOn":
                        commandMatched = true;
                        area.WalkTestOn();
                        break;
                    case "WalktestOff":
                        commandMatched = true;
                        area.WalkTestOff();
                        break;
                    // Like the panel Refresh, this keeps the points refresh on unless
                    // RefreshPoints is exactly "0".
                    case "Refresh":
                        commandMatched = true;
                        bool resetPoints = true;
                        logger.Debug("Refreshing state for area");
                        ICommandParameterValue par = command.GetParameterValue("RefreshPoints");
                        if (par != null)
                        {
                            logger.Debug("Found node parameter for area");
                            if (par.Value == "0")
                            {
                                resetPoints = false;
                                logger.Debug("Refreshing without points");
                            }
                        }
                        // The flag tells the area whether to refresh its points as well as the
                        // area's own state.
                        area.RefreshState(resetPoints);
                        break;
                    case "ClearEvents":
                        commandMatched = true;
                        area.ClearEvents();
                        break;
                }
            }
            // The outcome logging follows the same three-way pattern as the other handlers.
            if (commandMatched)
            {
                logger.DebugFormat("Executed command {0} on area {1}", command.Name, area.Siid);
                return;
            }
            if (!commandMatched && area.Panel.Connected)
            {
                logger.DebugFormat("Command {0} doesn't exist for area {1}", command.Name, area.Siid);
                return;
            }
            logger.DebugFormat("Command not executed {0} on area {1}, because panel not connected", command.Name, area.Siid);
        }

        /// <summary>
        /// Extracts the device name from the address's qualified name and returns the panel's first
        /// device with that name, or whatever GetFirstDeviceByName gives when nothing matches. The
        /// panel must be an OPCPanel, since its UseTreeView flag decides how the name is cut out.
        /// </summary>
        private MapDevice GetMapDevice(ICombiItem address, Panel panel)
        {
            // Start index of the device name in QualifiedName. For "P1.Zone.Door", tree view gives
            // 8 and the name "Door", while flat view gives 3 and the name "Zone.Door".
            int nameStart;
            //Get the name of the event from the combi item
            if (((OPCPanel)panel).UseTreeView)
            {
                // In tree view the device name is everything after the last dot, so nested levels
                // in the qualified name are skipped. With no dot, LastIndexOf returns -1 and nameStart
                // becomes 0, so the whole name is used.
                nameStart = address.QualifiedName.LastIndexOf(".", StringComparison.Ordinal) + 1; //The first part contains the panel data, we want to split to get name
            }
            else
            {
                // In flat view only the first segment is the panel part, so the name is everything
                // after the first dot and may itself contain dots. With no dot, nameStart is 0 and the
                // whole name is used.
                nameStart = address.QualifiedName.IndexOf(".", StringComparison.Ordinal) + 1; //The first part contains the panel data, we want to split to get name
            }
            // internalLength is the substring length; found records whether the ready-to-arm rule
            // has already set it.
            int internalLength = 0;
            bool found = false;
            // Only leaf items can be ready-to-arm entries; branch items go straight to the
            // full-length name.
            if (address is ICombiLeaf)
            {
                ICombiLeaf leaf = address as ICombiLeaf;
                // Missing detector types, or no "area" entry, just mean no ready-to-arm handling,
                // so the name runs to the end of the string.
                if (DetectorTypes != null && DetectorTypes.ContainsKey("area"))
                {
                    // Both conditions are needed: an area leaf without the suffix, or a suffix on
                    // a non-area leaf, uses the full remaining name.
                    if (leaf.DetectorType == DetectorTypes["area"] && address.QualifiedName.Contains("(ready to arm)")) //Handle the ready to arm events
                    {
                        // For a ready-to-arm leaf the name ends before the "(ready to arm)"
                        // suffix; the extra -1 drops the single character before it, e.g.
                        // "P1.Area1 (ready to arm)" with nameStart = 3 gives length 17 - 1 - 3 = 5, so
                        // "Area1".
                        internalLength = address.QualifiedName.IndexOf("(ready to arm)", StringComparison.Ordinal) - 1 - nameStart;
                        found = true;
                    }
                    else
                    {
                        logger.DebugFormat("No ready to arm text found");
                    }
                }
                else
                {
                    logger.DebugFormat("No detector types given");
                }
            }
            // Default case: the name runs from nameStart to the end of the qualified name.
            if (!found)
            {
                // With "P1.Area1" and nameStart 3, the length is 8 - 3 = 5, giving "Area1".
                internalLength = address.QualifiedName.Length - nameStart;
            }

            // The substring is used exactly as cut, with no trimming, so it must match the device
            // name on the panel character for character.
            string addressString = address.QualifiedName.Substring(nameStart, internalLength);
            // If several devices share the name, only the first is returned, and only that one
            // receives the command.
            MapDevice mapDevice = panel.GetFirstDeviceByName(addressString);
            // Logged before the caller checks for null, so this line appears even when no device
            // was found and the command then goes to the panel.
            logger.DebugFormat("Found command address: {0} {1}", panel.Name, addressString);
            return mapDevice;
        }
    }
}
