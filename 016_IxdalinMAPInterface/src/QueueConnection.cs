/*
 * Sends requests and commands to a panel over a Connection, either directly on the caller's thread
 * or, when Settings.Instance.UseQueue is on, through two FIFO queues, each drained by its own
 * worker thread. The public methods build a QueueAction with positional parameters and enqueue it.
 * Each worker peeks the head, runs it through ExecuteQueueActions (which maps the action type onto
 * the real-time socket call) and dequeues it only afterwards. The two loops, the busy-status
 * handshake and the duration check share the panel's state and several flags. StartSession must
 * run first, since it sets the session key, attaches the listener, opens the connection and starts
 * the threads; StopQueueThread and EndSession shut it down.
 */
namespace Ixdalin.MAP.Interface
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using log4net;
    using log4net.Core;
    using Ixdalin.MAP.Communication.Common;
    using Ixdalin.MAP.Communication.Protocol;
    using Ixdalin.MAP.Interface.Config;
    using Ixdalin.MAP.Interface.Enums;
    #endregion Using Directives

    /// <summary>
    ///     Defines the <see cref="QueueConnection" />
    /// </summary>
    public class QueueConnection : IQueueConnection, System.IDisposable
    {
        #region Fields

        /// <summary>
        ///     Defines the sessionKey
        /// </summary>
        private string sessionKey;

        /// <summary>
        ///     Defines the queueActionLock
        /// </summary>
        private readonly object queueActionLock;

        /// <summary>
        ///     Defines the queueActionCommandLock
        /// </summary>
        private readonly object queueActionCommandLock;

        /// <summary>
        ///     Defines the eventListener
        /// </summary>
        private EventListener eventListener;

        /// <summary>
        ///     Defines the refreshsQueue
        /// </summary>
        private Queue<QueueAction> refreshsQueue;

        /// <summary>
        ///     Defines the commandsQueue
        /// </summary>
        private Queue<QueueAction> commandsQueue;

        /// <summary>
        ///     Defines the refreshThread
        /// </summary>
        private readonly Thread refreshsThread;

        /// <summary>
        ///     Defines the commandsThread
        /// </summary>
        private readonly Thread commandsThread;

        /// <summary>
        ///     Defines the panel
        /// </summary>
        private Panel panel;

        /// <summary>
        ///     Defines the executeQueueThread
        /// </summary>
        private bool executeQueueThread;

        /// <summary>
        ///     Defines the logger
        /// </summary>
        private readonly ILog logger;

        /// <summary>
        ///     Defines the nextActionPossible
        /// </summary>
        private bool nextActionPossible;

        /// <summary>
        ///     Defines the nextActionPossiblePriority
        /// </summary>
        private bool nextActionPossiblePriority;

        /// <summary>
        ///     Defines the panelIsBusy
        /// </summary>
        private bool panelIsBusy;

        /// <summary>
        ///     Defines the resendPanelBusyReq
        /// </summary>
        private bool resendPanelBusyReq;

        /// <summary>
        ///     Defines the threadCounter
        /// </summary>
        private int threadCounter;

        /// <summary>
        ///     Defines the sendBusyRequestCounter
        /// </summary>
        private int sendBusyRequestCounter;

        #endregion Fields

        #region Constructors
        /// <summary>
        ///     Initializes a new instance of the <see cref="QueueConnection"/> class.
        /// </summary>
        /// <param name="connection">The <see cref="Connection"/></param>
        /// <param name="panel">The <see cref="Panel"/></param>
        public QueueConnection(Connection connection, Panel panel)
        {
            // Two lock objects: queueActionLock guards refreshsQueue and queueActionCommandLock
            // guards commandsQueue. Work on one queue therefore never waits for the other queue's
            // lock.
            this.queueActionLock = new object();
            this.queueActionCommandLock = new object();
            // This is the shared stop flag. Both worker loops, the busy-wait loop in
            // ExecuteQueueActions and RequestBusyStatus all read it. StartSession sets it to true
            // again before starting the threads, and StopQueueThread clears it.
            this.executeQueueThread = true;
            // Each queue has a gate flag, and both start open so the first action can run. A
            // worker closes its gate while it executes an action and reopens it afterwards, on
            // success and on error alike.
            this.nextActionPossible = true;
            this.nextActionPossiblePriority = true;
            // The counter starts at the threshold, so the first action sends a busy request. With
            // a threshold of 3, action 1 sees 3, sends, resets to 0 and increments to 1. Actions 2
            // and 3 raise it to 2 and 3 without sending, and action 4 sends again, so requests go
            // with actions 1, 4, 7 and so on.
            this.sendBusyRequestCounter = Settings.Instance.SendBusyRequestBetweenTelegrams;
            
            try
            {
                // Connection is set through its private setter. Later, EndSession and Dispose set
                // it to null, after which the direct (non-queued) paths can no longer use it.
                Connection = connection;
                this.panel = panel;

                logger = LogManager.GetLogger(typeof(QueueConnection));
                refreshsQueue = new Queue<QueueAction>();
                commandsQueue = new Queue<QueueAction>();
                // Both threads are created here but not started; StartSession starts them. A
                // Thread object can be started only once, so a second StartSession with the queue
                // on would make Start throw ThreadStateException. The refresh thread runs at
                // normal priority.
                refreshsThread = new Thread(ExecuteRefreshQueueActions)
                {
                    Priority = ThreadPriority.Normal
                };
                // The commands thread runs at the highest priority, so the scheduler favours
                // control commands over status refreshes when both threads are runnable.
                commandsThread = new Thread(ExecuteCommandsQueueActions)
                {
                    Priority = ThreadPriority.Highest
                };
            }
            catch (Exception ex)
            {
                // "throw;" rethrows the caught exception with its original stack trace. The same
                // catch-and-rethrow shape recurs throughout the class.
                throw;
            }
        }

        /// <summary>
        ///     Defines the <see cref="QueueConnection" />
        /// </summary>
        ~QueueConnection()
        {
            // The finalizer runs on the GC finalizer thread. It only logs and drops references,
            // nulling both queues while it holds queueActionLock.
            logger.DebugFormat("Calling destructor of queueconnection");
            Connection = null;
            panel = null;

            lock (queueActionLock)
            {
                refreshsQueue = null;
                commandsQueue = null;
            }
        }

        /// <summary>
        /// The Dispose
        /// </summary>
        public void Dispose()
        {
            // Dispose only releases references. It does not stop the worker loops, detach
            // listeners or close the connection. Because EndSession dereferences Connection,
            // calling EndSession after Dispose would hit a null Connection, so EndSession belongs
            // before Dispose.
            logger.DebugFormat("Calling Dispose of queueconnection");
            Connection = null;
            panel = null;
            refreshsQueue = null;
            commandsQueue = null;
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        ///     Gets the Connection
        /// </summary>
        public Connection Connection { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The ResetPanelBusyState
        /// </summary>
        public void ResetPanelBusyState()
        {
            // Clearing panelIsBusy releases the wait loop in ExecuteQueueActions. That loop polls
            // every 10 ms and returns only when this flag is false or executeQueueThread is false,
            // so the next queued action proceeds only after an outside caller invokes this method.
            this.panelIsBusy = false;
        }

        /// <summary>
        /// The ResendPanelBusyRequest
        /// </summary>
        public void ResendPanelBusyRequest()
        {
            // The busy-wait loop sees this flag on its next 10 ms tick. It then sends another
            // busy-status request at once instead of waiting for the ResendBusyRequest interval to
            // pass, restarts that interval and clears the flag.
            this.resendPanelBusyReq = true;
        }

        /// <summary>
        /// The ExecuteRefreshQueueActions
        /// </summary>
        private void ExecuteRefreshQueueActions()
        {
            try
            {
                // panelBusyCounter counts consecutive passes that found panel.RefreshInProgress
                // set. It is local to the thread and reset by any pass that finds the flag clear.
                int panelBusyCounter = 0;
                // The loop checks executeQueueThread only at the top of each pass, so an action
                // that is already executing finishes before the thread notices StopQueueThread.
                while (executeQueueThread)
                {
                    // An empty queue is polled every 50 ms by the else branch below.
                    if (refreshsQueue.Count > 0)
                    {
                        logger.DebugFormat("Executing queue actions with queueactions count {0}, next action possible {1} and panel refresh in progress {2} and panel busy {3}",
                                        refreshsQueue.Count, nextActionPossible, panel.RefreshInProgress, panel.Busy);

                        // While a refresh is in progress, the gate below fails and each pass ends
                        // with a 500 ms sleep. One pass is therefore about half a second: the
                        // 100th pass (about 50 s) and each later hundredth are logged. On the
                        // 1201st pass, roughly ten minutes in, the flag is forced off.
                        if (panel.RefreshInProgress)
                        {
                            panelBusyCounter++;
                            if (panelBusyCounter % 100 == 0)
                            {
                                logger.DebugFormat("Panel {0} busy for the {1}. time", panel.Siid, panelBusyCounter);
                            }

                            if (panelBusyCounter > 1200)
                            {
                                logger.DebugFormat("Panel busy counter = {0}, resetting panel busy counter for panel {1}", panelBusyCounter, panel.Siid);
                                panelBusyCounter = 0;
                                // Forcing RefreshInProgress off lets this queue resume even if
                                // nothing else ever clears the flag.
                                panel.RefreshInProgress = false;
                            }
                        }
                        else
                        {
                            panelBusyCounter = 0;
                        }

                        // A refresh action runs only when the gate is open, the panel is not Busy
                        // and no refresh is in progress. The commands loop drops the last
                        // condition.
                        if ((nextActionPossible) && (!panel.Busy) && (!panel.RefreshInProgress))
                        {
                            nextActionPossible = false;

                            QueueAction action;
                            lock (queueActionLock)
                            {
                                // Peek leaves the action at the head while it executes. During
                                // that time AddQueueAction's Contains check still finds it and
                                // rejects an equal action, and RemoveQueueAction dequeues it only
                                // after ExecuteQueueActions returns.
                                action = refreshsQueue.Peek();
                            }

                            // ActionTime is the DateTime.Now stamped when the action was built.
                            // CheckDurationTime measures how long this head action has waited and
                            // switches the panel's Busy state on or off.
                            CheckDurationTime(action.ActionTime);

                            try
                            {
                                int queueCount;
                                lock (queueActionLock)
                                {
                                    // The count includes the action about to run, so "actions
                                    // left" in the log is never below 1.
                                    queueCount = refreshsQueue.Count;
                                }

                                // Execution comes before removal. If ExecuteQueueActions throws,
                                // RemoveQueueAction is skipped, the action stays at the head and
                                // the next pass picks it up again.
                                ExecuteQueueActions(action, queueCount);
                                RemoveQueueAction(action);
                            }
                            catch (InvalidOperationException ex)
                            {
                                // An InvalidOperationException is only logged; the panel stays
                                // connected and the action remains queued.
                                logger.ErrorFormat("Error during ExecuteRefreshQueueAction for panel {0}: {1}, Stack Trace {2}", panel.Siid, ex.Message, ex.StackTrace);
                            }
                            catch (Exception ex)
                            {
                                // Any other exception disconnects the panel. The action is still
                                // at the head and runs through the connection and session-key
                                // guard in ExecuteQueueActions on the next pass.
                                logger.ErrorFormat("Error during ExecuteRefreshQueueAction: {0} Disconnection called of panel {1}, session key invalid", ex.Message, panel.Siid);
                                panel.Disconnect();
                            }

                            // The gate reopens after both the success path and the error paths.
                            nextActionPossible = true;

                            // When the last refresh action is gone, DateTime.MinValue selects the
                            // "no more actions in queue" log line in ResetPanelBusyState.
                            if (refreshsQueue.Count == 0)
                            {
                                ResetPanelBusyState(DateTime.MinValue);
                            }
                        }
                        else
                        {
                            // A 500 ms back-off applies while the panel is Busy or refreshing.
                            Thread.Sleep(500);
                        }
                    }
                    else
                    {
                        Thread.Sleep(50);
                    }
                }
                // This line is reached only after StopQueueThread has ended the loop.
                logger.InfoFormat("Refreshs Thread in QueueConnection ended for panel {0}!", panel.Siid);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The ExecuteCommandsQueueActions
        /// </summary>
        private void ExecuteCommandsQueueActions()
        {
            try
            {
                // This loop has the same shape as the refresh loop, but it ignores
                // RefreshInProgress and polls faster: 10 ms when empty and 100 ms when blocked.
                while (executeQueueThread)
                {
                    if (commandsQueue.Count > 0)
                    {
                        logger.DebugFormat("Executing command queue actions with queueactions count {0}, next action possible {1} and panel busy {2} and panel refresh in progress {3}",
                                        commandsQueue.Count, nextActionPossiblePriority, panel.Busy, panel.RefreshInProgress);

                        // Commands wait only for panel.Busy. They can therefore run while a
                        // refresh is in progress, which the refresh queue never does.
                        if ((nextActionPossiblePriority) && (!panel.Busy))
                        {
                            nextActionPossiblePriority = false;

                            QueueAction action;
                            lock (queueActionCommandLock)
                            {
                                // As in the refresh loop, the head is peeked and stays queued
                                // until RemoveQueueAction runs after successful execution.
                                action = commandsQueue.Peek();
                            }
                            CheckDurationTime(action.ActionTime);

                            try
                            {
                                // commandsQueue.Count() here is the LINQ extension on the queue.
                                // Its value includes the action being executed.
                                ExecuteQueueActions(action, commandsQueue.Count());
                                RemoveQueueAction(action);
                            }
                            catch (Exception ex)
                            {
                                // Every exception on the command path disconnects the panel and
                                // leaves the action at the head, because RemoveQueueAction was
                                // skipped.
                                logger.ErrorFormat("Error during command ExecuteQueueAction: {0} Disconnection called of panel, session key invalid", ex.Message);
                                panel.Disconnect();
                            }

                            nextActionPossiblePriority = true;

                            // An empty command queue clears the Busy state using the MinValue
                            // case, the same as the refresh loop.
                            if (commandsQueue.Count == 0)
                            {
                                ResetPanelBusyState(DateTime.MinValue);
                            }
                        }
                        else
                        {
                            // A 100 ms back-off applies while the gate is closed or the panel is
                            // Busy.
                            Thread.Sleep(100);
                        }
                    }
                    else
                    {
                        // An empty command queue is polled every 10 ms, a shorter interval than
                        // the refresh loop's 50 ms.
                        Thread.Sleep(10);
                    }
                }
                logger.InfoFormat("Commands Thread in QueueConnection ended for panel {0}!", panel.Siid);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The CheckDurationTime
        /// </summary>
        /// <param name="actionTime">The actionTime<see cref="DateTime"/></param>
        private void CheckDurationTime(DateTime actionTime)
        {
            try
            {
                // Two thresholds are compared against the head action's waiting time in ms. For
                // example, with DisplayBusy 3000 and HideBusy 500, a wait of 3200 ms sets Busy,
                // 800 ms resets it, and 300 ms changes nothing. When HideBusy is not below
                // DisplayBusy, the reset branch can never be reached.
                if (DateTime.Now.Subtract(actionTime).TotalMilliseconds > Settings.Instance.DisplayBusy)
                {
                    // State is written only when it actually changes, so the debug line appears
                    // once per transition and not on every pass.
                    if (panel.State != StateType.Busy)
                    {
                        logger.DebugFormat("Set panel state BUSY for panel: {0}, duration in queue was {1} ms", panel.Name, DateTime.Now.Subtract(actionTime).TotalMilliseconds);
                        panel.State = StateType.Busy;
                    }
                }
                else if (DateTime.Now.Subtract(actionTime).TotalMilliseconds > Settings.Instance.HideBusy)
                {
                    // Passing the real actionTime makes ResetPanelBusyState log the waiting
                    // duration instead of the "queue empty" text.
                    ResetPanelBusyState(actionTime);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The ResetPanelBusyState
        /// </summary>
        /// <param name="actionTime">The actionTime<see cref="DateTime"/></param>
        private void ResetPanelBusyState(DateTime actionTime)
        {
            try
            {
                // Only a Busy panel is touched, and it is set back to StateType.PE. Any other
                // state is left as it is, so calling this repeatedly has no further effect.
                if (panel.State == StateType.Busy)
                {
                    // DateTime.MinValue is the marker the worker loops pass when their queue has
                    // just emptied. Any other value is a real enqueue time whose age is logged.
                    if (actionTime != DateTime.MinValue)
                    {
                        logger.DebugFormat("Reset panel state BUSY for panel: {0}, duration in queue was {1} ms", panel.Name, DateTime.Now.Subtract(actionTime).TotalMilliseconds);
                    }
                    else
                    {
                        logger.DebugFormat("Reset panel state BUSY for panel: {0}, no more actions in queue", panel.Name);
                    }

                    panel.State = StateType.PE;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The StopQueueThread
        /// </summary>
        public void StopQueueThread()
        {
            // This only clears the flag. Each worker loop exits at the top of its next pass, and a
            // busy wait in progress ends within about 10 ms. EndSession then gives each thread up
            // to 1000 ms through Join.
            executeQueueThread = false;
        }

        /// <summary>
        /// The ExecuteQueueActions
        /// </summary>
        /// <param name="queueAction">The queueAction<see cref="QueueAction"/></param>
        /// <param name="actionsLeft">The actionsLeft<see cref="int"/></param>
        private void ExecuteQueueActions(QueueAction queueAction, int actionsLeft)
        {
            logger.DebugFormat("Executing queued action with action type {0} and executeQueueThread {1}, connected {2}, authenticated {3}, session key {4} and sendBusyRequestCounter {5}, panel is busy {6}",
                                queueAction.ActionType, this.executeQueueThread, panel.Connected, panel.Authenticated, sessionKey, sendBusyRequestCounter, panelIsBusy);
            // Actions run only on a connected, authenticated panel with a live session key.
            // StartSession sets the key, and EndSession sets it to string.Empty. An action that
            // fails this guard returns normally, so the caller still dequeues it and the action is
            // dropped without being sent.
            if ((panel.Connected) && (panel.Authenticated) && (!string.IsNullOrEmpty(sessionKey)))
            {
                #region Request panel busy status

                // Busy-status requests are sent only when UseBusyRequest is on. Even then, they go
                // out only every SendBusyRequestBetweenTelegrams actions, counted by
                // sendBusyRequestCounter.
                if ((Settings.Instance.UseBusyRequest) && (sendBusyRequestCounter >= Settings.Instance.SendBusyRequestBetweenTelegrams))
                {
                    // panelIsBusy is raised before the request is sent. A reply that quickly calls
                    // ResetPanelBusyState() then clears the flag after it was set, and the loop
                    // below sees the cleared value.
                    this.panelIsBusy = true;
                    sendBusyRequestCounter = 0;
                    DateTime startBusyRequestTime = DateTime.Now;
                    logger.DebugFormat("Request panel busy status for action: {0} with session key {1}", queueAction.ActionType, this.sessionKey);
                    RequestBusyStatus();

                    // There is no overall timeout. The loop ends only when ResetPanelBusyState()
                    // clears panelIsBusy or StopQueueThread clears executeQueueThread. Until then
                    // the request is re-sent each time ResendBusyRequest ms pass or
                    // ResendPanelBusyRequest() is called.
                    while (panelIsBusy && this.executeQueueThread)
                    {
                        Thread.Sleep(10);

                        // The request is not yet resent while no resend was asked for and the
                        // elapsed time is within ResendBusyRequest. With ResendBusyRequest 2000,
                        // for example, a request goes out at about 0, 2000, 4000 ms and so on.
                        if ((!this.resendPanelBusyReq) && (DateTime.Now.Subtract(startBusyRequestTime).TotalMilliseconds <= Settings.Instance.ResendBusyRequest))
                        {
                            continue; // go back to while
                        }

                        // The resend timer restarts and the manual resend flag is consumed before
                        // sending, so one ResendPanelBusyRequest() call triggers exactly one extra
                        // request.
                        startBusyRequestTime = DateTime.Now;
                        resendPanelBusyReq = false;
                        logger.DebugFormat("Resend request panel busy status for action: {0}", queueAction.ActionType);
                        RequestBusyStatus();
                    }
                }
                else
                {
                    logger.Debug("Don't send BusyRequest before queued action");
                }
                #endregion

                // The counter advances for every executed action, whether or not a request was
                // sent. After a request it goes from 0 to 1, which produces the cadence traced in
                // the constructor.
                sendBusyRequestCounter++;

                // The connection is checked again because the busy wait above can last
                // indefinitely, and the panel may have disconnected in the meantime.
                if ((panel.Connected) && (panel.Authenticated))
                {
                    // Parameters are positional and must match the list each public method builds,
                    // such as index 0 for the condition and index 1 for the area Siid. "as string"
                    // yields null on a type mismatch, while the direct casts and unboxings throw
                    // InvalidCastException. A list that is too short makes ElementAt throw
                    // ArgumentOutOfRangeException.
                    switch (queueAction.ActionType)
                    {
                        case ActionType.RequestPendingAlarmStatus:
                            string areaSiidPendAlarmStatus = queueAction.Parameters.ElementAt(0) as string;
                            logger.DebugFormat("Execute queued action RequestPendingAlarmStatus [actions left: {0}, thread counter; {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            // Status-request cases take a single Siid at index 0 and forward it to
                            // the matching real-time socket request.
                            this.Connection.RealTimeSocket.RequestPendingAlarmStatus(areaSiidPendAlarmStatus);                            
                            break;

                        case ActionType.RequestPanelStatus:
                            logger.DebugFormat("Execute queued action RequestPanelStatus [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            Connection.RealTimeSocket.RequestPanelStatus();
                            break;

                        case ActionType.RequestClearEventMemory:
                            string areaSiidClearEventMemory = queueAction.Parameters.ElementAt(0) as string;
                            logger.DebugFormat("Execute queued action RequestClearEventMemory [actions left: {0}, thread counter: {1}, session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            this.Connection.RealTimeSocket.RequestClearEventMemory(areaSiidClearEventMemory);
                            break;

                        case ActionType.RequestAreaStatus:
                            string areaSiid = queueAction.Parameters.ElementAt(0) as string;
                            logger.DebugFormat("Execute queued action RequestAreaStatus [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            this.Connection.RealTimeSocket.RequestAreaStatus(areaSiid);
                            break;

                        case ActionType.RequestBlockStatus:
                            areaSiid = queueAction.Parameters.ElementAt(0) as string;
                            logger.DebugFormat("Execute queued action RequestBlockStatus [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            this.Connection.RealTimeSocket.RequestBlockStatus(areaSiid);
                            break;

                        case ActionType.RequestBypassStatus:
                            areaSiid = queueAction.Parameters.ElementAt(0) as string;
                            logger.DebugFormat("Execute queued action RequestBypassStatus [actions left: {0}, thread counter: {1}  and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            this.Connection.RealTimeSocket.RequestBypassStatus(areaSiid);
                            break;

                        case ActionType.RequestDeviceStatus:
                            string deviceSiid = queueAction.Parameters.ElementAt(0) as string;
                            logger.DebugFormat("Execute queued action requestDeviceStatus [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            this.Connection.RealTimeSocket.RequestDeviceStatus(deviceSiid);
                            break;

                        case ActionType.RequestOutputStatus:
                            string outputSiid = queueAction.Parameters.ElementAt(0) as string;
                            logger.DebugFormat("Execute queued action RequestOutputStatus [actions left: {0}, thread counter: {1} amd session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            this.Connection.RealTimeSocket.RequestOutputStatus(outputSiid);
                            break;

                        case ActionType.RequestArmingDeviceStatus:
                            string armingDeviceSiid = queueAction.Parameters.ElementAt(0) as string;
                            logger.DebugFormat("Execute queued action requestArmingDeviceStatus [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            this.Connection.RealTimeSocket.RequestArmingDeviceStatus(armingDeviceSiid);
                            break;

                        case ActionType.RequestPointStatus:
                            string pointSiid = queueAction.Parameters.ElementAt(0) as string;
                            logger.DebugFormat("Execute queued action RequestPointStatus [actions left: {0}], thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            this.Connection.RealTimeSocket.RequestPointStatus(pointSiid);
                            break;

                        case ActionType.RequestDeactivateStatus:
                            deviceSiid = queueAction.Parameters.ElementAt(0) as string;
                            logger.DebugFormat("Execute queued action RequestDeactivateStatus [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            this.Connection.RealTimeSocket.RequestDeactivateStatus(deviceSiid);
                            break;

                        case ActionType.ResetInactivityWatchdog:
                            logger.DebugFormat("Execute queued action ResetInactivityWatchdog [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            // This case calls the Connection itself rather than the real-time
                            // socket, and its parameter list is empty.
                            this.Connection.ResetInactivityWatchdog();
                            break;

                        case ActionType.WatchMode:
                            logger.DebugFormat("Execute queued action AreaWatchMode [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            // Unboxing needs the exact boxed type. WatchMode stores the
                            // OnOffConditionTypes value itself, so this cast succeeds, and the
                            // area Siid is read from index 1.
                            OnOffConditionTypes watchModeConditionType = (OnOffConditionTypes)queueAction.Parameters.ElementAt(0);
                            string areaSIID = (string)queueAction.Parameters.ElementAt(1);
                            this.Connection.RealTimeSocket.AreaWatchMode(watchModeConditionType, areaSIID);
                            break;

                        case ActionType.Reset:
                            string areaSiidReset = queueAction.Parameters.ElementAt(0) as string;
                            string pointSiidReset = queueAction.Parameters.ElementAt(1) as string;
                            logger.DebugFormat("Execute queued action Reset [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            this.Connection.RealTimeSocket.Reset(areaSiidReset, pointSiidReset);
                            break;

                        case ActionType.InternalProgram:
                            // The InternalProgram method boxes condition, area Siid and a Byte
                            // program number in that order. Each unboxing cast here matches that
                            // order and those types.
                            OnOffConditionTypes internalProgramConditionType = (OnOffConditionTypes)queueAction.Parameters.ElementAt(0);
                            string areaSiidInternalProgram = (string)queueAction.Parameters.ElementAt(1);
                            Byte internalProgramNr = (Byte)queueAction.Parameters.ElementAt(2);
                            logger.DebugFormat("Execute queued action InternalProgram [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            this.Connection.RealTimeSocket.InternalProgram(internalProgramConditionType, areaSiidInternalProgram, internalProgramNr);
                            break;

                        case ActionType.SetSystemTime:
                            logger.DebugFormat("Execute queued action SetSystemTime[actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            // The timestamp is the DateTime boxed by SetSystemTime and is passed
                            // to the socket unchanged.
                            DateTime newTimestamp = (DateTime)queueAction.Parameters.ElementAt(0);
                            this.Connection.RealTimeSocket.SetSystemTime(newTimestamp);
                            break;

                        case ActionType.Arm:
                            logger.DebugFormat("Execute queued action Arm [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            // The Arm method stores the ArmConditionTypes value at index 0 and the
                            // area Siid at index 1.
                            ArmConditionTypes condition = (ArmConditionTypes)queueAction.Parameters.ElementAt(0);
                            string areaSiidArm = (string)queueAction.Parameters.ElementAt(1);
                            this.Connection.RealTimeSocket.Arm(condition, areaSiidArm);
                            break;

                        case ActionType.BypassPoint:
                            logger.DebugFormat("Execute queued action BypassPoint [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            // BypassPoint and BlockPoint share the layout condition, area Siid,
                            // point Siid, built by their public methods.
                            ConditionTypes bypassconditionType = (ConditionTypes)queueAction.Parameters.ElementAt(0);
                            string areaSiidBypass = (string)queueAction.Parameters.ElementAt(1);
                            string pointSiidBypass = (string)queueAction.Parameters.ElementAt(2);
                            this.Connection.RealTimeSocket.BypassPoint(bypassconditionType, areaSiidBypass, pointSiidBypass);
                            break;

                        case ActionType.BlockPoint:
                            logger.DebugFormat("Execute queued action BlockPoint [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            ConditionTypes blockconditionType = (ConditionTypes)queueAction.Parameters.ElementAt(0);
                            string areaSiidBlock = (string)queueAction.Parameters.ElementAt(1);
                            string pointSiidBlock = (string)queueAction.Parameters.ElementAt(2);
                            this.Connection.RealTimeSocket.BlockPoint(blockconditionType, areaSiidBlock, pointSiidBlock);
                            break;

                        case ActionType.ChangeOutputState:
                            logger.DebugFormat("Execute queued action ChangeOutputState [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            // The ChangeOutputState method stores the output pattern at index 0
                            // and the output Siid at index 1.
                            OutputPatternTypes outputPatternType = (OutputPatternTypes)queueAction.Parameters.ElementAt(0);
                            string siidOutput = (string)queueAction.Parameters.ElementAt(1);
                            this.Connection.RealTimeSocket.ChangeOutputState(outputPatternType, siidOutput);
                            break;

                        case ActionType.WalkTest:
                            logger.DebugFormat("Execute queued action WalkTest [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            // WalkTest reuses the areaSiid and pointSiid locals declared by
                            // earlier cases, since a C# switch section shares the method's local
                            // scope.
                            OnOffConditionTypes walkTestConditionType = (OnOffConditionTypes)queueAction.Parameters.ElementAt(0);
                            areaSiid = (string)queueAction.Parameters.ElementAt(1);
                            pointSiid = (string)queueAction.Parameters.ElementAt(2);
                            this.Connection.RealTimeSocket.WalkTest(walkTestConditionType, areaSiid, pointSiid);
                            break;

                        case ActionType.SetHeartbeatTimes:
                            logger.DebugFormat("Execute queued action SetHeartbeatTimes [actions left: {0}, thread counter: {1} and session key {2}]", actionsLeft, this.threadCounter, sessionKey);
                            // The two ints and the uint must unbox as exactly int, int and uint,
                            // the types SetHeartbeatTimes boxes. A boxed int read as uint would
                            // throw InvalidCastException.
                            int heartbeatInterval = (int)queueAction.Parameters.ElementAt(0);
                            int heartbeatTimeout = (int)queueAction.Parameters.ElementAt(1);
                            uint heartbeatPeriod = (uint)queueAction.Parameters.ElementAt(2);

                            // The queued path sends the period to the panel first and then updates
                            // the local interval and timeout. The direct path in SetHeartbeatTimes
                            // sets the interval first.
                            this.Connection.RealTimeSocket.SetHeartbeatPeriod(heartbeatPeriod);
                            this.Connection.HeartbeatIntervalMilliseconds = heartbeatInterval;
                            this.Connection.HeartbeatTimeoutMilliseconds = heartbeatTimeout;
                            break;
                        default:
                            // An unknown type only logs an error. No exception is thrown, so the
                            // caller still dequeues the action.
                            logger.ErrorFormat("Unknown ActionType: {0}", queueAction.ActionType);
                            break;
                    }
                }
                else
                {
                    // The action is skipped, and because the method returns normally it is
                    // dequeued like an executed one.
                    logger.WarnFormat("Panel {0} not connected so queue action {0} not executed", queueAction.ActionType);
                }
            }
            else
            {
                // This debug-level branch covers a missing connection, failed authentication or a
                // cleared session key after EndSession.
                logger.DebugFormat("Connection to panel {0} not existing (connected {1}, authenticated {2} and session key \"{3}\"", panel.Siid, panel.Connected, panel.Authenticated, sessionKey);
            }
        }

        /// <summary>
        ///     Requests the panel status.
        /// </summary>
        public void RequestPanelStatus()
        {
            try
            {
                // UseQueue is read on every call, so changing the setting at run time switches
                // later calls between queuing and sending directly. The direct path runs on the
                // caller's thread and bypasses the busy handshake, the duplicate check and the
                // Busy-state timing.
                if (Settings.Instance.UseQueue)
                {
                    // The list is empty because the RequestPanelStatus case reads no parameters.
                    // The status requests omit the trailing true argument that the control methods
                    // pass, and AddQueueAction routes each action by its IsCommand flag.
                    AddQueueAction(new QueueAction(ActionType.RequestPanelStatus, new List<object>(), DateTime.Now));
                }
                else
                {
                    logger.Debug("Queue not used, forward RequestPanelStatus");
                    Connection.RealTimeSocket.RequestPanelStatus();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The RequestPendingAlarmStatus
        /// </summary>
        /// <param name="areaSIID">The areaSIID<see cref="string"/></param>
        public void RequestPendingAlarmStatus(string areaSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // The area Siid goes at index 0, which the RequestPendingAlarmStatus case
                    // reads with ElementAt(0).
                    AddQueueAction(new QueueAction(ActionType.RequestPendingAlarmStatus, new List<object> { areaSIID }, DateTime.Now));
                }
                else
                {
                    logger.Debug("Queue not used, forward RequestPendingAlarmStatus");
                    this.Connection.RealTimeSocket.RequestPendingAlarmStatus(areaSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The RequestClearEventMemory
        /// </summary>
        /// <param name="areaSIID">The areaSIID<see cref="string"/></param>
        public void RequestClearEventMemory(string areaSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // The single area Siid at index 0 matches the RequestClearEventMemory case.
                    AddQueueAction(new QueueAction(ActionType.RequestClearEventMemory, new List<object> { areaSIID }, DateTime.Now));
                }
                else
                {
                    logger.Debug("Queue not used, forward RequestClearEventMemory");
                    this.Connection.RealTimeSocket.RequestClearEventMemory(areaSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The RequestAreaStatus
        /// </summary>
        /// <param name="areaSIID">The areaSIID<see cref="string"/></param>
        public void RequestAreaStatus(string areaSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // This follows the same single-Siid layout; an area that is already queued is
                    // rejected by AddQueueAction's Contains check.
                    AddQueueAction(new QueueAction(ActionType.RequestAreaStatus, new List<object> { areaSIID }, DateTime.Now));
                }
                else
                {
                    logger.Debug("Queue not used, forward RequestAreaStatus");
                    this.Connection.RealTimeSocket.RequestAreaStatus(areaSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The RequestBlockStatus
        /// </summary>
        /// <param name="areaSIID">The areaSIID<see cref="string"/></param>
        public void RequestBlockStatus(string areaSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    AddQueueAction(new QueueAction(ActionType.RequestBlockStatus, new List<object> { areaSIID }, DateTime.Now));
                }
                else
                {
                    logger.Debug("Queue not used, forward RequestBlockStatus");
                    this.Connection.RealTimeSocket.RequestBlockStatus(areaSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The RequestBypassStatus
        /// </summary>
        /// <param name="areaSIID">The areaSIID<see cref="string"/></param>
        public void RequestBypassStatus(string areaSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    AddQueueAction(new QueueAction(ActionType.RequestBypassStatus, new List<object> { areaSIID }, DateTime.Now));
                }
                else
                {
                    logger.Debug("Queue not used, forward RequestBypassStatus");
                    this.Connection.RealTimeSocket.RequestBypassStatus(areaSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The RequestDeviceStatus
        /// </summary>
        /// <param name="deviceSIID">The deviceSIID<see cref="string"/></param>
        public void RequestDeviceStatus(string deviceSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // The device Siid at index 0 matches the RequestDeviceStatus case, which reads
                    // it with ElementAt(0).
                    AddQueueAction(new QueueAction(ActionType.RequestDeviceStatus, new List<object> { deviceSIID }, DateTime.Now));
                }
                else
                {
                    logger.Debug("Queue not used, forward RequestDeviceStatus");
                    this.Connection.RealTimeSocket.RequestDeviceStatus(deviceSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The RequestOutputStatus
        /// </summary>
        /// <param name="outputSIID">The outputSIID<see cref="string"/></param>
        public void RequestOutputStatus(string outputSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    AddQueueAction(new QueueAction(ActionType.RequestOutputStatus, new List<object> { outputSIID }, DateTime.Now));
                }
                else
                {
                    logger.Debug("Queue not used, forward RequestOutputStatus");
                    this.Connection.RealTimeSocket.RequestOutputStatus(outputSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The RequestArmingDeviceStatus
        /// </summary>
        /// <param name="armingDeviceSIID">The armingDeviceSIID<see cref="string"/></param>
        public void RequestArmingDeviceStatus(string armingDeviceSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // The arming device Siid at index 0 is read back by the
                    // RequestArmingDeviceStatus case.
                    AddQueueAction(new QueueAction(ActionType.RequestArmingDeviceStatus, new List<object> { armingDeviceSIID }, DateTime.Now));
                }
                else
                {
                    logger.Debug("Queue not used, forward requestArmingDeviceStatus");
                    this.Connection.RealTimeSocket.RequestArmingDeviceStatus(armingDeviceSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The RequestPointStatus
        /// </summary>
        /// <param name="pointSIID">The pointSIID<see cref="string"/></param>
        public void RequestPointStatus(string pointSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    AddQueueAction(new QueueAction(ActionType.RequestPointStatus, new List<object> { pointSIID }, DateTime.Now));
                }
                else
                {
                    logger.Debug("Queue not used, forward RequestPointStatus");
                    this.Connection.RealTimeSocket.RequestPointStatus(pointSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The RequestDeactivateStatus
        /// </summary>
        /// <param name="deviceSIID">The deviceSIID<see cref="string"/></param>
        public void RequestDeactivateStatus(string deviceSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // RequestDeactivateStatus stores a device Siid at index 0, which the case
                    // reads into deviceSiid.
                    AddQueueAction(new QueueAction(ActionType.RequestDeactivateStatus, new List<object> { deviceSIID }, DateTime.Now));
                }
                else
                {
                    logger.Debug("Queue not used, forward RequestDeactivateStatus");
                    this.Connection.RealTimeSocket.RequestDeactivateStatus(deviceSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The StartSession
        /// </summary>
        /// <param name="listener">The listener<see cref="EventListener"/></param>
        /// <param name="connectionInfo">The connectionInfo<see cref="ConnectionInfo"/></param>
        /// <returns>The <see cref="string"/></returns>
        public string StartSession(EventListener listener, ConnectionInfo connectionInfo)
        {
            try
            {
                // The order of steps matters here. The listener is stored before HandleListeners
                // reads it. Host, fingerprint, ports and IsSecure are set before Open uses them.
                // The session key exists before the workers start, so their guard in
                // ExecuteQueueActions passes.
                logger.DebugFormat("StartSession for panel {0}", this.panel.Siid);
                this.eventListener = listener;
                Connection.Hostname = connectionInfo.Hostname;
                Connection.FingerPrint = connectionInfo.FingerPrint;
                // The SSH port is always set to 22 here; only the command and real-time ports come
                // from connectionInfo.
                Connection.SshPort = 22;
                // SSH tunnel to the panel (the default) or plain TCP: the host's appSetting "SecureConnection" (false = plain).
                Connection.IsSecure = !"false".Equals(System.Configuration.ConfigurationManager.AppSettings["SecureConnection"], StringComparison.OrdinalIgnoreCase);
                // Each socket type gets its own port, copied from connectionInfo.
                Connection.SetPort(SocketTypes.Command, connectionInfo.GetPort(SocketTypes.Command));
                Connection.SetPort(SocketTypes.RealTime, connectionInfo.GetPort(SocketTypes.RealTime));
                // A fresh GUID string is created for each session. It serves both as the return
                // value and as the non-empty key that ExecuteQueueActions requires.
                sessionKey = Guid.NewGuid().ToString();
                // Listeners are attached before Open, so events that Connection raises while
                // opening, such as AuthenticationSuccessful or AuthenticationFailed, reach
                // eventListener.
                HandleListeners(true);

                // The workers start only after Open returns. Actions queued before that wait in
                // their queues.
                Connection.Open(connectionInfo.UserID, connectionInfo.Passcode);
                if (Settings.Instance.UseQueue)
                {
                    logger.Info("NEW Threads for QueueConnection created!");
                    executeQueueThread = true;
                    // The commands thread is started before the refresh thread. Both can be
                    // started only this once per instance.
                    commandsThread.Start();
                    refreshsThread.Start();
                    // threadCounter grows by two per start and is used only in the log lines of
                    // ExecuteQueueActions.
                    threadCounter = threadCounter + 2;
                }

                return sessionKey;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The HandleListeners
        /// </summary>
        /// <param name="attach">The attach<see cref="bool"/></param>
        private void HandleListeners(bool attach)
        {
            if (attach)
            {
                // The handlers are subscribed to the Connection's events first: authentication,
                // connection loss and close, heartbeat and inactivity.
                Connection.AuthenticationSuccessful += eventListener.OnAuthenticationSuccessful;
                Connection.AuthenticationFailed += eventListener.OnAuthenticationFailed;
                Connection.ConnectionLost += eventListener.OnConnectionLost;
                Connection.ConnectionClosed += eventListener.OnDisconnected;
                Connection.HeartbeatAckReceived += eventListener.OnHeartbeatAckReceived;
                Connection.HeartbeatSent += eventListener.OnHeartbeatSent;
                Connection.HeartbeatTimeout += eventListener.OnHeartbeatTimeout;
                Connection.InactivityTimeout += eventListener.OnInactivityTimeout;

                // The handlers are then subscribed to the events of Connection.RealTimeSocket,
                // which must therefore be non-null before attaching. Attaching twice would
                // subscribe each handler twice, and every event would be delivered twice.
                Connection.RealTimeSocket.AreaEventReceived += eventListener.OnAreaEventReceived;
                Connection.RealTimeSocket.AreaStatusReceived += eventListener.OnAreaStatusReceived;
                Connection.RealTimeSocket.ArmingDeviceStatusReceived += eventListener.OnArmingDeviceStatusReceived;
                Connection.RealTimeSocket.ArmingStateChangeReceived += eventListener.OnArmingStateChangeReceived;
                Connection.RealTimeSocket.BadDataReceived += eventListener.OnBadDataReceived;
                Connection.RealTimeSocket.BlockStatusReceived += eventListener.OnBlockStatusReceived;
                Connection.RealTimeSocket.BusyStatusReceived += eventListener.OnBusyStatusReceived;
                Connection.RealTimeSocket.BypassStatusReceived += eventListener.OnBypassStatusReceived;
                Connection.RealTimeSocket.CommEventReceived += eventListener.OnCommEventReceived;
                Connection.RealTimeSocket.DeviceStatusReceived += eventListener.OnDeviceStatusReceived;
                Connection.RealTimeSocket.DeactivateStatusReceived += eventListener.OnDeactivateStatusReceived;
                Connection.RealTimeSocket.EventMessageNoSiidReceived += eventListener.OnEventMessageNoSiidReceived;
                Connection.RealTimeSocket.EventMessageOneSiidReceived += eventListener.OnEventMessageOneSiidReceived;
                Connection.RealTimeSocket.EventMessageTwoSiidReceived += eventListener.OnEventMessageTwoSiidReceived;
                Connection.RealTimeSocket.InternalProgramReceived += eventListener.OnInternalProgramReceived;
                Connection.RealTimeSocket.PointStatusReceived += eventListener.OnPointStatusReceived;
                Connection.RealTimeSocket.PanelStatusReceived += eventListener.OnPanelStatusReceived;
                Connection.RealTimeSocket.OutputStatusReceived += eventListener.OnOutputStatusReceived;
                Connection.RealTimeSocket.SerialNumberReceived += eventListener.OnSerialNumberReceived;
                Connection.RealTimeSocket.SetHeartbeatPeriodResponseReceived += eventListener.OnSetHeartbeatPeriodResponseReceived;
                Connection.RealTimeSocket.SimPinStatusReceived += eventListener.OnSimPinStatusReceived;
                Connection.RealTimeSocket.SystemTimeReceived += eventListener.OnSystemTimeReceived;
                Connection.RealTimeSocket.TestAlarmRequestStatusReceived += eventListener.OnTestAlarmRequestStatusReceived;
                Connection.RealTimeSocket.UserEventReceived += eventListener.OnUserEventReceived;
                Connection.RealTimeSocket.CallbackNowReceived += eventListener.OnCallbackNowReceived;
                Connection.RealTimeSocket.DeviceBDBInformationReceived += eventListener.OnDeviceDBDInformationReceived;
                Connection.RealTimeSocket.AuthenticationResponseReceived += eventListener.OnAuthenticationResponseReceived;
                Connection.RealTimeSocket.DebugDiagnosticsResponseReceived += eventListener.OnDebugDiagnosticResponseReceived;
            }
            else
            {
                // The detach branch mirrors the attach branch handler for handler. It reads the
                // same eventListener field, so that field must still hold the listener that was
                // attached when this runs.
                Connection.AuthenticationSuccessful -= eventListener.OnAuthenticationSuccessful;
                Connection.AuthenticationFailed -= eventListener.OnAuthenticationFailed;
                Connection.ConnectionLost -= eventListener.OnConnectionLost;
                Connection.ConnectionClosed -= eventListener.OnDisconnected;
                Connection.HeartbeatAckReceived -= eventListener.OnHeartbeatAckReceived;
                Connection.HeartbeatSent -= eventListener.OnHeartbeatSent;
                Connection.HeartbeatTimeout -= eventListener.OnHeartbeatTimeout;
                Connection.InactivityTimeout -= eventListener.OnInactivityTimeout;

                Connection.RealTimeSocket.AreaEventReceived -= eventListener.OnAreaEventReceived;
                Connection.RealTimeSocket.AreaStatusReceived -= eventListener.OnAreaStatusReceived;
                Connection.RealTimeSocket.ArmingDeviceStatusReceived -= eventListener.OnArmingDeviceStatusReceived;
                Connection.RealTimeSocket.ArmingStateChangeReceived -= eventListener.OnArmingStateChangeReceived;
                Connection.RealTimeSocket.BadDataReceived -= eventListener.OnBadDataReceived;
                Connection.RealTimeSocket.BlockStatusReceived -= eventListener.OnBlockStatusReceived;
                Connection.RealTimeSocket.BusyStatusReceived -= eventListener.OnBusyStatusReceived;
                Connection.RealTimeSocket.BypassStatusReceived -= eventListener.OnBypassStatusReceived;
                Connection.RealTimeSocket.CommEventReceived -= eventListener.OnCommEventReceived;
                Connection.RealTimeSocket.DeviceStatusReceived -= eventListener.OnDeviceStatusReceived;
                Connection.RealTimeSocket.DeactivateStatusReceived -= eventListener.OnDeactivateStatusReceived;
                Connection.RealTimeSocket.EventMessageNoSiidReceived -= eventListener.OnEventMessageNoSiidReceived;
                Connection.RealTimeSocket.EventMessageOneSiidReceived -= eventListener.OnEventMessageOneSiidReceived;
                Connection.RealTimeSocket.EventMessageTwoSiidReceived -= eventListener.OnEventMessageTwoSiidReceived;
                Connection.RealTimeSocket.InternalProgramReceived -= eventListener.OnInternalProgramReceived;
                Connection.RealTimeSocket.PointStatusReceived -= eventListener.OnPointStatusReceived;
                Connection.RealTimeSocket.PanelStatusReceived -= eventListener.OnPanelStatusReceived;
                Connection.RealTimeSocket.OutputStatusReceived -= eventListener.OnOutputStatusReceived;
                Connection.RealTimeSocket.SerialNumberReceived -= eventListener.OnSerialNumberReceived;
                Connection.RealTimeSocket.SetHeartbeatPeriodResponseReceived -= eventListener.OnSetHeartbeatPeriodResponseReceived;
                Connection.RealTimeSocket.SimPinStatusReceived -= eventListener.OnSimPinStatusReceived;
                Connection.RealTimeSocket.SystemTimeReceived -= eventListener.OnSystemTimeReceived;
                Connection.RealTimeSocket.TestAlarmRequestStatusReceived -= eventListener.OnTestAlarmRequestStatusReceived;
                Connection.RealTimeSocket.UserEventReceived -= eventListener.OnUserEventReceived;
                Connection.RealTimeSocket.CallbackNowReceived -= eventListener.OnCallbackNowReceived;
                Connection.RealTimeSocket.DeviceBDBInformationReceived -= eventListener.OnDeviceDBDInformationReceived;
                Connection.RealTimeSocket.AuthenticationResponseReceived -= eventListener.OnAuthenticationResponseReceived;
                Connection.RealTimeSocket.DebugDiagnosticsResponseReceived -= eventListener.OnDebugDiagnosticResponseReceived;
            }
        }

        /// <summary>
        ///     This function is used by the panel for clean up purposes such as unregister eventhandlers, stop queithreads and unregesiter connectiobs, session key.
        /// </summary>
        public void EndSession()
        {
            try
            {
                // Listeners are detached before Close, so any event that Close raises no longer
                // reaches eventListener. Connection is then set to null, and any later direct-path
                // call would dereference null.
                this.HandleListeners(false);
                Connection.Close();
                this.Connection = null;
                logger.InfoFormat("Ending session {0} for panel {1} and clearing queues with {2} count actions refresh and {3} count actions commands",
                            sessionKey, panel.Siid, refreshsQueue.Count, commandsQueue.Count);
                // The session key is emptied before the joins. Any action a still-running worker
                // picks up then fails the guard in ExecuteQueueActions and is dropped without
                // being sent.
                eventListener.Stop();
                sessionKey = string.Empty;
                // Each Join waits at most 1000 ms. The loops end only after StopQueueThread has
                // cleared executeQueueThread, so that call determines whether the threads finish
                // within the wait.
                refreshsThread.Join(1000);
                commandsThread.Join(1000);

                lock (queueActionLock)
                {
                    // Each queue is cleared under its own lock, the same lock that AddQueueAction
                    // and RemoveQueueAction take.
                    refreshsQueue.Clear();
                }

                lock (queueActionCommandLock)
                {
                    commandsQueue.Clear();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Resets the inactivity watchdog of the connection
        /// </summary>
        public void ResetInactivityWatchdog()
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // This is queued as a non-command action with no parameters, so it goes to the
                    // refresh queue and waits for refreshes to finish.
                    AddQueueAction(new QueueAction(ActionType.ResetInactivityWatchdog, new List<object> { }, DateTime.Now));
                }
                else
                {
                    logger.Debug("Queue not used, forward ResetInactivityWatchdog");
                    Connection.ResetInactivityWatchdog();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The WatchMode
        /// </summary>
        /// <param name="condition">The condition<see cref="OnOffConditionTypes"/></param>
        /// <param name="areaSIID">The areaSIID<see cref="string"/></param>
        public void WatchMode(OnOffConditionTypes condition, string areaSIID)
        {
            // Unlike its sibling methods, this one has no try/catch; exceptions propagate in the
            // same way.
            if (Settings.Instance.UseQueue)
            {
                // The trailing true marks this as a control action. The condition goes at index 0
                // and the area Siid at index 1, matching the WatchMode case.
                AddQueueAction(new QueueAction(ActionType.WatchMode, new List<object> { condition, areaSIID }, DateTime.Now, true));
            }
            else
            {
                logger.Debug("Queue not used, forward WatchMode");
                Connection.RealTimeSocket.AreaWatchMode(condition, areaSIID);
            }
        }

        /// <summary>
        /// The Reset
        /// </summary>
        /// <param name="areaSIID">The areaSIID<see cref="string"/></param>
        /// <param name="pointSIID">The pointSIID<see cref="string"/></param>
        public void Reset(string areaSIID, string pointSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // The area Siid goes at index 0 and the point Siid at index 1, which the Reset
                    // case reads with "as string".
                    AddQueueAction(new QueueAction(ActionType.Reset, new List<object> { areaSIID, pointSIID }, DateTime.Now, true));
                }
                else
                {
                    logger.Debug("Queue not used, forward Reset");
                    Connection.RealTimeSocket.Reset(areaSIID, pointSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The InternalProgram
        /// </summary>
        /// <param name="condition">The condition<see cref="OnOffConditionTypes"/></param>
        /// <param name="areaSIID">The areaSIID<see cref="string"/></param>
        /// <param name="internalProgramNumber">The internalProgramNumber<see cref="Byte"/></param>
        public void InternalProgram(OnOffConditionTypes condition, string areaSIID, Byte internalProgramNumber)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // internalProgramNumber is boxed as a Byte, which is what the InternalProgram
                    // case unboxes at index 2.
                    AddQueueAction(new QueueAction(ActionType.InternalProgram, new List<object> { condition, areaSIID, internalProgramNumber }, DateTime.Now, true));
                }
                else
                {
                    logger.Debug("Queue not used, forward InternalProgram");
                    Connection.RealTimeSocket.InternalProgram(condition, areaSIID, internalProgramNumber);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The SetSystemTime
        /// </summary>
        /// <param name="newTimestamp">The newTimestamp<see cref="DateTime"/></param>
        public void SetSystemTime(DateTime newTimestamp)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // The new timestamp is boxed as a DateTime at index 0. The action's own
                    // ActionTime is the enqueue time, and the two are separate values.
                    AddQueueAction(new QueueAction(ActionType.SetSystemTime, new List<object> { newTimestamp }, DateTime.Now, true));
                }
                else
                {
                    logger.Debug("Queue not used, forward SetSystemTime");
                    Connection.RealTimeSocket.SetSystemTime(newTimestamp);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The Arm
        /// </summary>
        /// <param name="condition">The condition<see cref="ArmConditionTypes"/></param>
        /// <param name="areaSIID">The areaSIID<see cref="string"/></param>
        public void Arm(ArmConditionTypes condition, string areaSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // The Arm case unboxes the ArmConditionTypes value from index 0 and casts the
                    // area Siid at index 1.
                    AddQueueAction(new QueueAction(ActionType.Arm, new List<object> { condition, areaSIID }, DateTime.Now, true));
                }
                else
                {
                    logger.Debug("Queue not used, forward Arm");
                    Connection.RealTimeSocket.Arm(condition, areaSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The SetHeartbeatTimes
        /// </summary>
        /// <param name="heartbeatInterval">The heartbeatInterval<see cref="int"/></param>
        /// <param name="heartbeatTimeout">The heartbeatTimeout<see cref="int"/></param>
        /// <param name="heartbeatPeriod">The heartbeatPeriod<see cref="uint"/></param>
        public void SetHeartbeatTimes(int heartbeatInterval, int heartbeatTimeout, uint heartbeatPeriod)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // The values are boxed as int, int and uint in that order, the exact types the
                    // SetHeartbeatTimes case unboxes.
                    AddQueueAction(new QueueAction(ActionType.SetHeartbeatTimes, new List<object> { heartbeatInterval, heartbeatTimeout, heartbeatPeriod }, DateTime.Now, true));
                }
                else
                {
                    logger.Debug("Queue not used, forward SetHeartbeatTimes");
                    // The direct path sets the local interval first, then sends the period, then
                    // sets the timeout.
                    Connection.HeartbeatIntervalMilliseconds = heartbeatInterval;
                    Connection.RealTimeSocket.SetHeartbeatPeriod(heartbeatPeriod);
                    Connection.HeartbeatTimeoutMilliseconds = heartbeatTimeout;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The BypassPoint
        /// </summary>
        /// <param name="condition">The condition<see cref="ConditionTypes"/></param>
        /// <param name="areaSIID">The areaSIID<see cref="string"/></param>
        /// <param name="pointSIID">The pointSIID<see cref="string"/></param>
        public void BypassPoint(ConditionTypes condition, string areaSIID, string pointSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // The layout is condition, area Siid, point Siid, read back by the BypassPoint
                    // case at indexes 0, 1 and 2.
                    AddQueueAction(new QueueAction(ActionType.BypassPoint, new List<object> { condition, areaSIID, pointSIID }, DateTime.Now, true));
                }
                else
                {
                    logger.Debug("Queue not used, forward BypassPoint");
                    Connection.RealTimeSocket.BypassPoint(condition, areaSIID, pointSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The BlockPoint
        /// </summary>
        /// <param name="condition">The condition<see cref="ConditionTypes"/></param>
        /// <param name="areaSIID">The areaSIID<see cref="string"/></param>
        /// <param name="pointSIID">The pointSIID<see cref="string"/></param>
        public void BlockPoint(ConditionTypes condition, string areaSIID, string pointSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // This uses the same three-part layout as BypassPoint, read back by the
                    // BlockPoint case.
                    AddQueueAction(new QueueAction(ActionType.BlockPoint, new List<object> { condition, areaSIID, pointSIID }, DateTime.Now, true));
                }
                else
                {
                    logger.Debug("Queue not used, forward BlockPoint");
                    Connection.RealTimeSocket.BlockPoint(condition, areaSIID, pointSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The ChangeOutputState
        /// </summary>
        /// <param name="condition">The condition<see cref="OutputPatternTypes"/></param>
        /// <param name="outputSIID">The outputSIID<see cref="string"/></param>
        public void ChangeOutputState(OutputPatternTypes condition, string outputSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // The output pattern goes at index 0 and the output Siid at index 1, matching
                    // the ChangeOutputState case.
                    AddQueueAction(new QueueAction(ActionType.ChangeOutputState, new List<object> { condition, outputSIID }, DateTime.Now, true));
                }
                else
                {
                    logger.Debug("Queue not used, forward ChangeOutputState");
                    Connection.RealTimeSocket.ChangeOutputState(condition, outputSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The WalkTest
        /// </summary>
        /// <param name="condition">The condition<see cref="OnOffConditionTypes"/></param>
        /// <param name="areaSIID">The areaSIID<see cref="string"/></param>
        /// <param name="pointSIID">The pointSIID<see cref="string"/></param>
        public void WalkTest(OnOffConditionTypes condition, string areaSIID, string pointSIID)
        {
            try
            {
                if (Settings.Instance.UseQueue)
                {
                    // The WalkTest case reads the condition, area Siid and point Siid at indexes 0
                    // to 2.
                    AddQueueAction(new QueueAction(ActionType.WalkTest, new List<object> { condition, areaSIID, pointSIID }, DateTime.Now, true));
                }
                else
                {
                    logger.Debug("Queue not used, forward WalkTest");
                    Connection.RealTimeSocket.WalkTest(condition, areaSIID, pointSIID);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The AddQueueAction
        /// </summary>
        /// <param name="queueAction">The queueAction<see cref="QueueAction"/></param>
        private void AddQueueAction(QueueAction queueAction)
        {
            logger.DebugFormat("Add to queue: {0}", queueAction.QueueActionKey);
            // IsCommand selects the queue and its lock. The duplicate check uses QueueAction's
            // equality, and a rejected duplicate is simply discarded. The queued copy keeps its
            // earlier ActionTime, so its waiting time is still measured from the first request.
            if (queueAction.IsCommand)
            {
                lock (queueActionCommandLock)
                {
                    // Contains scans the whole queue under the lock, and it also sees the head
                    // action currently executing because that action has only been peeked.
                    if (!commandsQueue.Contains(queueAction))
                    {
                        commandsQueue.Enqueue(queueAction);
                    }
                    else
                    {
                        logger.DebugFormat("NOT added to Queue: {0}, action type already exists in queue", queueAction.QueueActionKey);
                    }
                }
            }
            else
            {
                lock (queueActionLock)
                {
                    if (!refreshsQueue.Contains(queueAction))
                    {
                        refreshsQueue.Enqueue(queueAction);
                    }
                    else
                    {
                        logger.DebugFormat("NOT added to Queue: {0}, action type already exists in queue", queueAction.QueueActionKey);
                    }
                }
            }
        }

        /// <summary>
        /// The RemoveQueueAction
        /// </summary>
        /// <param name="queueAction">The queueAction<see cref="QueueAction"/></param>
        private void RemoveQueueAction(QueueAction queueAction)
        {
            logger.DebugFormat("Removing from queue: {0}", queueAction.QueueActionKey);
            // Dequeue removes whatever is at the head, not the passed action. This matches because
            // each queue has a single worker that peeked that head. If EndSession cleared the
            // queue meanwhile, Dequeue throws InvalidOperationException, which the refresh loop
            // only logs and the command loop answers with Disconnect.
            if (queueAction.IsCommand)
            {
                lock (queueActionCommandLock)
                {
                    commandsQueue.Dequeue();
                }
            }
            else
            {
                lock (queueActionLock)
                {
                    refreshsQueue.Dequeue();
                }
            }
        }

        /// <summary>
        /// Requests the panel busy status.
        /// </summary>
        private void RequestBusyStatus()
        {
            // Once the stop flag is cleared, no busy request is sent at all. The busy-wait loop
            // exits on its next check of the same flag.
            if (this.executeQueueThread)
            {
                // If the panel is not connected and authenticated, nothing is sent and panelIsBusy
                // stays set. The wait loop then tries again each time ResendBusyRequest ms pass.
                if ((panel.Connected) && (panel.Authenticated))
                {
                    logger.DebugFormat("Panel {0} connected and authenticated executing panel busy status request", panel.Siid);
                    this.Connection.RealTimeSocket.RequestBusyStatus();
                }
                else
                {
                    logger.WarnFormat("Panel {0} connection state {1} and authentication state {2} no request busy status is executed", panel.Siid, panel.Connected, panel.Authenticated);
                }
            }
            else
            {
                logger.DebugFormat("Execute queue thread = false");
            }
        }
        #endregion Methods
    }
}
