using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using log4net;

namespace Ixdalin.Utilities.NTServiceController
{
    /// <summary>
    /// Both delegates receive ServiceName as it was when the event was raised.
    /// </summary>
    public delegate void ServiceRunningEventHandler(string serviceName);
    public delegate void ServiceNotRunningEventHandler(string serviceName);
    public class NTServiceController
    {
        private readonly ServiceController serviceController;

        private static ILog logger;
        private static bool isDebugEnabled;
        /// <summary>
        /// Written by the caller's thread under monitorLock and read in a loop by a pool thread.
        /// </summary>
        private bool enableMonitoring;
        private readonly object monitorLock = new object();
        private bool monitorRunning;

        /// <summary>
        /// Instantiates the controller and sets private members to their default values.
        /// </summary>
        public NTServiceController()
        {
            // No service name is set here, so ServiceName and Status cannot be used until ServiceName is set.
            // The debug log in SetPrivateMembers reads ServiceName.
            serviceController = new ServiceController();
            SetPrivateMembers();
        }

        /// <summary>
        /// Instantiates the controller and sets private members to default values. The specified service is looked up in the machine in which this program is running
        /// </summary>
        /// <param name="monitoringSleepTime">specifies the time interval in milliseconds between status checks of the service</param>
        public NTServiceController(int monitoringSleepTime)
        {
            serviceController = new ServiceController();
            SetPrivateMembers();
            // Zero or a negative value is stored as given. Thread.Sleep(0) makes the monitor poll
            // without pause, and any negative value other than -1 throws on the monitoring thread.
            MonitoringSleepTime = monitoringSleepTime;
        }

        /// <summary>
        /// Instantiates the controller and sets private members to default values. The specified service is looked up in the machine in which this program is running
        /// </summary>
        /// <param name="serviceName">Specifies the name of an NT Service</param>
        /// <param name="monitoringSleepTime">specifies the time interval in milliseconds between status checks of the service</param>
        public NTServiceController(string serviceName, int monitoringSleepTime)
        {
            serviceController = new ServiceController(serviceName);
            SetPrivateMembers();
            MonitoringSleepTime = monitoringSleepTime;
        }

        /// <summary>
        /// Instantiates the controller and sets private members to default values. The specified service is looked up in the machine in which this program is running
        /// </summary>
        /// <param name="serviceName">Specifies the name of an NT Service</param>
        public NTServiceController(string serviceName)
        {
            serviceController = new ServiceController(serviceName);
            SetPrivateMembers();
        }

        /// <summary>
        /// Instantiates the controller and sets private members to default values. The specified service is looked up in the machine specified by the machine parameter
        /// </summary>
        /// <param name="serviceName">Specifies the name of an NT Service</param>
        /// <param name="machineName">Specifies the machine name on which the service runs</param>
        public NTServiceController(string serviceName, string machineName)
        {
            serviceController = new ServiceController(serviceName, machineName);
            SetPrivateMembers();
        }

         /// <summary>
        /// Instantiates the controller and sets private members to default values. The specified service is looked up in the machine specified by the machine parameter
        /// </summary>
        /// <param name="serviceName">Specifies the name of an NT Service</param>
        /// <param name="machineName">Specifies the machine name on which the service runs</param>
        /// <param name="monitoringSleepTime">specifies the time interval in milliseconds between status checks of the service</param>
        public NTServiceController(string serviceName, string machineName, int monitoringSleepTime)
        {
            serviceController = new ServiceController(serviceName, machineName);
            SetPrivateMembers();
            MonitoringSleepTime = monitoringSleepTime;
        }

        /// <summary>
        /// Returns the name of the service with which the controller has been instantiated, or that has been set since.
        /// </summary>
        public string ServiceName
        {
            get { return serviceController.ServiceName; }
            set { serviceController.ServiceName = value; }
        }

        /// <summary>
        /// Returns the display name of the service with which the controller has been instantiated.
        /// </summary>
        public string DisplayName
        {
            get { return serviceController.DisplayName; }
        }

        /// <summary>
        /// If enabled, the monitoring does a periodic check of the status of the service.
        /// </summary>
        public bool EnableMonitoring
        {
            get { return enableMonitoring; }
            set
            {
                bool queueMonitor;
                lock (monitorLock)
                {
                    enableMonitoring = value;
                    queueMonitor = value && !monitorRunning;
                    if (queueMonitor) monitorRunning = true;
                }
                if(value)
                {
                    if(isDebugEnabled) logger.DebugFormat("Enabling monitoring for service {0}", ServiceName);
                    // A work item is queued only when no monitoring loop is running.
                    if (queueMonitor) ThreadPool.QueueUserWorkItem(MonitorService);
                }
                else
                {
                    if(isDebugEnabled) logger.DebugFormat("Disabling monitoring for service {0}", ServiceName);
                }
            }
        }

        /// <summary>
        /// Specifies the time interval in milliseconds betweent status checks of the service, if monitoring is enabled.
        /// </summary>
        public int MonitoringSleepTime { get; private set; }

        /// <summary>
        /// Returns the current status of the service.
        /// </summary>
        public ServiceControllerStatus Status
        {
            get { return serviceController.Status; }
        }

        /// <summary>
        /// Event is raised is the service is stopped.
        /// </summary>
        public ServiceNotRunningEventHandler ServiceNotRunning { get; set; }

