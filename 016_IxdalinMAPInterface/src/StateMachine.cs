/*
 * Turns the status and event messages taken from a shared queue into state changes on one panel's
 * model of areas, points, outputs, system devices and internal programs. StartStateMachine starts
 * a dedicated thread that polls the queue. It removes at most one item per pass under a lock and
 * hands it to HandleStateChange, which picks a handler by the runtime type of the event arguments.
 * Event messages are routed a second time, by event type, through HandleEventMessageNoSiid,
 * HandleEventMessageOneSiid and HandleEventMessageTwoSiid to the Update methods. UpdatePointState
 * passes two-SIID events on to UpdateDeviceState when SIID2 names a system device instead of a
 * point. Every update runs on that single thread, so the panel model changes in queue order, and
 * StopStateMachine clears the loop flag and waits up to a second for the thread to end.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Text;
using System.Threading;
using log4net;

using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Core;
using Ixdalin.MAP.Interface.Enums;
using Ixdalin.MAP.Interface.Config;
using Ixdalin.MAP.Interface.Test;

using System.Linq;
using System.Collections.Generic;


namespace Ixdalin.MAP.Interface
{
    /// <summary>
    /// Mediator class which serves as a proxy between Queue connection and MAP Interface. Thi class is responsible of state handling and managing of updates to 
    /// </summary>
    public class StateMachine
    {
        /// <summary>
        /// Panel whose areas, points, outputs, system devices, internal programs and busy and
        /// refresh flags are looked up and written by every handler in this class; all results of
        /// event handling end up in this one object.
        /// </summary>
        private readonly Panel connectedPanel;
        private readonly ILog logger;
        /// <summary>
        /// Queue shared with whatever produces the events. In this class it is only read from: one
        /// item is removed per loop pass, and nothing is ever added here.
        /// </summary>
        private readonly Queue queue;
        /// <summary>
        /// Held only around the Count check and the Dequeue, so that the item the check sees is the
        /// one that gets removed on the state machine thread.
        /// </summary>
        private readonly Object queueThreadLock = new Object();

        /// <summary>
        /// Loop flag checked by ExecuteStateMachine before each pass. The constructor and
        /// StartStateMachine set it to true, and StopStateMachine clears it so the loop ends after
        /// the pass in progress.
        /// </summary>
        private bool executeThread;

        /// <summary>
        /// Thread built by StartStateMachine and joined by StopStateMachine, so StartStateMachine
        /// has to run before StopStateMachine.
        /// </summary>
        private Thread thread;

        /// <summary>
        /// Constructor of <see cref="StateMachine">StateMachine</see>
        /// </summary>
        /// <param name="panel">Panel which is associated to this <see cref="StateMachine">StateMachine</see></param>
        /// <param name="eventQueue">Event queue to which this <see cref="StateMachine">StateMachine</see> should listen</param>
        public StateMachine(Panel panel, Queue eventQueue)
        {
            // Only stores the panel and the queue and sets the loop flag. No thread runs until
            // StartStateMachine is called, so events queued before then wait in the queue.
            this.connectedPanel = panel;
            this.executeThread = true;
            this.queue = eventQueue;

            this.logger = LogManager.GetLogger(typeof (StateMachine));
        }

        /// <summary>
        /// Method to start the thread on which the state machine is executed
        /// </summary>
        public void StartStateMachine()
        {
            // Each call builds a new thread that runs ExecuteStateMachine at AboveNormal priority.
            // The flag is set again here, so a machine stopped earlier can be started again with a
            // fresh thread.
            logger.InfoFormat("Starting state machine for panel {0}", this.connectedPanel.Siid);
            this.executeThread = true;

            // ExecuteStateMachine takes an Object, so this uses the parameterized thread start.
            // Start without an argument passes null, and the loop never reads it.
            this.thread = new Thread(ExecuteStateMachine)
                              {Priority = ThreadPriority.AboveNormal};
            this.thread.Start();
        }

        /// <summary>
        /// Executes the state machine in an infinite loop where the queue is constantly checked for changes, if there is such, the state change is executed
        /// </summary>
        /// <param name="e">Event argument</param>
        private void ExecuteStateMachine(Object e)
        {
            // Each pass handles at most one item and then sleeps 10 ms, so the queue drains at
            // that pace. For example, 100 waiting events need at least about one second (100 times
            // 10 ms) plus the time spent in the handlers.
            while (this.executeThread)
            {
                // Stays null when the queue is empty in this pass. HandleStateChange ignores null,
                // so an idle pass only sleeps.
                Object state = null;

                // Handling runs outside the lock, so a slow handler does not keep the lock while
                // it updates the panel.
                lock (this.queueThreadLock)
                {
                    if (this.queue.Count > 0)
                    {
                        state = this.queue.Dequeue();
                    }
                }

                // An exception from any handler is logged together with the panel SIID. The event
                // that caused it is dropped and the loop goes on with the next item, so the thread
                // does not die.
                try
                {
                    HandleStateChange(state);
                }
                catch (Exception ex)
                {
                    logger.ErrorFormat("Error during handling state for panel {0}: {1}", this.connectedPanel.Siid, ex);
                }

                // Runs after every pass, whether or not an item was handled, so an empty queue is
                // not polled in a tight loop.
                Thread.Sleep(10);
            }
            // Reached only after executeThread was cleared and the last pass, including its sleep,
            // has finished.
            logger.InfoFormat("ExecuteStateMachineMethod ended for panel {0}", this.connectedPanel.Siid);
        }

        /// <summary>
        /// Method used to stop the executing thread and release all resources used by the state machine
        /// </summary>
        public void StopStateMachine()
        {
            logger.InfoFormat("Stopping state machine for panel {0}", this.connectedPanel.Siid);

            // Clearing the flag lets the loop stop at its next check, after the handler in
            // progress and the 10 ms sleep.
            this.executeThread = false;
            // Waits at most 1000 ms for the thread to finish. If the last pass takes longer, this
            // method returns while the thread is still running that pass.
            this.thread.Join(1000);
        }

        /// <summary>
        /// Handles state changes read from the queue as they come, depending on type of event
        /// </summary>
        /// <param name="state"></param>
        private void HandleStateChange(Object state)
        {
            // A null item means the queue was empty in this pass, and nothing happens.
            if (state != null)
            {
                // Dispatch follows the runtime type of the argument, and the first matching check
                // wins. Event messages go to the three HandleEventMessage methods, which route
                // again by event type. Status messages go straight to the Update methods.
                if (state is EventMessageNoSiidReceivedEventArgs)
                {
                    HandleEventMessageNoSiid(state);
                }
                else if (state is EventMessageOneSiidReceivedEventArgs)
                {
                    HandleEventMessageOneSiid(state);
                }
                else if (state is EventMessageTwoSiidReceivedEventArgs)
                {
                    HandleEventMessageTwoSiid(state);
                }
                else if (state is PointStatusReceivedEventArgs)
                {
                    // Point status goes only to UpdatePointState, which picks the mapping from the
                    // point type and may resolve alarms through UpdatePointActiveState.
                    UpdatePointState(state);
                }
                else if (state is OutputStatusReceivedEventArgs)
                {
                    UpdateOutputState(state);
                }
                else if (state is DeactivateStatusReceivedEventArgs)
                {
                    // Deactivate status applies to every device with the SIID and keeps a trouble
                    // flag on system keypads.
                    HandleDeactivateStatus(state);   
                }
                else if (state is ArmingDeviceStatusReceivedEventArgs)
                {
                    // Arming device status passes through HandleArmingDeviceStatus into the arming
                    // device branch of UpdateDeviceState, not into the similar branch of
                    // UpdatePointState.
                    HandleArmingDeviceStatus(state);   
                }
                else if (state is DeviceStatusReceivedEventArgs)
                {
                    // Device, block and bypass status all share UpdateDeviceState, which tells
                    // them apart again by type.
                    UpdateDeviceState(state);
                }
                else if (state is ArmingStateChangeReceivedEventArgs)
                {
                    // An arming state change only updates the area. A full area status, handled
                    // below, can also update the internal programs.
                    UpdateAreaState(state);
                }
                else if (state is PanelStatusReceivedEventArgs)
                {
                    // Panel status and busy status share UpdatePanelState, which sets the panel's
                    // Busy and RefreshInProgress flags and resets the busy state on its queue
                    // connection.
                    UpdatePanelState(state);
                }
                else if (state is BusyStatusReceivedEventArgs)
                {
                    UpdatePanelState(state);
                }
                else if (state is BlockStatusReceivedEventArgs)
                {
                    UpdateDeviceState(state);
                }
                else if (state is BypassStatusReceivedEventArgs)
                {
                    UpdateDeviceState(state);
                }
                else if (state is AreaStatusReceivedEventArgs)
                {
                   HandleAreaStatusRecevied(state);
                }
                else if (state is InternalProgramReceivedEventArgs)
                {
                    // Internal program events update one program, found by number, through
                    // UpdateInternalProgramState.
                    UpdateInternalProgramState(state);
                }
                else
                {
                    // A type with no branch is logged as an error with its type name and the panel
                    // SIID, and the item is dropped.
                    logger.ErrorFormat("Error during handling state {0} for panel {1}: not implemented", state.GetType(), this.connectedPanel.Siid);
                }
            }
        }

       

        /// <summary>
        /// Applies an area status to the area it names. When that area is the control panel area,
        /// it also reads the internal program flags from the same status. The area is looked up
        /// here first, so an unknown SIID is logged together with the status values and neither
        /// update runs.
        /// </summary>
        public void HandleAreaStatusRecevied(Object args)
        {
            AreaStatusReceivedEventArgs e = args as AreaStatusReceivedEventArgs;
            Area area = this.connectedPanel.GetAreaBySiid(e.Status.AreaSiid);
            if (area != null)
            {
                // The area update runs before the internal program update, and both receive the
                // same event object.
                UpdateAreaState(e);
                if (area.IsControlPanelArea)
                {
                    logger.DebugFormat("Updateting Internal Programs from Control panel area");
                    UpdateInternalProgramState(e);
                }
            }
            else
            {
                // Only arming state, area mode and current alarm are logged for an unknown area;
                // the ready-to-arm flags are not included.
                logger.ErrorFormat(
                    "No area found for siid: {0}. AreaStatusReceived arming state={1}, area mode={2}, current alarm={3}",
                    e.Status.AreaSiid, e.Status.ArmingState, e.Status.AreaMode, e.Status.CurrentAlarm);
            }
        }

        /// <summary>
        /// Method for updating <see cref="Device">Device</see> state based on <see cref="HandleStateChange"></see>
        /// </summary>
        /// <param name="e">Event argument</param>
        public void UpdateDeviceState(Object e)
        {
            // A null argument only gets a debug log. The method tells its argument types apart
            // with is checks. It handles two-SIID messages, one-SIID messages, and device, block,
            // bypass and arming device status. Any other type is logged as unknown.
            if (e != null)
            {
                if (e is EventMessageTwoSiidReceivedEventArgs)
                {
                    EventMessageTwoSiidReceivedEventArgs args = e as EventMessageTwoSiidReceivedEventArgs;
                    logger.DebugFormat("Device EventMessageTwoSiid: {0}, {1}, {2}, {3}", args.SIID1, args.SIID2, args.Condition, args.EventType);

                    // The device is found from both SIIDs together with the "systemDevice"
                    // argument. If none is found, the miss is logged and the method returns before
                    // any state is touched.
                    MapDevice deviceToBeChanged = connectedPanel.GetDeviceBySiid(args.SIID1, args.SIID2, "systemDevice");
                    if (deviceToBeChanged == null)
                    {
                        logger.ErrorFormat("No device found for {0}/{1}. Event {2} (Condition: {3})", args.SIID1, args.SIID2, args.EventType, args.Condition);
                        return;
                    }

                    // In the cases that switch on Condition, a value of 1 or 2 sets the fault or
                    // alarm state and 0 sets Normal. Any other Condition value matches no case and
                    // leaves the state as it was. For example, DuressOrPanic with Condition 3
                    // changes nothing.
                    switch (args.EventType)
                    {
                        case EventMessageTypes.DeviceRemoved:
                        case EventMessageTypes.Comm:
                            // The area is looked up by SIID1. Example: Condition 2 with that area
                            // Disarmed gives Trouble. With the area Armed, or with no area found,
                            // areaDisarmed is false and the device goes to Fault.
                            Area areaOfDevice = connectedPanel.GetAreaBySiid(args.SIID1); 
                            bool areaDisarmed = areaOfDevice != null && areaOfDevice.State == StateType.Disarmed;
                            switch (args.Condition)
                            {
                                case 1:
                                case 2:
                                    deviceToBeChanged.State = areaDisarmed ? StateType.Trouble : StateType.Fault;
                                    break;
                                case 0:
                                    deviceToBeChanged.State = StateType.Normal;
                                    break;
                            }

                            break;
                        // A duress or panic report sets Duress whatever the area state is, unlike
                        // the removal case above.
                        case EventMessageTypes.DuressOrPanic:
                            switch (args.Condition)
                            {
                                case 1:
                                case 2:
                                    deviceToBeChanged.State = StateType.Duress;
                                    break;
                                case 0:
                                    deviceToBeChanged.State = StateType.Normal;
                                    break;
                            }
                            break;
                        case EventMessageTypes.ACFailedOrMainsFailed:
                            // Only system devices change on an AC or mains failure. Other device
                            // kinds keep their state, and only a warning is logged.
                            if (deviceToBeChanged is SystemDevice)
                            {
                                switch (args.Condition)
                                {
                                    case 1:
                                    case 2:
                                        deviceToBeChanged.State = StateType.Fault;
                                        break;
                                    case 0:
                                        deviceToBeChanged.State = StateType.Normal;
                                        break;
                                }
                            }
                            else
                            {
                                logger.WarnFormat("TODO: OnEventMessageTwoSiidReceived: event ACFailedOrMainsFailed not handled for {0}/{1} (Condition: {2}).", args.SIID1, args.SIID2, args.Condition);
                            }
                            break;
                        // A low or failed battery maps straight to Fault, without looking at the
                        // area.
                        case EventMessageTypes.BatteryLowOrBatteryFailed:
                            switch (args.Condition)
                            {
                                case 1:
                                case 2:
                                    deviceToBeChanged.State = StateType.Fault;
                                    break;
                                case 0:
                                    deviceToBeChanged.State = StateType.Normal;
                                    break;
                            }
                            break;
                        case EventMessageTypes.BypassOrIsolation:
                            // Any positive Condition sets Bypass. Condition 0 returns the device
                            // to Normal, except for points of type ArmingDevice, which keep their
                            // current state when the bypass is lifted.
                            if (args.Condition > 0)
                            {
                                deviceToBeChanged.State = StateType.Bypass;
                            }
                            if (args.Condition == 0)
                            {
                                if (deviceToBeChanged is Point)
                                {
                                    if (((Point)deviceToBeChanged).PointType != PointType.ArmingDevice)
                                    {
                                        deviceToBeChanged.State = StateType.Normal;
                                    }
                                }
                                else
                                {
                                    deviceToBeChanged.State = StateType.Normal;
                                }
                            }
                            break;
                        // Internal sabotage sets TamperInternal on any device kind and clears back
                        // to Normal on Condition 0.
                        case EventMessageTypes.SabotageInternal:
                            switch (args.Condition)
                            {
                                case 1:
                                case 2:
                                    deviceToBeChanged.State = StateType.TamperInternal;
                                    break;
                                case 0:
                                    deviceToBeChanged.State = StateType.Normal;
                                    break;
                            }
                            break;
                        case EventMessageTypes.DisableOrInactivate:
                            // The type checks run in the order Point, Output, SystemDevice,
                            // InternalProgram, and a device of none of these kinds is left
                            // unchanged. Only Condition 1 counts as disabled here; every other
                            // value, not just 0, takes the enabled branch.
                            if (deviceToBeChanged is Point)
                            {
                                Point point = (Point)deviceToBeChanged;
                                if (args.Condition == 1)
                                {
                                    point.State = StateType.Disabled;
                                }
                                else if (point.PointType == PointType.ArmingDevice)
                                {
                                    point.State = StateType.Disarmed;
                                    point.RefreshState();
                                }
                                else
                                {
                                    point.State = StateType.Normal;
                                }
                            }
                            else if (deviceToBeChanged is Output)
                            {
                                ((Output)deviceToBeChanged).State = args.Condition == 1 ? StateType.Disabled : StateType.Active;
                            }
                            else if (deviceToBeChanged is SystemDevice)
                            {
                                ((SystemDevice)deviceToBeChanged).State = args.Condition == 1 ? StateType.Disabled : StateType.Active;
                            }
                            else if (deviceToBeChanged is InternalProgram)
                            {
                                ((InternalProgram)deviceToBeChanged).State = args.Condition == 1 ? StateType.Enabled : StateType.Disarmed;
                            }
                            // Internal programs map differently from the other kinds: Condition 1
                            // gives Enabled and any other value gives Disarmed. Outputs and system
                            // devices go to Active, not Normal, when enabled.
                            break;
                        case EventMessageTypes.Unknown:
                        case EventMessageTypes.Trouble:
                            // A trouble report must not erase the deactivation on a system device.
                            // Example: a system device in Deactivated that receives Condition 1
                            // goes to TroubleAndDeactivated, and Condition 0 later returns it to
                            // Deactivated, not Normal. A system device that is not deactivated,
                            // and every other device, switches between Trouble and Normal.
                            if (deviceToBeChanged is SystemDevice)
                            {
                                StateType state = deviceToBeChanged.State;
                                if (state == StateType.Deactivated || state == StateType.TroubleAndDeactivated)
                                {
                                    switch (args.Condition)
                                    {
                                        case 1:
                                        case 2:
                                            deviceToBeChanged.State = StateType.TroubleAndDeactivated;
                                            break;
                                        case 0:
                                            deviceToBeChanged.State = StateType.Deactivated;
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (args.Condition)
                                    {
                                        case 1:
                                        case 2:
                                            deviceToBeChanged.State = StateType.Trouble;
                                            break;
                                        case 0:
                                            deviceToBeChanged.State = StateType.Normal;
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                switch (args.Condition)
                                {
                                    case 1:
                                    case 2:
                                        deviceToBeChanged.State = StateType.Trouble;
                                        break;
                                    case 0:
                                        deviceToBeChanged.State = StateType.Normal;
                                        break;
                                }
                            }
                            break;
                        default:
                            // Two-SIID event types without a case are only logged as warnings, and
                            // the device keeps its state.
                            logger.WarnFormat("TODO: OnEventMessageTwoSiidReceived: event {0} not handled for {1}/{2} (Condition: {3})).", args.EventType, args.SIID1, args.SIID2, args.Condition);
                            break;
                    }
                    // Logged even when no case changed the state, so the value shown can be the
                    // old one.
                    logger.DebugFormat("Device {0} set to {1}", deviceToBeChanged.Siid, deviceToBeChanged.State);
                }
                else if (e is EventMessageOneSiidReceivedEventArgs)
                {
                    EventMessageOneSiidReceivedEventArgs args = e as EventMessageOneSiidReceivedEventArgs;
                    switch (args.EventType)
                    {
                        case EventMessageTypes.Unknown:
                            // GetDeviceBySiid with one SIID returns a sequence, so every device
                            // that shares the SIID gets the same state. Condition 1 gives
                            // FaultCleared and any other value gives Active.
                            foreach (MapDevice mapDevice in connectedPanel.GetDeviceBySiid(args.SIID))
                            {
                                mapDevice.State = args.Condition == 1 ? StateType.FaultCleared : StateType.Active;
                                logger.DebugFormat("Device {0} set to {1}", mapDevice.Siid, mapDevice.State);
                            }
                            break;
                        case EventMessageTypes.Isolate:
                            foreach (MapDevice mapDevice in connectedPanel.GetDeviceBySiid(args.SIID))
                            {
                                // Condition 0 is the deactivating direction here. A device already
                                // in Trouble keeps that as TroubleAndDeactivated, and any other
                                // state becomes Deactivated.
                                if (args.Condition == 0)
                                {
                                    StateType oldState = mapDevice.State;
                                    if (oldState == StateType.Trouble || oldState == StateType.TroubleAndDeactivated)
                                    {
                                        mapDevice.State = StateType.TroubleAndDeactivated;
                                    }
                                    else
                                    {
                                        mapDevice.State = StateType.Deactivated;
                                    }
                                }
                                else
                                {
                                    // Any nonzero Condition lifts the isolation.
                                    // TroubleAndDeactivated falls back to Trouble, and every other
                                    // state goes to Normal.
                                    StateType oldState = mapDevice.State;
                                    if (oldState == StateType.TroubleAndDeactivated)
                                    {
                                        mapDevice.State = StateType.Trouble;
                                    }
                                    else
                                    {
                                        mapDevice.State = StateType.Normal;
                                    }
                                }
                                logger.DebugFormat("Device {0} set to {1}", mapDevice.Siid, mapDevice.State);
                            }
                            break;
                        default:
                            // Only Unknown and Isolate are handled for one-SIID device messages,
                            // matching what HandleEventMessageOneSiid routes here. Other types are
                            // logged.
                            logger.WarnFormat("TODO: OnEventMessageOneSiidReceived: event type {0} not handled for {1} (Condition: {2}).", args.EventType, args.SIID, args.Condition);
                            break;
                    }
                }
                else if (e is DeviceStatusReceivedEventArgs)
                {
                    DeviceStatusReceivedEventArgs args = e as DeviceStatusReceivedEventArgs;
                    logger.DebugFormat("Device DeviceStatus Event: Siid {0}, Logical state {1}, Physical State {2} Operational State {3} Logical State Modified {4} and thread id {5}",
                    args.Status.SIID, args.Status.LogicalState, args.Status.PhysicalState, args.Status.OperatingState, args.Status.LogicalStateModifier, Thread.CurrentThread.ManagedThreadId);

                    // The logical state is applied to every device that has the status SIID. The
                    // thread id logged above shows that this runs on the state machine thread.
                    foreach (MapDevice deviceToBeUpdated in connectedPanel.GetDeviceBySiid(args.Status.SIID))
                    {
                        if (deviceToBeUpdated != null)
                        {
                            // In test mode, each device that receives a status is removed from the
                            // TestConnection instance before its state is updated.
                            if (Settings.Instance.ExecuteTest)
                            {
                                TestConnection.GetInstance().RemoveItem(deviceToBeUpdated);
                            }
                        }
                        // A Disabled device ignores device status completely; only the log line
                        // below still runs for it.
                        if (deviceToBeUpdated.State != StateType.Disabled)
                        {
                            // Both Fault and Trouble map to Fault, while RemoteFault maps to
                            // Trouble. Logical states without a case are logged and leave the
                            // state unchanged.
                            switch (args.Status.LogicalState)
                            {
                                case LogicalStateTypes.Normal:
                                    deviceToBeUpdated.State = StateType.Normal;
                                    break;
                                case LogicalStateTypes.Fault:
                                case LogicalStateTypes.Trouble:
                                    deviceToBeUpdated.State = StateType.Fault;
                                    break;
                                case LogicalStateTypes.TamperInt:
                                    deviceToBeUpdated.State = StateType.TamperInternal;
                                    break;
                                case LogicalStateTypes.RemoteFault:
                                    deviceToBeUpdated.State = StateType.Trouble;
                                    break;
                                case LogicalStateTypes.Alarm:
                                    // An alarm with physical state NotConnectDev is applied only
                                    // to system devices, and other device kinds keep their state
                                    // in that case. An alarm with any other physical state gives
                                    // Active for every device.
                                    if (args.Status.PhysicalState == PhysicalStateTypes.NotConnectDev)
                                    {
                                        var systemDevice = deviceToBeUpdated as SystemDevice;
                                        if (systemDevice != null)
                                        {
                                            if (systemDevice.SystemDeviceType != SystemDeviceType.ArmingDevice)
                                            {
                                                // Starts as disarmed and becomes false as soon as
                                                // any area holding the device is Armed; a null list
                                                // counts as disarmed. Example: a device in two
                                                // areas, one of them Armed, ends in Fault. A device
                                                // whose areas are all not Armed, or that is in no
                                                // area, ends in Trouble.
                                                Boolean isDisarmed = true;
                                                List<Area> areas = connectedPanel.GetAreaByDeviceSiid(args.Status.SIID);
                                                if (areas != null)
                                                {
                                                    foreach (Area area in areas)
                                                    {
                                                        if (area != null && area.State == StateType.Armed)
                                                        {
                                                            isDisarmed = false;
                                                        }
                                                    }
                                                }
                                                systemDevice.State = isDisarmed ? StateType.Trouble : StateType.Fault;
                                            }
                                            else
                                            {
                                                // System devices of type ArmingDevice become Active
                                                // on this alarm instead of taking the area-based
                                                // fault.
                                                deviceToBeUpdated.State = StateType.Active;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        deviceToBeUpdated.State = StateType.Active;
                                    }
                                    break;
                                default:
                                    logger.WarnFormat("TODO: OnDeviceStatusReceived for device {0}, logical state={1}, physical state={2}, operating state={3}",args.Status.SIID, args.Status.LogicalState, args.Status.PhysicalState, args.Status.OperatingState);
                                    break;
                            }
                        }
                        logger.DebugFormat("Device {0} set to {1}", deviceToBeUpdated.Siid, deviceToBeUpdated.State);
                    }
                }
                else if (e is BlockStatusReceivedEventArgs)
                {
                    BlockStatusReceivedEventArgs args = e as BlockStatusReceivedEventArgs;
                    // The builder only collects the SIIDs for the debug log. Its argument is a
                    // starting capacity, not a limit, and each SIID is followed by a comma and a
                    // space.
                    StringBuilder siids = new StringBuilder(args.PointSIIDs.Count);
                    foreach (string siid in args.PointSIIDs)
                    {
                        siids.AppendFormat("{0}, ", siid);
                    }
                    logger.DebugFormat("Received event BlockStatusReceived with areaSiid {0} block id {1} and device siids {2}", args.AreaSIID, args.BlockId, siids);
                    // Each listed point SIID can match several devices. Select gives one sequence
                    // per SIID and SelectMany joins them, so every match becomes Disabled. A SIID
                    // with no devices adds nothing.
                    foreach (MapDevice mapDevice in args.PointSIIDs.Select(siid => connectedPanel.GetDeviceBySiid(siid)).SelectMany(devs => devs))
                    {
                        mapDevice.State = StateType.Disabled;
                        logger.DebugFormat("Device {0} set to {1}", mapDevice.Siid, mapDevice.State);
                    }
                }
                else if (e is BypassStatusReceivedEventArgs)
                {
                    BypassStatusReceivedEventArgs args = e as BypassStatusReceivedEventArgs;
                    StringBuilder infos = new StringBuilder(args.BypassInfos.Count);
                    foreach (BypassInfo info in args.BypassInfos)
                    {
                        infos.AppendFormat("{0}, ", info.SIID);
                    }
                    logger.DebugFormat("Received event BypassStatusReceived with areaSiid {0} bypass id {1} and device siids {2}", args.AreaSIID, args.BypassId, infos);
                    // Uses the same joining as the block status, but every matched device is set
                    // to Bypass, whatever state it had before.
                    foreach (MapDevice mapDevice in args.BypassInfos.Select(info => connectedPanel.GetDeviceBySiid(info.SIID)).SelectMany(devs => devs))
                    {
                        mapDevice.State = StateType.Bypass;
                        logger.DebugFormat("Device {0} set to {1}", mapDevice.Siid, mapDevice.State);
                    }
                }
                else if (e is ArmingDeviceStatusReceivedEventArgs)
                {
                    ArmingDeviceStatusReceivedEventArgs args = e as ArmingDeviceStatusReceivedEventArgs;
                    logger.DebugFormat("Arming Device Status recevied with info siid {0}, physical state {1}, logical state {2} and arming state {3}", args.Status.SIID, args.Status.PhysicalState, args.Status.LogicalState, args.Status.ArmingState);

                    // Arming device status is applied through the point lookup, not the device
                    // lookup. Points that are not arming devices, and Disabled arming device
                    // points, keep their state. Armed and InternalArmed both give Armed, the two
                    // disarmed values give Disarmed, and any other value gives Unknown.
                    Point pointToBeUpdated = connectedPanel.GetPointBySiid(args.Status.SIID);
                    if (pointToBeUpdated != null)
                    {
                        if (pointToBeUpdated.PointType == PointType.ArmingDevice)
                        {
                            if (pointToBeUpdated.State != StateType.Disabled)
                            {
                                switch (args.Status.ArmingState)
                                {
                                    case ArmingDeviceConditionTypes.InternalArmed:
                                    case ArmingDeviceConditionTypes.Armed:
                                        pointToBeUpdated.State = StateType.Armed;
                                        break;
                                    case ArmingDeviceConditionTypes.InternalDisarmed:
                                    case ArmingDeviceConditionTypes.Disarmed:
                                        pointToBeUpdated.State = StateType.Disarmed;
                                        break;
                                    default:
                                        pointToBeUpdated.State = StateType.Unknown;
                                        break;
                                }
                            }
                        }
                        logger.DebugFormat("Arming Device {0} set to {1}", pointToBeUpdated.Siid, pointToBeUpdated.State);
                    }
                    else
                    {
                        // An unknown point SIID is logged with the logical and physical state, and
                        // nothing is changed.
                        logger.ErrorFormat("No point found for siid {0}. Event ArmingDeviceStatusReceived logical state={1}, physical state={2}", args.Status.SIID, args.Status.LogicalState, args.Status.PhysicalState);
                    }
                }
                else
                {
                    // Reached for argument types that have no branch in this method.
                    logger.WarnFormat("Received unknown event: {0}", e.GetType());
                }
            }
            else
            {
                logger.Debug("event argument of device state is null");
            }
        }

        /// <summary>
        /// Resolves the state of a point whose status is neither plain normal nor a mapped fault,
        /// using the areas that contain it. Areas are visited in list order and each one may write
        /// the state, so a later area can overwrite what an earlier one set. A point that belongs
        /// to no area becomes Active.
        /// </summary>
        private void UpdatePointActiveState(Point point, PointStatus pointStatus)
        {
            List<Area> areas = this.connectedPanel.GetAreaByDeviceSiid(point.Siid);
            if (areas.Count != 0)
            {
                foreach (Area area in areas)
                {
                    logger.DebugFormat("Found area {0} (state {1}) of device: {2}", area.Siid, area.State, point.Siid);
                    // In an Armed area, only an Alarm with physical state NotConnectDev changes
                    // the point. Intrusion and bolt points go to IntrusionAlarm and tamper points
                    // to TamperExternal. Other point types, and other status values, keep their
                    // current state.
                    switch (area.State)
                    {
                        case StateType.Armed:
                            if (pointStatus.LogicalState == LogicalStateTypes.Alarm && pointStatus.PhysicalState == PhysicalStateTypes.NotConnectDev)
                            {
                                switch (point.PointType)
                                {
                                    case PointType.IntrusionPoint:
                                    case PointType.BoltPoint:
                                        point.State = StateType.IntrusionAlarm;
                                        break;
                                    case PointType.Tamper:
                                        point.State = StateType.TamperExternal;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;

                        default:
                            // In an area in any state other than Armed, the point's internal
                            // programs decide; this loop only logs them.
                            foreach (InternalProgram internalProgram in point.InternalPrograms)
                            {
                                logger.DebugFormat("State of Internal Program {0} of point {1} is {2}", internalProgram.Number, point.Siid, internalProgram.State);
                            }
                            // If any internal program linked to the point is Armed, intrusion and
                            // bolt points go to InternalAlarm and tamper points to TamperInternal,
                            // while other types keep their state. With no Armed program, or none
                            // linked, every point type goes to Active.
                            if (point.InternalPrograms.Any(internalProgram => internalProgram.State == StateType.Armed))
                            {
                                logger.Debug("Setting state of point to internal");
                                switch (point.PointType)
                                {
                                    case PointType.IntrusionPoint:
                                    case PointType.BoltPoint:
                                        point.State = StateType.InternalAlarm;
                                        break;
                                    case PointType.Tamper:
                                        point.State = StateType.TamperInternal;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            else
                            {
                                logger.DebugFormat("Setting state of point to active because no int progs assigned which are armed");
                                point.State = StateType.Active;
                            }
                            break;
                    }
                }
            }
            else
            {
                logger.DebugFormat("No area found for point: {0} setting state to active", point.Siid);
                point.State = StateType.Active;
            }
            // Logs the final state after all areas were applied, which can be unchanged if no
            // branch wrote to the point.
            logger.DebugFormat("Setting state of point {0} to {1} from UpdatePointActiveStateMethod", point.Siid, point.State);
        }

        /// <summary>
        /// Method for updating <see cref="Point">Point</see> state based on <see cref="the HandleStateChange MethodUpdateState"></see>
        /// </summary>
        /// <param name="e">Event argument</param>
        public void UpdatePointState(Object e)
        {
            // Dispatches on the argument type like UpdateDeviceState, but resolves points instead
            // of devices.
            if (e is EventMessageTwoSiidReceivedEventArgs)
            {
                EventMessageTwoSiidReceivedEventArgs args = e as EventMessageTwoSiidReceivedEventArgs;
                logger.DebugFormat("EventMessageTwoSiid: Condition {0}, EventType {1}, Siid1 {2}, Siid2 {3}", args.Condition, args.EventType, args.SIID1, args.SIID2);

                // For two-SIID events, SIID2 is used as the point SIID and SIID1 as the area SIID.
                Point pointToBeUpdated = connectedPanel.GetPointBySiid(args.SIID2);

                if (pointToBeUpdated != null)
                {
                    Area area = connectedPanel.GetAreaBySiid(args.SIID1);

                    // isDisarmed is true only when the area exists and is Disarmed; a missing area
                    // counts as not disarmed. It picks between paired states below. For example,
                    // AlarmPoint with Condition 1 gives IntrusionAlarm for an intrusion point in a
                    // Disarmed area and Alarm otherwise.
                    bool isDisarmed = false;
                    if (area != null && area.State == StateType.Disarmed)
                    {
                        isDisarmed = true;
                    }

                    switch (args.EventType)
                    {
                        // Loop shortcut and fire events only change fire points; other point types
                        // keep their state, and no warning is logged. A shortcut sets FireExternal
                        // and a fire sets FireInternal.
                        case EventMessageTypes.LoopShortcut:
                            if (pointToBeUpdated.PointType == PointType.FirePoint)
                            {
                                switch (args.Condition)
                                {
                                    case 1:
                                    case 2:
                                        pointToBeUpdated.State = StateType.FireExternal;
                                        break;
                                    case 0:
                                        pointToBeUpdated.State = StateType.Normal;
                                        break;
                                }
                            }
                            break;

                        case EventMessageTypes.Fire:
                            if (pointToBeUpdated.PointType == PointType.FirePoint)
                            {
                                switch (args.Condition)
                                {
                                    case 1:
                                    case 2:
                                        pointToBeUpdated.State = StateType.FireInternal;
                                        break;
                                    case 0:
                                        pointToBeUpdated.State = StateType.Normal;
                                        break;
                                }
                            }
                            break;

                        case EventMessageTypes.IntrusionPointAntimask:
                            // Antimask applies only to intrusion points. For any other type, a
                            // warning is logged and the state stays as it was.
                            if (pointToBeUpdated.PointType == PointType.IntrusionPoint)
                            {
                                switch (args.Condition)
                                {
                                    case 1:
                                    case 2:
                                        pointToBeUpdated.State = StateType.Antimask;
                                        break;
                                    case 0:
                                        pointToBeUpdated.State = StateType.Normal;
                                        break;
                                }

                                // This only adds a warning and does not change the state.
                                if (!isDisarmed)
                                {
                                    logger.WarnFormat("WARNING: OnEventMessageTwoSiidReceived: event IntrusionPointAntimask for {0}/{1} (Condition: {2}) sent to point wihin area which is not disarmed.", args.SIID1, args.SIID2, args.Condition);
                                }
                            }
                            else
                            {
                                logger.WarnFormat("WARNING: OnEventMessageTwoSiidReceived: event IntrusionPointAntimask not handled for {0}/{1} (Condition: {2}).", args.SIID1, args.SIID2, args.Condition);
                            }
                            break;
                        case EventMessageTypes.InternalAlarm:
                            // An internal alarm sets InternalAlarm for every point type, without
                            // looking at the area.
                            switch (args.Condition)
                            {
                                case 1:
                                case 2:
                                    pointToBeUpdated.State = StateType.InternalAlarm;
                                    break;
                                case 0:
                                    pointToBeUpdated.State = StateType.Normal;
                                    break;
                            }
                            break;

                        case EventMessageTypes.AlarmPoint:
                            // AlarmPoint picks the alarm state from the point type. Fire points
                            // get FireInternal in a Disarmed area and FireExternal otherwise.
                            // Types other than intrusion, technical and fire are only logged.
                            switch (pointToBeUpdated.PointType)
                            {
                                case PointType.IntrusionPoint:
                                    switch (args.Condition)
                                    {
                                        case 1:
                                        case 2:
                                            pointToBeUpdated.State = isDisarmed ? StateType.IntrusionAlarm : StateType.Alarm;
                                            break;
                                        case 0:
                                            pointToBeUpdated.State = StateType.Normal;
                                            break;
                                    }
                                    break;
                                case PointType.TechnicalPoint:
                                    switch (args.Condition)
                                    {
                                        case 1:
                                        case 2:
                                            pointToBeUpdated.State = StateType.TechnicalAlarm;
                                            break;
                                        case 0:
                                            pointToBeUpdated.State = StateType.Normal;
                                            break;
                                    }
                                    break;
                                case PointType.FirePoint:
                                    switch (args.Condition)
                                    {
                                        case 1:
                                        case 2:
                                            pointToBeUpdated.State = isDisarmed ? StateType.FireInternal : StateType.FireExternal;
                                            break;
                                        case 0:
                                            pointToBeUpdated.State = StateType.Normal;
                                            break;
                                    }
                                    break;
                                default:
                                    logger.WarnFormat("TODO: OnEventMessageTwoSiidReceived: event AlarmPoint point type {3} not handled for {0}/{1} (Condition: {2}).", args.SIID1, args.SIID2, args.Condition, pointToBeUpdated.PointType);
                                    break;
                            }
                            break;

                        case EventMessageTypes.HoldUpOrPanic:
                            switch (args.Condition)
                            {
                                case 1:
                                case 2:
                                    pointToBeUpdated.State = StateType.Holdup;
                                    break;
                                case 0:
                                    pointToBeUpdated.State = StateType.Normal;
                                    break;
                            }
                            break;

                        case EventMessageTypes.DuressOrPanic:
                            switch (args.Condition)
                            {
                                case 1:
                                case 2:
                                    pointToBeUpdated.State = StateType.Duress;
                                    break;
                                case 0:
                                    pointToBeUpdated.State = StateType.Normal;
                                    break;
                            }
                            break;

                        // Like the device case, removal gives Trouble only in a Disarmed area and
                        // Fault otherwise, including when the area is not found.
                        case EventMessageTypes.DeviceRemoved:
                            switch (args.Condition)
                            {
                                case 1:
                                case 2:
                                    pointToBeUpdated.State = isDisarmed ? StateType.Trouble : StateType.Fault;
                                    break;
                                case 0:
                                    pointToBeUpdated.State = StateType.Normal;
                                    break;
                            }
                            break;
                        case EventMessageTypes.WalkTest:
                            // A walk test is entered only on Condition 1. Unlike most events here,
                            // Condition 2 leaves the state unchanged.
                            switch (args.Condition)
                            {
                                case 1:
                                    pointToBeUpdated.State = StateType.WalkTest;
                                    break;
                                case 0:
                                    pointToBeUpdated.State = StateType.Normal;
                                    break;
                            }
                            break;
                        // Remote fault and trouble reports both switch between Trouble and Normal,
                        // for every point type.
                        case EventMessageTypes.RemoteFault:
                        case EventMessageTypes.Trouble:
                            switch (args.Condition)
                            {
                                case 1:
                                case 2:
                                    pointToBeUpdated.State = StateType.Trouble;
                                    break;
                                case 0:
                                    pointToBeUpdated.State = StateType.Normal;
                                    break;
                            }
                            break;
                        case EventMessageTypes.FaultActuationPoint:
                        case EventMessageTypes.FaultIdentificationFire:
                            // Fault reports for actuation or identification only change fire
                            // points, to Trouble or back to Normal.
                            if (pointToBeUpdated.PointType == PointType.FirePoint)
                            {
                                switch (args.Condition)
                                {
                                    case 1:
                                    case 2:
                                        pointToBeUpdated.State = StateType.Trouble;
                                        break;
                                    case 0:
                                        pointToBeUpdated.State = StateType.Normal;
                                        break;
                                }
                            }
                            break;
                        default:
                            logger.WarnFormat("TODO: OnEventMessageTwoSiidReceived: event {0} not handled for {1}/{2} (Condition: {3})).", args.EventType, args.SIID1, args.SIID2, args.Condition);
                            break;
                    }

                    logger.Debug(string.Format("Point {0} set to {1}", pointToBeUpdated.Siid, pointToBeUpdated.State));
                }
                else
                {
                    // When no point has SIID2 but a system device does, the whole event is passed
                    // to UpdateDeviceState, which finds the device from both SIIDs. This is how
                    // point-routed events such as DeviceRemoved, DuressOrPanic and Trouble reach
                    // system devices.
                    if (connectedPanel.GetSystemDeviceBySiid(args.SIID2) != null)
                    {
                        logger.Debug("Call update device state from Update Point state");
                        UpdateDeviceState(e);
                    }
                    else
                    {
                        logger.ErrorFormat("No point found for siid {0}. Event OnEventMessageTwoSiidReceived event message type={1}, condition={2}", args.SIID2, args.EventType, args.Condition);
                    }
                }
            }
            else if (e is EventMessageOneSiidReceivedEventArgs)
            {
                EventMessageOneSiidReceivedEventArgs args = e as EventMessageOneSiidReceivedEventArgs;
                switch (args.EventType)
                {
                    case EventMessageTypes.RemoteFault:
                        // Every device with the SIID, not only points, is updated. Condition 1
                        // gives FaultCleared and any other value gives Active.
                        foreach (MapDevice mapDevice in connectedPanel.GetDeviceBySiid(args.SIID))
                        {
                            mapDevice.State = args.Condition == 1 ? StateType.FaultCleared : StateType.Active;
                            logger.DebugFormat("Point {0} set to {1}", mapDevice.Siid, mapDevice.State);
                        }
                        break;
                    default:
                        logger.WarnFormat("TODO: OnEventMessageOneSiidReceived: event type {0} not handled for {1} (Condition: {2}).", args.EventType, args.SIID, args.Condition);
                        break;
                }
            }
            else if (e is PointStatusReceivedEventArgs)
            {
                PointStatusReceivedEventArgs args = e as PointStatusReceivedEventArgs;
                Point pointToBeUpdated = connectedPanel.GetPointBySiid((args.Status).SIID);

                logger.DebugFormat("Point PointStatus: {0}, Logical state {1}, physical state {2}, activity state {3} and thread id {4}",
                    args.Status.SIID, args.Status.LogicalState, args.Status.PhysicalState, args.Status.ActivityStatus, Thread.CurrentThread.ManagedThreadId);

                // An unknown point SIID skips all of this and is logged as an error at the end.
                if (!(pointToBeUpdated == null))
                {
                    
                    // In test mode, the point is removed from the TestConnection instance before
                    // its state is set.
                    if (Settings.Instance.ExecuteTest)
                    {
                        TestConnection.GetInstance().RemoveItem(pointToBeUpdated);
                    }
                    // The point type selects the mapping. Most of the listed types keep a Disabled
                    // or Bypass state. For hold-up, duress, technical, trouble and tamper points,
                    // an open or short circuit sets Fault first, even on a disabled or bypassed
                    // point. Point types with no case keep their state.
                    switch (pointToBeUpdated.PointType)
                    {
                        case PointType.ArmingDevice:
                            // Arming devices look only at the logical state: RemoteFault gives
                            // FaultCleared and every other logical state gives Enabled, even over
                            // Disabled.
                            pointToBeUpdated.State = args.Status.LogicalState == LogicalStateTypes.RemoteFault ? StateType.FaultCleared : StateType.Enabled;
                            break;
                        case PointType.ExpansionModule:
                            // Disabled or bypassed expansion modules keep their state. Otherwise
                            // RemoteFault gives Trouble, Alarm gives Active, and any other logical
                            // state gives Normal.
                            if (pointToBeUpdated.State != StateType.Disabled && pointToBeUpdated.State != StateType.Bypass)
                            {
                                switch (args.Status.LogicalState)
                                {
                                    case LogicalStateTypes.RemoteFault:
                                        pointToBeUpdated.State = StateType.Trouble;
                                        break;
                                    case LogicalStateTypes.Alarm:
                                        pointToBeUpdated.State = StateType.Active;
                                        break;
                                    default:
                                        pointToBeUpdated.State = StateType.Normal;
                                        break;
                                }
                            }
                            break;
                        case PointType.FirePoint:
                            // Disabled or bypassed fire points keep their state. RemoteFault gives
                            // Trouble and Normal gives Normal, while logical states without a case
                            // only log a warning.
                            if (pointToBeUpdated.State != StateType.Bypass && pointToBeUpdated.State != StateType.Disabled)
                            {
                                switch (args.Status.LogicalState)
                                {
                                    case LogicalStateTypes.Alarm:
                                        List<Area> areas;
                                        areas = connectedPanel.GetAreaByDeviceSiid(pointToBeUpdated.Siid);
                                        Boolean isDisarmed = true;
                                        if (areas != null)
                                        {
                                            foreach (Area area in areas)
                                            {
                                                if (area.State == StateType.Disarmed)
                                                {
                                                    isDisarmed = false;
                                                }
                                            }
                                        }
                                        pointToBeUpdated.State = isDisarmed ? StateType.FireExternal : StateType.FireInternal;
                                        break;
                                    case LogicalStateTypes.RemoteFault:
                                        pointToBeUpdated.State = StateType.Trouble;
                                        break;
                                    case LogicalStateTypes.Normal:
                                        pointToBeUpdated.State = StateType.Normal;
                                        break;
                                    default:
                                        logger.WarnFormat("NOT SUPPORTED: PointStatusReceived event FirePoint for {0}, logical state={1}, physical state={2}.", args.Status.SIID,
                                        args.Status.LogicalState, args.Status.PhysicalState);
                                        break;
                                }
                            }
                            break;
                        case PointType.HoldUpPoint:
                            // The open or short circuit on the external device is checked before
                            // the Disabled and Bypass guard, so it turns even a bypassed or
                            // disabled hold-up point to Fault.
                            if (args.Status.PhysicalState == PhysicalStateTypes.NotConnectExtDevOpenCircuit ||
                                args.Status.PhysicalState == PhysicalStateTypes.NotConnectExtDevShortCircuit)
                            {
                                pointToBeUpdated.State = StateType.Fault;
                            }
                            else if (pointToBeUpdated.State != StateType.Bypass && pointToBeUpdated.State != StateType.Disabled)
                            {
                                // Alarm gives Holdup and RemoteFault gives Trouble. Other logical
                                // states are logged and leave the point unchanged.
                                switch (args.Status.LogicalState)
                                {
                                    case LogicalStateTypes.Normal:
                                        pointToBeUpdated.State = StateType.Normal;
                                        break;
                                    case LogicalStateTypes.Alarm:
                                        pointToBeUpdated.State = StateType.Holdup;
                                        break;
                                    case LogicalStateTypes.RemoteFault:
                                        pointToBeUpdated.State = StateType.Trouble;
                                        break;
                                    default:
                                        logger.WarnFormat("TODO: PointStatusReceived event for HoldUpPoint {0} not updated, logical state={1}, physical state={2} .", args.Status.SIID, args.Status.LogicalState, args.Status.PhysicalState);
                                        break;
                                }
                                
                            }
                            break;
                        case PointType.DuressPoint:
                            // Uses the same order as hold-up points, but duress points map Alarm
                            // to Duress and also map a logical Fault to Fault.
                            if (args.Status.PhysicalState == PhysicalStateTypes.NotConnectExtDevOpenCircuit ||
                                args.Status.PhysicalState == PhysicalStateTypes.NotConnectExtDevShortCircuit)
                            {
                                pointToBeUpdated.State = StateType.Fault;
                            }
                            else if (pointToBeUpdated.State != StateType.Bypass && pointToBeUpdated.State != StateType.Disabled)
                            {
                                switch (args.Status.LogicalState)
                                {
                                    case LogicalStateTypes.Normal:
                                        pointToBeUpdated.State = StateType.Normal;
                                        break;
                                    case LogicalStateTypes.Alarm:
                                        pointToBeUpdated.State = StateType.Duress;
                                        break;
                                    case LogicalStateTypes.Fault:
                                        pointToBeUpdated.State = StateType.Fault;
                                        break;
                                    case LogicalStateTypes.RemoteFault:
                                        pointToBeUpdated.State = StateType.Trouble;
                                        break;
                                    default:
                                        logger.WarnFormat("TODO: PointStatusReceived event for DuressPoint {0} not updated, logical state={1}, physical state={2} .", args.Status.SIID, args.Status.LogicalState, args.Status.PhysicalState);
                                        break;
                                }
                            }
                            break;
                        case PointType.IntrusionPoint:
                            if (pointToBeUpdated.State != StateType.Disabled && pointToBeUpdated.State != StateType.Bypass)
                            {
                                // The checks run in this order, so a NotConnectSensors physical
                                // state gives Trouble even when the logical state is Normal.
                                // Antimask is chosen only when the logical state is not Normal.
                                // Everything else, such as an alarm, is resolved from the point's
                                // areas and internal programs by UpdatePointActiveState.
                                if(args.Status.PhysicalState == PhysicalStateTypes.NotConnectSensors)
                                {
                                    pointToBeUpdated.State = StateType.Trouble;
                                }
                                else if(args.Status.LogicalState == LogicalStateTypes.Normal)
                                {
                                    pointToBeUpdated.State = StateType.Normal;
                                }
                                else if(args.Status.PhysicalState == PhysicalStateTypes.NotConnectAntiMask)
                                {
                                    pointToBeUpdated.State = StateType.Antimask;
                                }
                                else
                                {
                                    logger.DebugFormat("Point {0} requesting point active state with logic state: {1} and physic state {2}", pointToBeUpdated.Siid, args.Status.LogicalState, args.Status.PhysicalState);
                                    UpdatePointActiveState(pointToBeUpdated, args.Status);
                                }
                            }
                            break;
                        case PointType.TechnicalPoint:
                            if (args.Status.PhysicalState == PhysicalStateTypes.NotConnectExtDevOpenCircuit ||
                                args.Status.PhysicalState == PhysicalStateTypes.NotConnectExtDevShortCircuit)
                            {
                                pointToBeUpdated.State = StateType.Fault;
                            }
                            else if (pointToBeUpdated.State != StateType.Disabled && pointToBeUpdated.State != StateType.Bypass)
                            {
                                // Technical points resolve an alarm through
                                // UpdatePointActiveState. For a technical point, that gives Active
                                // in a non-armed area with no Armed internal program and otherwise
                                // leaves the state unchanged.
                                switch (args.Status.LogicalState)
                                {
                                    case LogicalStateTypes.Normal:
                                        pointToBeUpdated.State = StateType.Normal;
                                        break;
                                    case LogicalStateTypes.Alarm:
                                        UpdatePointActiveState(pointToBeUpdated, args.Status);
                                        break;
                                    case LogicalStateTypes.Fault:
                                        pointToBeUpdated.State = StateType.Fault;
                                        break;
                                    case LogicalStateTypes.RemoteFault:
                                        pointToBeUpdated.State = StateType.Trouble;
                                        break;
                                    default:
                                        logger.WarnFormat("TODO: PointStatusReceived event for Technical Point {0} not updated, logical state={1}, physical state={2} .", args.Status.SIID, args.Status.LogicalState, args.Status.PhysicalState);
                                        break;
                                }
                            }
                            break;
                        case PointType.TroublePoint:
                            if (args.Status.PhysicalState == PhysicalStateTypes.NotConnectExtDevOpenCircuit ||
                                args.Status.PhysicalState == PhysicalStateTypes.NotConnectExtDevShortCircuit)
                            {
                                pointToBeUpdated.State = StateType.Fault;
                            }
                            else if (pointToBeUpdated.State != StateType.Disabled && pointToBeUpdated.State != StateType.Bypass)
                            {
                                // Trouble points report both RemoteFault and Alarm as Trouble.
                                switch (args.Status.LogicalState)
                                {
                                    case LogicalStateTypes.Normal:
                                        pointToBeUpdated.State = StateType.Normal;
                                        break;
                                    case LogicalStateTypes.RemoteFault:
                                    case LogicalStateTypes.Alarm:
                                        pointToBeUpdated.State = StateType.Trouble;
                                        break;
                                    default:
                                        logger.WarnFormat("TODO: PointStatusReceived event for Trouble Point {0} not updated, logical state={1}, physical state={2} .", args.Status.SIID, args.Status.LogicalState, args.Status.PhysicalState);
                                        break;
                                }
                            }
                            break;
                        case PointType.BoltPoint:
                            // Bolt points have no Disabled or Bypass guard and no circuit check,
                            // so every status applies. An alarm is resolved through the point's
                            // areas.
                            switch (args.Status.LogicalState)
                            {
                                case LogicalStateTypes.Normal:
                                    pointToBeUpdated.State = StateType.Normal;
                                    break;
                                case LogicalStateTypes.Alarm:
                                    UpdatePointActiveState(pointToBeUpdated, args.Status);
                                    break;
                                case LogicalStateTypes.RemoteFault:
                                    pointToBeUpdated.State = StateType.Trouble;
                                    break;
                                default:
                                    logger.WarnFormat("TODO: PointStatusReceived event for Bolt Point {0} not updated, logical state={1}, physical state={2} .", args.Status.SIID, args.Status.LogicalState, args.Status.PhysicalState);
                                    break;
                            }
                            break;
                        case PointType.Tamper:
                            if (args.Status.PhysicalState == PhysicalStateTypes.NotConnectExtDevOpenCircuit ||
                                args.Status.PhysicalState == PhysicalStateTypes.NotConnectExtDevShortCircuit)
                            {
                                pointToBeUpdated.State = StateType.Fault;
                            }
                            else
                            {
                                // Tamper points have no Disabled or Bypass guard either. Every
                                // logical state other than RemoteFault and Normal goes through
                                // UpdatePointActiveState, where a tamper point can become
                                // TamperExternal, TamperInternal or Active.
                                switch (args.Status.LogicalState)
                                {
                                    case LogicalStateTypes.RemoteFault:
                                        pointToBeUpdated.State = StateType.Trouble;
                                        break;
                                    case LogicalStateTypes.Normal:
                                        pointToBeUpdated.State = StateType.Normal;
                                        break;
                                    default:
                                        UpdatePointActiveState(pointToBeUpdated, args.Status);
                                        break;
                                }
                            }
                            break;
                    }
                    logger.DebugFormat("Point {0} set to {1}", pointToBeUpdated.Siid, pointToBeUpdated.State);
                }
                else
                {
                    logger.ErrorFormat("No point found for siid {0}. Event PointStatusReceived logical state={1}, physical state={2}", args.Status.SIID,
                                       args.Status.LogicalState, args.Status.PhysicalState);
                }
            }
            else if (e is ArmingDeviceStatusReceivedEventArgs)
            {
                ArmingDeviceStatusReceivedEventArgs args = e as ArmingDeviceStatusReceivedEventArgs;
                logger.DebugFormat("Arming Device Status recevied with info siid {0}, physical state {1}, logical state {2} and arming state {3}", args.Status.SIID, args.Status.PhysicalState, args.Status.LogicalState, args.Status.ArmingState);
                // Uses the same mapping as the arming device branch of UpdateDeviceState, except
                // that a Disabled arming device point is overwritten here as well.
                Point pointToBeUpdated = connectedPanel.GetPointBySiid(args.Status.SIID);
                if (pointToBeUpdated != null)
                {
                    if (pointToBeUpdated.PointType == PointType.ArmingDevice)
                    {
                        switch (args.Status.ArmingState)
                        {
                            case ArmingDeviceConditionTypes.InternalArmed:
                            case ArmingDeviceConditionTypes.Armed:
                                pointToBeUpdated.State = StateType.Armed;
                                break;
                            case ArmingDeviceConditionTypes.InternalDisarmed:
                            case ArmingDeviceConditionTypes.Disarmed:
                                pointToBeUpdated.State = StateType.Disarmed;
                                break;
                            default:
                                pointToBeUpdated.State = StateType.Unknown;
                                break;
                        }
                    }
                    logger.DebugFormat("Arming Device {0} set to {1}", pointToBeUpdated.Siid, pointToBeUpdated.State);
                }
                else
                {
                    logger.ErrorFormat("No point found for siid {0}. Event ArmingDeviceStatusReceived logical state={1}, physical state={2}", args.Status.SIID, args.Status.LogicalState,
                                       args.Status.PhysicalState);
                }
            }
            else
            {
                logger.WarnFormat("Received unknown event: {0}", e.GetType());
            }
        }

        /// <summary>
        ///  Method for updating Output state based on <see cref="the HandleStateChange MethodUpdateState"></see>
        /// </summary>
        /// <param name="e">Event argument</param>
        public void UpdateOutputState(Object e)
        {
            // A null argument is ignored without any log.
            if (e != null)
            {
                if (e is EventMessageOneSiidReceivedEventArgs)
                {
                    EventMessageOneSiidReceivedEventArgs args = e as EventMessageOneSiidReceivedEventArgs;
                    Output outputToBeUpdated = connectedPanel.GetOutputBySiid(args.SIID);

                    logger.DebugFormat("OnEventMessageOneSiidReceived: event type {0} for {1} (Condition: {2}).", args.EventType, args.SIID, args.Condition);
                    // AcknowledgeCommand sets the output to Normal on Condition 1 and to Active on
                    // Condition 2. Other Condition values, and other event types, leave it
                    // unchanged.
                    switch (args.EventType)
                    {
                        case EventMessageTypes.AcknowledgeCommand:
                            if (args.Condition == 1)
                            {
                                outputToBeUpdated.State = StateType.Normal;
                            }
                            if (args.Condition == 2)
                            {
                                outputToBeUpdated.State = StateType.Active;
                            }
                            break;
                        default:
                            logger.WarnFormat("TODO: OnEventMessageOneSiidReceived: event type {0} not handled for {1} (Condition: {2}).", args.EventType, args.SIID, args.Condition);
                            break;
                    }

                    logger.DebugFormat("Output {0} set to {1}", outputToBeUpdated.Siid, outputToBeUpdated.State);
                }
                else if (e is OutputStatusReceivedEventArgs)
                {
                    OutputStatusReceivedEventArgs args = e as OutputStatusReceivedEventArgs;
                    Output outputToBeUpdated = connectedPanel.GetOutputBySiid((args.Status).SIID);

                    logger.DebugFormat("OutputStatusReceived for {0} output pattern={1}, logical state={2}, physical state={3} and thread id {4}", args.Status.SIID, args.Status.OutputPattern, args.Status.LogicalState, args.Status.PhysicalState, Thread.CurrentThread.ManagedThreadId);

                    if (outputToBeUpdated != null)
                    {
                        // In test mode, the output is removed from the TestConnection instance
                        // before its state is set.
                        if (Settings.Instance.ExecuteTest)
                        {
                            TestConnection.GetInstance().RemoveItem(outputToBeUpdated);
                        }
                        // Disabled outputs keep their state. NotConnected gives Fault, Off gives
                        // Normal, and every other output pattern gives Active.
                        if (outputToBeUpdated.State != StateType.Disabled)
                        {
                            switch (args.Status.OutputPattern)
                            {
                                case OutputPatternTypes.NotConnected:
                                    outputToBeUpdated.State = StateType.Fault;
                                    break;
                                case OutputPatternTypes.Off:
                                    outputToBeUpdated.State = StateType.Normal;
                                    break;
                                default:
                                    outputToBeUpdated.State = StateType.Active;
                                    break;
                            }
                        }
                        logger.DebugFormat("Output {0} set to {1}", outputToBeUpdated.Siid, outputToBeUpdated.State);
                    }
                    else
                    {
                        // An unknown output SIID is logged with the full status, and nothing is
                        // changed.
                        logger.ErrorFormat("No output found for siid: {0}. OutputStatusReceived output pattern={1}, logical state={2}, physical state={3} ", args.Status.SIID, args.Status.OutputPattern, args.Status.LogicalState, args.Status.PhysicalState);
                    }
                }
                else
                {
                    logger.WarnFormat("Received unknown event: {0}", e.GetType());
                }
            }
        }

        /// <summary>
        /// Method for updating <see cref="Area">Area</see> state based on <see cref="the HandleStateChange MethodUpdateState"></see>
        /// </summary>
        /// <param name="e">Event argument</param>
        public void UpdateAreaState(Object e)
        {
            if (e != null)
            {
                // The area is found from the single SIID. If none is found, the miss is logged and
                // the method returns before the switch.
                if (e is EventMessageOneSiidReceivedEventArgs)
                {
                    EventMessageOneSiidReceivedEventArgs args = e as EventMessageOneSiidReceivedEventArgs;
                    Area areaToBeUpdated = connectedPanel.GetAreaBySiid(args.SIID);
                    if (areaToBeUpdated == null)
                    {
                        logger.ErrorFormat("No area found for siid: {0}. Event {1} (Condition: {2})", args.SIID, args.EventType, args.Condition);
                        return;
                    }

                    switch (args.EventType)
                    {
                        // Condition 0 means disarmed for both arming completion and force arm; any
                        // other value gives Armed or ArmingForced.
                        case EventMessageTypes.ArmingCompleted:
                            areaToBeUpdated.State = args.Condition == 0 ? StateType.Disarmed : StateType.Armed;
                            break;
                        case EventMessageTypes.ForceArm:
                            areaToBeUpdated.State = args.Condition == 0 ? StateType.Disarmed : StateType.ArmingForced;
                            break;
                        case EventMessageTypes.ReadyToArm:
                            // Condition 0 sets Normal and then calls RefreshState(false) on the
                            // area; any other value marks the area Trouble. AreaPartlyArmed, which
                            // HandleEventMessageOneSiid also routes here, falls through to the
                            // warning below.
                            if (args.Condition == 0)
                            {
                                areaToBeUpdated.State = StateType.Normal;
                                areaToBeUpdated.RefreshState(false);
                            }
                            else
                            {
                                areaToBeUpdated.State = StateType.Trouble;
                            }
                            break;
                        default:
                            logger.WarnFormat("TODO: OnEventMessageOneSiidReceived: event type {0} not handled for {1} (Condition: {2}).", args.EventType, args.SIID, args.Condition);
                            break;
                    }

                    logger.DebugFormat("Area {0} set to {1}", areaToBeUpdated.Siid, areaToBeUpdated.State);
                }
                else if (e is AreaStatusReceivedEventArgs)
                {
                    AreaStatusReceivedEventArgs args = e as AreaStatusReceivedEventArgs;
                    Area areaToBeUpdated = connectedPanel.GetAreaBySiid(args.Status.AreaSiid);

                    logger.DebugFormat("AreaStatus recevied with arming state {0}, reday to arm state {1} and current alarm {2}", args.Status.ArmingState, args.Status.ReadyToArmState, args.Status.CurrentAlarm);
                    // An unknown area SIID is skipped after the debug log above, without an error.
                    if (areaToBeUpdated != null)
                    {
                        if (Settings.Instance.ExecuteTest)
                        {
                            TestConnection.GetInstance().RemoveItem(areaToBeUpdated);
                        }
                        if (Settings.Instance.ExecuteTest)
                        {
                            TestConnection.GetInstance().RemoveItem(areaToBeUpdated);
                        }
                        // ReadyToDisarm is checked first and wins over the ready-to-arm flags.
                        // Either the all-delay flag or the all-instant flag alone is enough for
                        // ReadyToArm, and with neither set the area is NotReadyToArm.
                        if (args.Status.ReadyToArmState.ReadyToDisarm) 
                        {
                            areaToBeUpdated.ReadyToArmState = ReadyToArmStateType.ReadyToDisarm;
                        }
                        else if (args.Status.ReadyToArmState.ReadyToArmAllDelay || args.Status.ReadyToArmState.ReadyToArmAllInstant)
                        {
                            areaToBeUpdated.ReadyToArmState = ReadyToArmStateType.ReadyToArm;
                        }
                        else
                        {
                            areaToBeUpdated.ReadyToArmState = ReadyToArmStateType.NotReadyToArm;
                        }

                        // Only Disarmed gives Disarmed. Delayed, Instant and any other arming
                        // state give Armed.
                        switch(args.Status.ArmingState)
                        {
                            case ArmingStateTypes.Disarmed:
                                areaToBeUpdated.State = StateType.Disarmed;
                                break;
                            case ArmingStateTypes.Delayed:
                            case ArmingStateTypes.Instant:
                            default:
                                areaToBeUpdated.State = StateType.Armed;
                                break;
                        }

                        logger.DebugFormat("Area {0} set to state {1} and ready to arm state {2} in thread id {3}", areaToBeUpdated.Siid, areaToBeUpdated.State, areaToBeUpdated.ReadyToArmState, Thread.CurrentThread.ManagedThreadId);
                    }
                }
                else if (e is ArmingStateChangeReceivedEventArgs)
                {
                    ArmingStateChangeReceivedEventArgs args = e as ArmingStateChangeReceivedEventArgs;
                    Area areaToBeUpdated = connectedPanel.GetAreaBySiid(args.AreaSIID);
                    // A non-disarmed arming change gives Armed, as the area status does.
                    areaToBeUpdated.State = args.Condition == ArmingStateTypes.Disarmed ? StateType.Disarmed : StateType.Armed;

                    // Ready to arm is set from the two flags first and then replaced by
                    // ReadyToDisarm if that flag is set, which gives the same priority as the area
                    // status branch. Example: with ReadyToArmAllDelay and ReadyToDisarm both set,
                    // the result is ReadyToDisarm.
                    if (args.ReadyToArmState.ReadyToArmAllDelay || args.ReadyToArmState.ReadyToArmAllInstant)
                    {
                        areaToBeUpdated.ReadyToArmState = ReadyToArmStateType.ReadyToArm;
                    }
                    else
                    {
                        areaToBeUpdated.ReadyToArmState = ReadyToArmStateType.NotReadyToArm;
                    }

                    if (args.ReadyToArmState.ReadyToDisarm)
                    {
                        areaToBeUpdated.ReadyToArmState = ReadyToArmStateType.ReadyToDisarm;
                    }

                    logger.DebugFormat("Area {0} set to state {1} and ready to arm state {2}", areaToBeUpdated.Siid, areaToBeUpdated.State, areaToBeUpdated.ReadyToArmState);
                }
                else
                {
                    // Other argument types are logged as unknown and change no area.
                    logger.WarnFormat("Received unknown event: {0}", e.GetType());
                }
            }
        }

        /// <summary>
        /// Method for updating <see cref="InternalProgram">InternalProgram</see> state based on <see cref="the HandleStateChange MethodUpdateState"></see>
        /// </summary>
        /// <param name="e">Event argument</param>
        public void UpdateInternalProgramState(Object e)
        {
            if (e != null)
            {
                if (e is AreaStatusReceivedEventArgs)
                {
                    logger.Debug("Setting IntProgState from AreaStatusRecevied");
                    AreaStatusReceivedEventArgs args = e as AreaStatusReceivedEventArgs;
                    // Runs only when the status names a known area. HandleAreaStatusRecevied calls
                    // this only for the control panel area.
                    if (connectedPanel.GetAreaBySiid(args.Status.AreaSiid) != null)
                    {
                        // Reads 14 flags, indexes 0 to 13, and writes programs numbered from 1, so
                        // flag 0 goes to program 1 and flag 13 to program 14. Each of the 14
                        // programs is written on every status: Armed if its flag is active,
                        // Disarmed otherwise.
                        for (int intProgNr = 0; intProgNr < 14; intProgNr++)
                        {
                            StateType state = StateType.Disarmed;
                            if (args.Status.GetInternalProgramActive(intProgNr))
                            {
                                state = StateType.Armed;
                            }
                            InternalProgram internalProgram = connectedPanel.GetInternalProgramByNumber(intProgNr + 1);
                            internalProgram.State = state;
                            logger.DebugFormat("Setting state of int prog {0} to {1} from Area status received", intProgNr + 1, internalProgram.State);
                        }
                    }
                }
                else if (e is InternalProgramReceivedEventArgs)
                {
                    InternalProgramReceivedEventArgs args = e as InternalProgramReceivedEventArgs;
                    // An unknown program number is logged and the method returns. In test mode, a
                    // program that is found is first removed from the TestConnection instance.
                    InternalProgram internalProgram = connectedPanel.GetInternalProgramByNumber(args.InternalProgramNumber);
                    if (internalProgram != null)
                    {
                        if (Settings.Instance.ExecuteTest)
                        {
                            TestConnection.GetInstance().RemoveItem(internalProgram);
                        }
                    }
                    else
                    {
                        logger.ErrorFormat("No internal program found for number {0}", args.InternalProgramNumber);
                        return;
                    }
                    // Activated gives Armed and Deactivated gives Disarmed. Other conditions leave
                    // the state unchanged but are still logged below.
                    switch (args.Condition)
                    {
                        case InternalProgramConditionTypes.Activated:
                            internalProgram.State = StateType.Armed;
                            break;
                        case InternalProgramConditionTypes.Deactivated:
                            internalProgram.State = StateType.Disarmed;
                            break;
                        default:
                            break;
                    }
                    logger.DebugFormat("InProg Event sets Internal Program {0} to {1} in thread id {2}", args.InternalProgramNumber, internalProgram.State, Thread.CurrentThread.ManagedThreadId);
                }
            }
        }

        /// <summary>
        /// Method for updating <see cref="MapDevice">MapDevice</see> state based on <see cref="the HandleStateChange MethodUpdateState"></see>
        /// </summary>
        /// <param name="e">Event argument</param>
        public void HandleDeactivateStatus(Object e)
        {
            if (e is DeactivateStatusReceivedEventArgs)
            {
                DeactivateStatusReceivedEventArgs args = e as DeactivateStatusReceivedEventArgs;
                logger.DebugFormat("Received DeactivatedStatusReceivedEventArgs with siid {0} and condition {1}", args.Status.SIID, args.Status.DeactivateCondition);
                // Every device with the SIID is updated. A system keypad keeps a trouble flag when
                // deactivated; for example, a keypad in Trouble goes to TroubleAndDeactivated. Any
                // condition other than Deactivated resets a keypad to Normal. All other devices
                // switch between Disabled and Normal.
                foreach (MapDevice mapDevice in connectedPanel.GetDeviceBySiid(args.Status.SIID))
                {
                    SystemDevice sysDevice = mapDevice as SystemDevice;
                    if (sysDevice != null && sysDevice.SystemDeviceType == SystemDeviceType.SystemKeypad)
                    {
                        if (args.Status.DeactivateCondition == DeactivateConditionTypes.Deactivated)
                        {
                            StateType oldState = sysDevice.State;
                            if (oldState == StateType.Trouble || oldState == StateType.TroubleAndDeactivated)
                            {
                                sysDevice.State = StateType.TroubleAndDeactivated;
                            }
                            else
                            {
                                sysDevice.State = StateType.Deactivated;
                            }
                        }
                        else
                        {
                            sysDevice.State = StateType.Normal;
                        }
                    }
                    else
                    {
                        mapDevice.State = args.Status.DeactivateCondition == DeactivateConditionTypes.Deactivated ? StateType.Disabled : StateType.Normal;
                    }

                    logger.DebugFormat("Device state of device {0} set to {1}", mapDevice.Siid, mapDevice.State);
                }
            }
        }

        /// <summary>
        /// Method for updating <see cref="Panel">Panel</see> state based on <see cref="the HandleStateChange MethodUpdateState"></see>
        /// </summary>
        /// <param name="e">Event argument</param>
        public void UpdatePanelState(Object e)
        {
            // Only panel status and busy status change the panel. Any other argument type, such as
            // the no-SIID PowerSave and Normal messages that HandleEventMessageNoSiid sends here,
            // is only logged by type.
            if (e is PanelStatusReceivedEventArgs)
            {
                PanelStatusReceivedEventArgs args = e as PanelStatusReceivedEventArgs;
                switch (args.Status)
                {
                    // Panel Busy sets both the Busy flag and the panel state; the busy status
                    // branch below sets only the flag.
                    case PanelStatusTypes.BusyStatus:
                        logger.Debug("Panel status Busy received");
                        this.connectedPanel.Busy = true;
                        this.connectedPanel.State = StateType.Busy;
                        break;
                    case PanelStatusTypes.RefreshRequestAccepted:
                        logger.Debug("Panel status RefreshReqAccepted received");
                        this.connectedPanel.RefreshInProgress = true;
                        break;
                    // Completing a refresh clears RefreshInProgress and resets the busy state on
                    // the panel's queue connection. Accepted and in-progress both set the flag.
                    case PanelStatusTypes.RefreshRequestCompleted:
                        logger.Debug("Panel status RefreshReqCompleted received");
                        this.connectedPanel.RefreshInProgress = false;
                        this.connectedPanel.QueueConnection.ResetPanelBusyState();
                        break;
                    case PanelStatusTypes.RefreshRequestInProgress:
                        logger.Debug("Panel status RefreshReqInProgress received");
                        this.connectedPanel.RefreshInProgress = true;
                        break;
                    default:
                        // Other panel status values are only logged.
                        logger.DebugFormat("Panel status received with info {0}", args.Status);
                        break;
                }
            }
            else if (e is BusyStatusReceivedEventArgs)
            {
                BusyStatusReceivedEventArgs args = e as BusyStatusReceivedEventArgs;
                switch (args.Status)
                {
                    case BusyStatusTypes.Busy:
                        logger.Debug("Panel status BUSY received");
                        this.connectedPanel.Busy = true;
                        break;
                    // NotBusy clears the flag and resets the busy state on the queue connection,
                    // just as a completed refresh does.
                    case BusyStatusTypes.NotBusy:
                        logger.Debug("Panel status NOT BUSY received");
                        this.connectedPanel.Busy = false;
                        this.connectedPanel.QueueConnection.ResetPanelBusyState();
                        break;
                    default:
                        logger.WarnFormat("Received unknown busy event: {0}", e.GetType());
                        break;
                }
            }
            else
            {
                logger.DebugFormat("Panel status of type {0} received", e.GetType());
            }
        }

        /// <summary>
        /// Method for updating <see cref="ArmingDevice">ArmingDevice</see> state based on <see cref="the HandleStateChange MethodUpdateState"></see>
        /// </summary>
        /// <param name="state">State change event passed to HandleStateChange</param>
        public void HandleArmingDeviceStatus(Object state)
        {
            // Only forwards arming device status to UpdateDeviceState, which applies it to the
            // arming device point. Other argument types do nothing.
            ArmingDeviceStatusReceivedEventArgs args = state as ArmingDeviceStatusReceivedEventArgs;
            if (args != null)
            {
                UpdateDeviceState(args);
            }
        }

        /// <summary>
        /// Handler for event messages with no SIID
        /// </summary>
        /// <param name="e">The arguments of the no SIID event message</param>
        public void HandleEventMessageNoSiid(Object e)
        {
            // Only PowerSave and Normal are passed on, to UpdatePanelState. The other types are
            // only logged, with a prefix for each group, and change no state.
            EventMessageNoSiidReceivedEventArgs args = e as EventMessageNoSiidReceivedEventArgs;
            if (args != null)
            {
                switch (args.EventType)
                {
                    case EventMessageTypes.PowerSave:
                    case EventMessageTypes.Normal:
                        UpdatePanelState(args);
                        break;
                    case EventMessageTypes.U:
                    case EventMessageTypes.A:
                    case EventMessageTypes.L:
                    case EventMessageTypes.C:
                    case EventMessageTypes.P:
                    case EventMessageTypes.R:
                    case EventMessageTypes.X:
                    case EventMessageTypes.B:
                        logger.WarnFormat("NOP: OnEventMessageNoSiidReceived: EventType {0} not handled (Condition: {1}).", args.EventType, args.Condition);
                        break;
                    case EventMessageTypes.Q:
                    case EventMessageTypes.T:
                    case EventMessageTypes.Z:
                    case EventMessageTypes.D:
                        logger.WarnFormat("NOT SUPPORTED: OnEventMessageNoSiidReceived: EventType {0} not handled (Condition: {1}).", args.EventType, args.Condition);
                        break;
                    case EventMessageTypes.PanelBusyReport:
                        logger.WarnFormat("TODO: OnEventMessageNoSiidReceived: EventType PanelBusyReport");
                        break;
                    default:
                        logger.WarnFormat("TODO: OnEventMessageNoSiidReceived: {0} not handled.", args.EventType);
                        break;
                }
            }
        }

        /// <summary>
        /// Handler for event messages with one SIID
        /// </summary>
        /// <param name="e">The arguments of the one SIID event message</param>
        public void HandleEventMessageOneSiid(Object e)
        {
            // Routes one-SIID messages by event type: arming events go to the area, command
            // acknowledgements to the output, and Unknown and Isolate to the devices. All other
            // types are only logged.
            EventMessageOneSiidReceivedEventArgs args = e as EventMessageOneSiidReceivedEventArgs;

            if (args != null)
            {
                switch (args.EventType)
                {
                    case EventMessageTypes.ArmingCompleted:
                    case EventMessageTypes.ForceArm:
                    case EventMessageTypes.AreaPartlyArmed:
                    case EventMessageTypes.ReadyToArm:
                        UpdateAreaState(args);
                        break;
                    case EventMessageTypes.AcknowledgeCommand:
                        UpdateOutputState(args);
                        break;
                    case EventMessageTypes.Unknown:
                    case EventMessageTypes.Isolate:
                        UpdateDeviceState(args);
                        break;
                    case EventMessageTypes.DeviceAdded:
                    case EventMessageTypes.FinalDelayStarted:
                        logger.WarnFormat("TODO: OnEventMessageOneSiidReceived for event type {0}, device {1} and condition {2} not handled", args.EventType, args.SIID, args.Condition);
                        break;
                    case EventMessageTypes.CommFault:
                    case EventMessageTypes.DeviceLost:
                        logger.WarnFormat("NOP: OnEventMessageOneSiidReceived for event type {0}, device {1} and condition {2} not handled", args.EventType, args.SIID, args.Condition);
                        break;
                    default:
                        logger.WarnFormat("TODO: OnEventMessageOneSiidReceived: event type {0} not handled for {1} and condition {2}.", args.EventType, args.SIID, args.Condition);
                        break;
                }
            }
        }

        /// <summary>
        /// Handler for event messages with two SIIDs
        /// </summary>
        /// <param name="e">The arguments of the two SIID event message</param>
        public void HandleEventMessageTwoSiid(Object e)
        {
            // Routes two-SIID messages by event type. Point events go to UpdatePointState, which
            // falls back to UpdateDeviceState for system devices, and device events go straight to
            // UpdateDeviceState. The listed reset, programming, service and system events are
            // logged as not supported and change nothing.
            EventMessageTwoSiidReceivedEventArgs args = e as EventMessageTwoSiidReceivedEventArgs;
            if (args != null)
            {
                switch (args.EventType)
                {
                    case EventMessageTypes.PanelReset:
                    case EventMessageTypes.Reset:
                    case EventMessageTypes.LineUp:
                    case EventMessageTypes.BeginProgramming:
                    case EventMessageTypes.EndProgramming:
                    case EventMessageTypes.SummerTime:
                    case EventMessageTypes.AlarmReset:
                    case EventMessageTypes.BypassResetAll:
                    case EventMessageTypes.VoltageLow:
                    case EventMessageTypes.EnterService:
                    case EventMessageTypes.BypassesSet:
                    case EventMessageTypes.LeaveService:
                    case EventMessageTypes.SabotageCubiclePanel:
                    case EventMessageTypes.CubicleClosed:
                    case EventMessageTypes.SystemEvent:
                        logger.WarnFormat("NOT SUPPORTED: OnEventMessageTwoSiidReceived: EventType {0} not handled for {1}/{2} and condition {3}.", args.EventType, args.SIID1, args.SIID2, args.Condition);
                        break;
                    case EventMessageTypes.AreaPartlyArmed:
                    case EventMessageTypes.ReadyToArm:
                    case EventMessageTypes.DeviceAdded:
                        logger.WarnFormat("TODO: OnEventMessageTwoSiidReceived: event {0} not handled for {1}/{2} (Condition: {3})).", args.EventType, args.SIID1, args.SIID2, args.Condition);
                        break;
                    case EventMessageTypes.Fire:
                    case EventMessageTypes.LoopShortcut:
                    case EventMessageTypes.FaultActuationPoint:
                    case EventMessageTypes.FaultIdentificationFire:
                    case EventMessageTypes.IntrusionPointAntimask:
                    case EventMessageTypes.InternalAlarm:
                    case EventMessageTypes.AlarmPoint:
                    case EventMessageTypes.HoldUpOrPanic:
                    case EventMessageTypes.DuressOrPanic:
                    case EventMessageTypes.RemoteFault:
                    case EventMessageTypes.DeviceRemoved:
                    case EventMessageTypes.WalkTest:
                    case EventMessageTypes.Trouble:
                        // Point events are handled by point lookup first. For a system device, the
                        // DeviceRemoved, DuressOrPanic and Trouble cases of UpdateDeviceState are
                        // reached from here only through the fallback in UpdatePointState.
                        UpdatePointState(args);
                        break;
                    case EventMessageTypes.Comm:
                    case EventMessageTypes.ACFailedOrMainsFailed:
                    case EventMessageTypes.BatteryLowOrBatteryFailed:
                    case EventMessageTypes.BypassOrIsolation:
                    case EventMessageTypes.SabotageInternal:
                    case EventMessageTypes.DisableOrInactivate:
                    case EventMessageTypes.Unknown:
                        // These go straight to UpdateDeviceState, which finds the device from both
                        // SIIDs and logs an error if no device matches.
                        UpdateDeviceState(args);
                        break;
                    default:
                        logger.WarnFormat("TODO: OnEventMessageTwoSiidReceived: event {0} not handled for {1}/{2} (Condition: {3})).", args.EventType, args.SIID1, args.SIID2, args.Condition);
                        break;
                }
            }
        }
    }
}
