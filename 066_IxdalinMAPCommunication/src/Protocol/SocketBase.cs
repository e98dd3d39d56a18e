/*
 * Wraps a TcpClient with a queued sender and a chained asynchronous reader, for subclasses that
 * build the messages. Send puts a data buffer and a separate log buffer on a shared queue under a
 * writer lock and signals m_DataReady. A thread-pool worker started by Open then wakes, empties
 * the queue under the same lock, and writes each buffer in order, waiting for each write to
 * finish. A second pool worker starts reading; each completed read raises DataReceived with a copy
 * of the bytes and starts the next read. Errors on either path are logged, and Disconnected is
 * raised only when the socket was connected before the failure and is not connected after it.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace Ixdalin.MAP.Communication.Protocol
{
    public abstract class SocketBase
    {
        #region Delegates

        internal delegate void DataReceivedHandler(object sender, DataReceivedEventArgs e);
        internal delegate void DisconnectedHandler(object sender, EventArgs e);
        #endregion

        #region Structures
        /// <summary>
        /// Pairs the bytes to write with the bytes to record in the session log, which may differ.
        /// </summary>
        private struct DataBuffer
        {
            public byte[] Data;
            public byte[] LogData;
        }
        #endregion

        #region Events
        internal event DataReceivedHandler DataReceived;
        /// <summary>
        /// A plain delegate field rather than an event, so holders can assign or invoke it
        /// directly.
        /// </summary>
        internal DisconnectedHandler Disconnected;
        #endregion

        #region Members
        protected static readonly log4net.ILog m_Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private TcpClient m_Client;
        /// <summary>
        /// Filled by Send and drained by the send worker; both sides hold m_SendLock while touching
        /// it.
        /// </summary>
        private Queue m_SendQueue = new Queue();
        /// <summary>
        /// Only the writer lock is ever taken, so it acts as a plain mutual-exclusion lock.
        /// </summary>
        private ReaderWriterLock m_SendLock = new ReaderWriterLock();
        /// <summary>
        /// Set by Close to end the send worker. As a manual-reset event it stays signalled until
        /// Open resets it.
        /// </summary>
        private ManualResetEvent m_StopEvent = new ManualResetEvent(false); 
        /// <summary>
        /// Auto-reset, so several Sends before the worker wakes collapse into one signal; this is
        /// why the worker drains the whole queue on each wake.
        /// </summary>
        private AutoResetEvent m_DataReady = new AutoResetEvent(false);
        /// <summary>
        /// Starts true so the send loop does not run before Open; Close sets it back to true.
        /// </summary>
        private bool m_Closed = true;
        #endregion

        #region Properties
        internal ManualResetEvent StopEvent
        {
            get { return m_StopEvent; }
        }
        #endregion

        #region Constructors
        protected SocketBase()
        {
        }
        #endregion

        #region Destructors
        ~SocketBase()
        {
            Close();
            m_StopEvent = null;
            m_DataReady = null;
            m_SendQueue = null;
            m_SendLock = null;
            m_Client = null;
        }
        #endregion

        #region Private Methods
        
        private void SendThreadEntryPoint(object state)
        {
            // Captured before the loop so that a later failure can be recognised as a disconnect.
            bool wasConnected = IsConnected();
            try
            {
                Queue queue = new Queue();

                while (!m_Closed)
                {
                    WaitHandle[] handles = new WaitHandle[] { m_StopEvent, m_DataReady };

                    // Index 0 is m_StopEvent, and WaitAny reports the lowest signalled index, so a
                    // stop takes precedence over pending data. A dropped connection also ends the
                    // worker.
                    if (WaitHandle.WaitAny(handles) == 0 || !IsConnected())
                        break;

                    m_SendLock.AcquireWriterLock(-1);
                    try
                    {
                        // Buffers are moved to a local queue so that the lock is released before
                        // any network write, which lets Send keep enqueuing during slow writes.
                        queue.Clear();
                        foreach (DataBuffer buffer in m_SendQueue)
                            queue.Enqueue(buffer);
                        m_SendQueue.Clear();
                    }
                    finally
                    {
                        m_SendLock.ReleaseWriterLock();
                    }

                    NetworkStream stream = m_Client.GetStream();
                    foreach (DataBuffer buffer in queue)
                    {
                        StateObject writeState = new StateObject(stream);
                        writeState.Buffer = buffer.Data;
                        writeState.LogBuffer = buffer.LogData;

                        // Each write is waited on before the next one starts;
                        // completion and send logging happen in AsyncSend.
                        IAsyncResult result = stream.BeginWrite(buffer.Data, 0, buffer.Data.Length, new AsyncCallback(AsyncSend), writeState);
                        result.AsyncWaitHandle.WaitOne();
                    }
                }
            }
            catch (Exception e)
            {
                if (wasConnected && !IsConnected())
                    if (Disconnected != null)
                        Disconnected(this, new EventArgs());

                if (m_Logger.IsErrorEnabled)
                    m_Logger.Error("Send/BeginWrite Error", e);
            }
        }

        /// <summary>
        /// Only starts the first read. AsyncRead then keeps reading, so this worker returns right
        /// after BeginRead.
        /// </summary>
        private void ReceiveThreadEntryPoint(object state)
        {
            try
            {
                NetworkStream stream = m_Client.GetStream();
                StateObject readState = new StateObject(stream);

                stream.BeginRead(readState.Buffer, 0, StateObject.BUFFER_SIZE, new AsyncCallback(AsyncRead), readState);
            }
            catch (Exception e)
            {
                if (m_Logger.IsErrorEnabled)
                    m_Logger.Error("Receive/BeginRead Error", e);
            }
        }
        
        private void AsyncSend(IAsyncResult ar)
        {
            bool wasConnected = IsConnected();
            try
            {
                StateObject state = (StateObject)ar.AsyncState;
                // A missing or unwritable stream makes the completion a no-op: EndWrite is not
                // called and nothing is logged.
                if (state == null || state.Stream == null || !state.Stream.CanWrite)
                    return;

                state.Stream.EndWrite(ar);

                // Perform Session Logging
                SessionLogger.LogSend(Ixdalin.Utilities.Convert.ByteArrayToString(state.LogBuffer));
            }
            catch (Exception e)
            {
                if (wasConnected && !IsConnected())
                    if (Disconnected != null)
                        Disconnected(this, new EventArgs());

                if (m_Logger.IsErrorEnabled)
                    m_Logger.Error("Send/EndWrite Error", e);
            }
        }
        private void AsyncRead(IAsyncResult ar)
        {
            bool wasConnected = IsConnected();
            try
            {
                StateObject state = (StateObject)ar.AsyncState;
                if (state.Stream == null || !state.Stream.CanRead)
                    return;

                // EndRead returns 0 when the peer has closed the stream; in that case there is no
                // event, no log and no further read, so the read chain stops.
                int dataLen = state.Stream.EndRead(ar);

                if (dataLen > 0)
                {
                    // The bytes are copied out because state.Buffer is reused by the next read
                    // started below; for example, 12 bytes read give a 12-byte array.
                    byte[] buffer = new byte[dataLen];
                    Array.Copy(state.Buffer, buffer, dataLen);
                    DataReceivedEventArgs DataReceivedArg = new DataReceivedEventArgs(buffer);
                    // Handlers run on the read callback and may clear AllowLogging to keep the
                    // data out of the session log; the next read starts only after they return.
                    if (DataReceived != null)
                        DataReceived(this, DataReceivedArg);

                    // Perform Session Logging
                    if (DataReceivedArg.AllowLogging == true)
                        SessionLogger.LogReceive(Ixdalin.Utilities.Convert.ByteArrayToString(DataReceivedArg.Data));

                    state.Stream.BeginRead(state.Buffer, 0, StateObject.BUFFER_SIZE, new AsyncCallback(AsyncRead), state);
                }
            }
            catch (Exception e)
            {
                if (wasConnected && !IsConnected())
                    if (Disconnected != null)
                        Disconnected(this, new EventArgs());

                if (m_Logger.IsErrorEnabled)
                    m_Logger.Error("Receive/EndRead Error", e);
            }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Any exception from the client counts as not connected.
        /// </summary>
        internal virtual bool IsConnected()
        {
            try
            {
                return (m_Client != null && m_Client.Connected);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Closes any previous client first. The TcpClient constructor connects synchronously and
        /// throws on failure; in that case m_Closed stays true and neither worker is queued.
        /// </summary>
        internal virtual void Open(string hostName, int port)
        {
            Close();
            m_Client = new TcpClient(hostName, port);
            m_Closed = false;
            // Reset before the send worker is queued; otherwise a stop left set by the last Close
            // would end the worker at once.
            m_StopEvent.Reset();
            ThreadPool.QueueUserWorkItem(new WaitCallback(SendThreadEntryPoint));
            ThreadPool.QueueUserWorkItem(new WaitCallback(ReceiveThreadEntryPoint));
        }

        /// <summary>
        /// Signals the send worker only while connected, then closes the stream and the client and
        /// marks the socket closed.
        /// </summary>
        internal virtual void Close()
        {
            if (IsConnected() && m_StopEvent != null)
                m_StopEvent.Set();
            if (m_Client != null)
            {
                if (IsConnected())
                    m_Client.GetStream().Close();
                m_Client.Close();
                m_Client = null;
            }
            m_Closed = true;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// The same bytes are sent and logged.
        /// </summary>
        protected void Send(byte[] bytes)
        {
            Send(bytes, bytes);
        }
        /// <summary>
        /// Never touches the network; it only enqueues and signals. Buffers queued while no worker
        /// is running stay in the queue, and the still-signalled m_DataReady lets the next worker
        /// drain them.
        /// </summary>
        protected void Send(byte[] bytes, byte[] logBytes)
        {
            m_SendLock.AcquireWriterLock(-1);
            try
            {
                DataBuffer bufferInfo;
                bufferInfo.Data = bytes;
                bufferInfo.LogData = logBytes;

                m_SendQueue.Enqueue(bufferInfo);
            }
            finally
            {
                m_SendLock.ReleaseWriterLock();
            }
            m_DataReady.Set();
        }
        #endregion
    }
}