        /// <summary>
        /// Event is raised if the service starts to run.
        /// </summary>
        public ServiceRunningEventHandler ServiceRunning { get; set; }

        private void SetPrivateMembers()
        {
            //initialize log4net
            log4net.Config.XmlConfigurator.Configure();
            // logger and isDebugEnabled are static and are reassigned by every constructor. The
            // debug flag is therefore whatever was read when the last instance was created.
            logger = LogManager.GetLogger(typeof (NTServiceController));
            isDebugEnabled = logger.IsDebugEnabled;

            enableMonitoring = false;
            // This default is applied to every instance. The constructors that take
            // monitoringSleepTime overwrite it afterwards, so SetPrivateMembers must run first.
            MonitoringSleepTime = 10*1000; //default is 10 seconds

            if(isDebugEnabled) logger.DebugFormat("Instantiating NT Service Controller class for service {0}", ServiceName);
        }

        /// <summary>
        /// state is unused; the signature only matches WaitCallback so the method can be queued on
        /// the thread pool.
        /// </summary>
        private void MonitorService(object state)
        {
            if(isDebugEnabled) logger.Debug("Refreshing service");

            //happens the first time only. Now check if the status is running
            serviceController.Refresh();
            // Runs once on the pool thread, before the loop, so a stopped service is started as
            // soon as monitoring is enabled, without waiting a full interval. A service in
            // StartPending is left alone so that no second start is sent while it is still coming
            // up.
            if (Status != ServiceControllerStatus.Running && Status != ServiceControllerStatus.StartPending)
            {
                try
                {
                    Start();
                }
                catch (InvalidOperationException ex)
                {
                    logger.Error(string.Format("Could not start service {0}", ServiceName), ex);
                }
            }

            //enableMonitoring may be cleared by another thread to stop monitoring
            while(ContinueMonitoring())
            {
                //sleep for MonitoringSleepTime milliseconds
                Thread.Sleep(MonitoringSleepTime);
                if (!ContinueMonitoring()) break;
                // Refresh is needed because ServiceController caches Status. Without it the loop
                // would keep seeing the value read at the previous refresh.
                serviceController.Refresh();
                if(isDebugEnabled) logger.DebugFormat("Checking state of service = {0}", Status);
                // Any state other than Running or StartPending counts as not running, including
                // StopPending, Paused and PausePending. A service being stopped from outside is
                // restarted on the next check.
                if (Status != ServiceControllerStatus.Running && Status != ServiceControllerStatus.StartPending)
                {
                    // Callbacks run on the monitoring pool thread, not on the thread that enabled
                    // monitoring. An exception thrown by a handler ends the loop, and the queued
                    // work item does not catch it.
                    if (ServiceNotRunning != null)
                        ServiceNotRunning(ServiceName);
                    //restart service
                    try
                    {
                        Start();
                    }
                    catch (InvalidOperationException ex)
                    {
                        logger.Error(string.Format("Could not start service {0}", ServiceName), ex);
                    }
                }
            }
        }

        private bool ContinueMonitoring()
        {
            lock (monitorLock)
            {
                if (!enableMonitoring) monitorRunning = false;
                return enableMonitoring;
            }
        }

        private void WaitForStartAndSignalRunning()
        {
            serviceController.WaitForStatus(ServiceControllerStatus.Running);
            if(isDebugEnabled) logger.Debug("Service changed status to running sending event");
            if (ServiceRunning != null)
                ServiceRunning(ServiceName);
        }

        /// <summary>
        /// Starts or Sends System.ServiceProcess.Start message to the service being controlled.
        /// </summary>
        public void Start()
        {
            if(isDebugEnabled) logger.Debug("Starting NT Service Controller");
            serviceController.Start();
        }

        /// <summary>
        /// Sends the arguments in the args parameter to the service and sends it System.ServiceProcess.Start message, then raises the ServiceRunning event.
        /// </summary>
        /// <param name="args">Array of string values conataining arguments to be sent to the service</param>
        public void Start(string[] args)
        {
            if(isDebugEnabled) logger.Debug("Starting NT Service Controller and Waiting for Status Running");
            serviceController.Start(args);
            // Blocks until the service reports Running, then raises the event.
            WaitForStartAndSignalRunning();
        }

        /// <summary>
        /// Stops or Sends System.ServiceProcess.Stop message to the service being controlled. Also disables the monitoring of the service.
        /// </summary>
        /// <exception cref="System.Exception">Generic System.Exception. Throws if the service cannot be stopped.</exception>
        public void Stop()
        {
            if(isDebugEnabled) logger.DebugFormat("Trying to stop service with flag can stop set to {0}", serviceController.CanStop);
            if(serviceController.CanStop)
            {
                serviceController.Stop();
                if (isDebugEnabled) logger.Debug("Stopped NT Service Controller");
            }
            else
            {
                // Thrown before monitoring is disabled, so a service that cannot be stopped keeps
                // being watched.
                throw new Exception(string.Format("NT Service {0} is not stoppable", ServiceName));
            }
            if (isDebugEnabled) logger.Debug("Stopping also monitoring");
            // Clearing the flag ends the monitoring loop when its current sleep ends; the flag is
            // checked again before the service state is read.
            EnableMonitoring = false;
        }
    }
}
