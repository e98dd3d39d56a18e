using log4net;
using System.Reflection;
using System;
using Ixdalin.MAP.Communication.Common;
using System.Collections.Generic;
using Ixdalin.Utilities;
using Ixdalin.MAP.Communication.Protocol;
using System.Threading;
using System.IO;
using Ixdalin.MAP.Communication.Gateway;

namespace Ixdalin.MAP.Communication.Gateway
{
    /// <summary>
    /// Communication manager class which implements the IConnection interface.
    /// Provides the ability for multiple applications to communicate with several control panels.
    /// </summary>
    public partial class CommManager : MarshalByRefObject, IConnection
    {

        #region private members

        /// <summary>
        /// Logging
        /// </summary>
        private static readonly log4net.ILog m_Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Resource manager for globalized strings
        /// </summary>
        private static GlobalizedResourceManager m_ResourceManager = 
            new GlobalizedResourceManager("Languages.Gateway");

        /// <summary>
        /// Collection of connections
        /// </summary>  
        private static List<Connection> m_Connections = new List<Connection>();

        /// <summary>
        /// Collection of realtime sessions
        /// </summary>  
        private static List<Session> m_RtSessions = new List<Session>();

        /// <summary>
        /// Collection of sessions requesting configure files
        /// </summary>  
        private static List<Session> m_ConfigFileRequestSessions = new List<Session>();

        /// <summary>
        /// File Reconcilliation protocol
        /// </summary>  
        private static FileReconciliationProtocol m_FileProtocol = null;

        /// <summary>
        /// Timeout in ms to wait after no response received from the panel.
        /// </summary>
        private int m_Timeout = 30000;    //default value of 30s

        private string m_RpsName = "RPS";

        /// <summary>
        /// Internal data structure containing event handler and arguments
        /// </summary>
        private class AsyncCallBackData
        {
            public MessageReceivedEventHandler RemoteAsyncDelegate;
            public string SessionKey;
            public string EventName;
        }

        #endregion private members

        #region public methods

        /// <summary>
        /// Delegate used to call the event handler in the client.
        /// </summary>
        public delegate void MessageReceivedEventHandler(object e);

        /// <summary>
        /// Ctor
        /// </summary>
        public CommManager() { }

        /// <summary>
        /// Download all config files from the panel.   The event OnConfigurationDownloadSuccess notifies success and the 
        /// list of files can be found in the event arguments.
        /// </summary>
        /// <param name="sessionKey">Session identifier</param>
        /// <param name="configFolder">Folder storing configuration files</param>
        public void DownloadConfigurationFiles(string sessionKey, string configFolder)
        {
            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("Start DownloadConfigurationFiles sessionKey={0}", sessionKey);
            }

            Session session = GetSession(sessionKey);
            if (m_ConfigFileRequestSessions.Contains(session) == false)
                m_ConfigFileRequestSessions.Add(session);

            //Only 1 configuration download is allowed at one time.  When in progress, the event 
            //arguments by RaiseEvent will notify all registered clients of the results.
            if (m_FileProtocol != null)
                return;

            FileReconciliationProtocol protocol = new FileReconciliationProtocol(session.Connection);
            m_FileProtocol = protocol;

            //create timer with no initial due time
            Timer watchdog = new Timer(delegate(object stateInfo)
            {
                watchdog = null;

                //The file request is taking too long, kill it.
                try
                {
                    //attempted deletion of temp folder
                    Directory.Delete(configFolder, true);
                }
                catch 
                {
                    //do nothing in the event that the folder can't be deleted
                }

                this.RaiseEvent("OnConfigurationDownloadTimeout", new EventArgs(), session.Connection, m_ConfigFileRequestSessions);
                m_ConfigFileRequestSessions.Clear();
                m_FileProtocol = null;

            }, null, Timeout.Infinite, Timeout.Infinite);

            m_FileProtocol.OnStatus += delegate(object sender, StatusEventArgs e)
            {
                if (watchdog != null)
                    watchdog.Change(m_Timeout, Timeout.Infinite);
            };


            m_FileProtocol.OnError += delegate(object sender, Exception ex)
            {
                if (m_FileProtocol != protocol)
                    return;

                if (watchdog != null)
                    watchdog.Dispose();
                watchdog = null;

                try
                {
                    //attempted deletion of temp folder
                    Directory.Delete(configFolder, true);
                }
                catch
                {
                    //do nothing in the event that the folder can't be deleted
                }

                this.RaiseEvent("OnConfigurationDownloadError", ex, session.Connection, m_ConfigFileRequestSessions);

                m_ConfigFileRequestSessions.Clear();
                m_FileProtocol = null;

            };

            m_FileProtocol.OnSuccessfulConfigurationDownload += delegate(object sender, EventArgs e)
            {
                if (m_FileProtocol != protocol)
                    return;

                if (watchdog != null)
                    watchdog.Dispose();
                watchdog = null;

                List<FileInfoEventArgs> files = new List<FileInfoEventArgs>();
                Exception scanError = null;
                //scan the folder to build up the configuration file list for packaging
                try
                {
                    foreach (FileInfo fi in new DirectoryInfo(configFolder).GetFiles())
                    {
                        using (FileStream fs = fi.OpenRead())
                        {
                            byte[] fileContents = new byte[fs.Length];
                            fs.Read(fileContents, 0, fileContents.Length);
                            files.Add(new FileInfoEventArgs(fi.Name, fileContents));
                        }
                    }
                }
                catch (Exception ex)
                {
                    scanError = ex;
                }
                //delete the temp directory
                try
                {
                    //attempted deletion of temp folder
                    Directory.Delete(configFolder, true);
                }
                catch
                {
                    //do nothing in the event that the folder can't be deleted
                }


                if (scanError != null)
                    this.RaiseEvent("OnConfigurationDownloadError", scanError, session.Connection, m_ConfigFileRequestSessions);
                else
                    this.RaiseEvent("OnConfigurationDownloadSuccess", files, session.Connection, m_ConfigFileRequestSessions);
                
                m_ConfigFileRequestSessions.Clear();
                m_FileProtocol = null;

            };

            //set the inactivity timer
            watchdog.Change(m_Timeout, Timeout.Infinite);
            m_FileProtocol.DownloadAllConfigurationFiles(configFolder);  // start the protocol

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("End DownloadConfigurationFiles sessionKey={0}", sessionKey);
            }
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Handler for the delegate
        /// </summary>
        private void AsyncCallbackHandler(IAsyncResult ar)
        {
            AsyncCallBackData asyncCallBackData = (AsyncCallBackData) ar.AsyncState;

            if (m_Logger.IsInfoEnabled)
            {
                m_Logger.InfoFormat("AsyncCallbackHandler {0} for {1}", asyncCallBackData.EventName, 
                    asyncCallBackData.SessionKey);
            }

            //nothing to do other than detect if something bad happened
            try
            {
                asyncCallBackData.RemoteAsyncDelegate.EndInvoke(ar);
            }
            catch(Exception e)
            {
                if (m_Logger.IsErrorEnabled)
                {
                    m_Logger.ErrorFormat(
                        string.Format("{0:MM/dd/yyyy HH:mm:ss}: {1} call to Listener failed [{2}].",
                            System.DateTime.Now, asyncCallBackData.EventName, e.Message));
                }
                EndSession(asyncCallBackData.SessionKey);
            }
        }
        #endregion private methods
    }
}
