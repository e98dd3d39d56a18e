/*
 * Broadcasts the UTF-8 text PING to port 6802 from a socket bound to port 6801, once when started
 * and then every 60 seconds from a timer. Every datagram that arrives on port 6801 is forwarded
 * unchanged through PingResponseReceived. Start binds the socket before the first ping because
 * BroadcastSocket sends through the listening client. Dispose stops the socket and the timer and
 * clears both fields, after which SendPing does nothing.
 */
using Ixdalin.UtilitiesComm;
using System.Net.Sockets;
using log4net;
using System.Timers;
using System.Text;
using Timer = System.Timers.Timer;


namespace Ixdalin.MAP.Communication.DHCP
{
    public class PingServer
    {
        #region Delegates & Events

        public delegate void PingRequestSentHandler();
        public event PingRequestSentHandler PingRequestSent;

        public delegate void PingResponseReceivedHandler(byte[] data);
        public event PingResponseReceivedHandler PingResponseReceived;

        #endregion

        #region Constructor & Destructor
        /// <summary>
        /// The timer is created stopped; Start begins it.
        /// </summary>
        public PingServer()
		{
            m_PingSocket = new BroadcastSocket(PingReceivePort, PingSendPort);
            m_PingSocket.DataReceived += new BroadcastSocket.DataReceivedHandler(PingSocket_DataReceived);

            m_Timer = new Timer(m_PingFrequencyInMilliseconds);
            m_Timer.Elapsed += new ElapsedEventHandler(OnTimerElapsed);
		}

        /// <summary>
        /// Stops the socket and timer when the owner never called Dispose.
        /// </summary>
        ~PingServer()
        {
            Dispose();
        }

        #endregion

        #region  Private Methods

        ///////////////////////////////////////////////////////////////////////////////
        private void PingSocket_DataReceived(object sender, byte[] data)
        {
            // Raised for any datagram on the receive port, with no check that it is a ping reply.
            if (PingResponseReceived != null)
                PingResponseReceived(data);
        }

        ///////////////////////////////////////////////////////////////////////////////
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so pings and
            // PingRequestSent can occur at the same time as calls from other threads.
            SendPing();
        }

        ///////////////////////////////////////////////////////////////////////////////
        private void SendPing()
        {
            // m_PingSocket is null after Dispose, so a tick arriving then sends nothing.
            if (m_PingSocket != null)
            {
                m_PingSocket.SendData(System.Text.UTF8Encoding.UTF8.GetBytes("PING"));

                // Raised once the send has only been started; its completion and any failure are
                // handled asynchronously inside BroadcastSocket.
                if (PingRequestSent != null)
                    PingRequestSent();
            }
        }


        #endregion

        #region Public Methods

        ///////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 
        /// 
        /// Called to start pinging the camera to get its network information.
        /// 
        /// </summary>
        /// 
        ///////////////////////////////////////////////////////////////////////////////
        public void Start()
        {
            if (m_PingSocket != null)
            {
                // StartListener must run first because SendData uses the listening client. If
                // binding failed, the first send fails without a log entry, and later timer ticks
                // ping once BroadcastSocket's retry has bound.
                m_PingSocket.StartListener();

                // Sent at once so the first ping does not wait a full interval.
                SendPing();
            }

            if (m_Timer != null)
            {
                m_Timer.Start();
            }
        }

        ///////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 
        /// 
        /// Called to stop this PingServer and release all resources.
        /// 
        /// </summary>
        /// 
        ///////////////////////////////////////////////////////////////////////////////
        public void Dispose()
        {
            //
            // If we have a ping socket...
            //
            if (m_PingSocket != null)
            {
                //
                // Stop listening.
                //
                m_PingSocket.StopListener();

                //
                // Release the socket.
                //
                m_PingSocket = null;
            }

            // Stopping prevents further ticks; a tick already running sees the null socket.
            if (m_Timer != null)
            {
                m_Timer.Stop();
                m_Timer = null;
            }
        }

        #endregion

        #region Constants

        /// <summary>
        /// 60000 milliseconds gives one ping per minute.
        /// </summary>
        private const int m_PingFrequencyInMilliseconds = 60000;

        /// <summary>
        /// Port for receiving Ping
        /// </summary>
        public const int PingReceivePort = 6801;

        /// <summary>
        /// Port for sending Ping
        /// </summary>
        public const int PingSendPort = 6802;

        #endregion

        #region Class Member Declarations

        private BroadcastSocket m_PingSocket;
        
        //
        // Timer that kicks-off the periodic sending of pings to the camera.
        //
        private Timer m_Timer;

        #endregion
    };
    
}
