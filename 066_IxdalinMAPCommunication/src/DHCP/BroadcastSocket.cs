/*
 * Wraps one UdpClient bound to a local port with broadcast enabled, receiving datagrams in a
 * self-renewing asynchronous loop and sending to the broadcast address on a separate destination
 * port. StartListener creates the client and posts the first BeginReceive. Each AsyncRead
 * completion raises DataReceived and posts the next receive, until StopListener clears
 * m_IsListening and closes the client. The receive loop and SendData share m_UdpState, so sends
 * leave from the listening port and fail until StartListener has bound a client. If binding fails,
 * StartListener retries itself every second on the thread pool until it succeeds or StopListener
 * is called.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Reflection;
using log4net;
using System.Threading;

namespace Ixdalin.MAP.Communication.DHCP
{
    public class BroadcastSocket
    {
        #region Delegates & Events

        /// <summary>
        /// Raised on the thread-pool thread that completed the receive, and carries the datagram's
        /// payload bytes.
        /// </summary>
        public delegate void DataReceivedHandler(object sender, byte[] data);
        public event DataReceivedHandler DataReceived;
        #endregion

        #region Properties

        /// <summary>
        /// UdpState is a struct, so callers get a copy; changing its fields does not affect the
        /// socket held here.
        /// </summary>
        public UdpState State
        {
            get { return m_UdpState; }
        }

        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// Only stores the ports; no socket exists until StartListener is called.
        /// </summary>
        public BroadcastSocket(int portToListenOn, int portToSendTo)
        {
            m_PortToListenOn = portToListenOn;
            m_PortToSendTo = portToSendTo;
        }

        ~BroadcastSocket()
        {
            // Exceptions are swallowed because a finalizer runs on the finalizer thread, where
            // nothing could handle them.
            try { StopListener(); }
            catch { }
        }
        #endregion

        #region  Private Methods

        private void AsyncSend(IAsyncResult ar)
        {
            try
            {
                UdpState us = (UdpState)(ar.AsyncState);
                us.UdpClient.EndSend(ar);
            }
            catch (Exception e)
            {
                // Errors are logged only while listening, so failures caused by StopListener
                // closing the client stay silent.
                if (m_IsListening && m_Logger.IsErrorEnabled)
                    m_Logger.Error("Send/EndSend Error", e);
            }
        }

        private void AsyncRead(IAsyncResult ar)
        {
            try
            {
                try
                {
                    UdpState us = (UdpState)(ar.AsyncState);

                    byte[] receiveBytes = us.UdpClient.EndReceive(ar, ref us.IPEndPoint);
                    if (DataReceived != null)
                        DataReceived(this, receiveBytes);
                }
                catch (Exception e)
                {
                    if (m_IsListening && m_Logger.IsErrorEnabled)
                        m_Logger.Error("Receive/EndReceive Error", e);
                }
            }
            finally
            {
                UdpState current = (UdpState)(ar.AsyncState);
                // Re-arms only while listening and only if the completed receive belongs to the
                // current client. A callback from a client that StopListener closed, arriving
                // after StartListener created a new one, must not start a second receive loop on
                // the old object.
                if (m_IsListening && current.UdpClient != null && current.UdpClient == m_UdpState.UdpClient)
                {
                    try
                    {
                        current.UdpClient.BeginReceive(AsyncRead, current);
                    }
                    catch (Exception e)
                    {
                        if (m_IsListening && m_Logger.IsErrorEnabled)
                            m_Logger.Error("Receive/BeginReceive Error", e);
                    }
                }
            }
        }
        #endregion

        #region Public Methods

        ///////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 
        /// 
        /// Called to start listening for Camera connections and messages.
        /// 
        /// </summary>
        /// 
        ///////////////////////////////////////////////////////////////////////////////
        public void StartListener()
        {
            try
            {
                //
                // If there is an existing socket...
                //
                StopListener();
                // StopListener sets m_IsStopped, so it is cleared here afterwards; otherwise the
                // retry in the finally block would never run.
                m_IsStopped = false;

                //
                // Initialize a new one.
                //
                m_UdpState = new UdpState();

                //
                // Get a server socket going so we can listen for connections.
                //
                m_UdpState.IPEndPoint = new IPEndPoint(IPAddress.Any, m_PortToListenOn);
                // Binding throws if another socket holds the port, which leaves UdpClient null on
                // the fresh state and triggers the retry below.
                m_UdpState.UdpClient = new UdpClient(m_UdpState.IPEndPoint);
                // Needed so that SendData's sends to IPAddress.Broadcast are permitted.
                m_UdpState.UdpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
                // Set before the first BeginReceive so the completion callback sees the listener
                // as active and re-arms.
                m_IsListening = true;
                m_UdpState.UdpClient.BeginReceive(AsyncRead, m_UdpState);
            }
            catch (Exception e)
            {
                if (m_Logger.IsErrorEnabled)
                    m_Logger.Error("StartListener Error", e);
            }
            finally
            {
                // UdpClient is null only when construction failed. A failure after that, such as
                // in SetSocketOption, leaves a client in place and schedules no retry.
                if (m_UdpState.UdpClient == null)
                {
                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        Thread.Sleep(1000);
                        // A StopListener call during the one-second wait cancels the retry chain.
                        if (!m_IsStopped)
                            StartListener();
                    });
                }
            }
        }

        ///////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 
        /// 
        /// Called to stop this instance from acting as a UDP Server and close all of 
        /// its related sockets.
        /// 
        /// </summary>
        /// 
        ///////////////////////////////////////////////////////////////////////////////
        public void StopListener()
        {
            //
            // Flag for the Async Read and Send functions to not do anything as we 
            // shutdown.
            //
            m_IsListening = false;
            m_IsStopped = true;

            if (m_UdpState.UdpClient != null)
                m_UdpState.UdpClient.Close();

            // Clearing the client makes AsyncRead's comparison fail for any pending callback, and
            // makes SendData throw, which goes unlogged because listening has stopped.
            m_UdpState.UdpClient = null;
            m_UdpState.IPEndPoint = null;
        }

        ///////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 
        /// 
        /// Called to broadcast a data packet to the send port.
        /// 
        /// </summary>
        /// 
        ///////////////////////////////////////////////////////////////////////////////
        public void SendData(byte[] data)
        {
            try
            {
                // Sends through the listening client, so datagrams leave from m_PortToListenOn. If
                // no client is bound, the call throws and the exception is caught below.
                m_UdpState.UdpClient.BeginSend(data, data.Length,
                    new IPEndPoint(IPAddress.Broadcast, m_PortToSendTo), AsyncSend, m_UdpState);
            }
            catch (Exception e)
            {
                if (m_IsListening && m_Logger.IsErrorEnabled)
                    m_Logger.Error("Send/BeginSend Error", e);
            }
        }

        #endregion

        #region Class Member Declarations
        //
        // Logging.
        //
        private readonly static ILog m_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private int m_PortToListenOn;
        private int m_PortToSendTo;

        private bool m_IsListening;
        /// <summary>
        /// Separate from m_IsListening: m_IsStopped cancels the pending bind retry, while
        /// m_IsListening gates logging and receive re-arming.
        /// </summary>
        private bool m_IsStopped;

        private UdpState m_UdpState;

        public struct UdpState
        {
            public IPEndPoint IPEndPoint;
            public UdpClient UdpClient;
        }

        #endregion
    }
}
