/*
 * Opens one of four database sockets on a Connection in two steps. An Open*Database call records
 * which database and name are wanted. If that database socket already reports connected, it raises
 * OnSuccessfulConnection at once; otherwise it asks the real-time socket for access and waits. The
 * access reply opens the matching socket and sends a login with the reply's random key and the
 * stored name; the login reply then raises OnSuccessfulConnection, or closes that socket and
 * raises OnError. m_Command and m_RpsName are shared by the request and both handlers, so a second
 * Open call before the reply arrives replaces what the reply is matched against.
 */
using System;
using System.Resources;

using Ixdalin.MAP.Communication.Common;

namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// All sockets are reached through the Connection given to the constructor; this class holds
    /// none of its own.
    /// </summary>
    public class DatabaseConnectionProtocol
    {
        #region Delegates
        public delegate void OnErrorHandler(object sender, Exception ex);
        public delegate void OnSuccessfulConnectionHandler(object sender, EventArgs e);
        #endregion
        #region Events
        /// <summary>
        /// Receives the exception caught in either handler: a Denied access reply, a failed login,
        /// or anything thrown while opening or logging in.
        /// </summary>
        public event OnErrorHandler OnError;
        /// <summary>
        /// Raised either at once, when the requested database socket already reports connected, or
        /// after a login reply whose LoginType is not zero.
        /// </summary>
        public event OnSuccessfulConnectionHandler OnSuccessfulConnection;
        #endregion
        #region Members
        private Connection m_Connection;
        /// <summary>
        /// Which database the pending request is for; set by each Open method and read by both
        /// handlers to match the access reply's RequestType and to pick the socket.
        /// </summary>
        private CommandTypes m_Command;
        /// <summary>
        /// Name passed to DatabaseLogin; kept from the Open call until the access reply arrives.
        /// </summary>
        private string m_RpsName;
        /// <summary>
        /// Static, so all instances share it; it supplies the localized texts for the exceptions
        /// thrown in the handlers.
        /// </summary>
        private static Utilities.GlobalizedResourceManager m_ResourceManager = new Utilities.GlobalizedResourceManager("Languages.Communication");
        #endregion
        #region Constructors
        public DatabaseConnectionProtocol(Connection connection)
        {
            m_Connection = connection;
        }
        #endregion
        #region Destructors
        /// <summary>
        /// Detaches both handlers; removing a delegate that was never added leaves an event
        /// unchanged, so this is harmless when no request was made.
        /// </summary>
        ~DatabaseConnectionProtocol()
        {
            if (m_Connection != null && m_Connection.RealTimeSocket != null)
            {
                m_Connection.RealTimeSocket.DatabaseConnectionReceived -= new RTSocket.DatabaseConnectionReceivedHandler(RealTimeSocket_DatabaseConnectionReceived);
                m_Connection.UserDBSocket.DatabaseLoginReceived -= new DatabaseSocket.DatabaseLoginReceivedHandler(DatabaseSocket_DatabaseLoginReceived);
            }
            m_Connection = null;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Handles the real-time socket's answer to an access request.
        /// </summary>
        private void RealTimeSocket_DatabaseConnectionReceived(object sender, DatabaseConnectionReceivedEventArgs e)
        {
            try
            {
                // Detached first, so only one answer is handled per request; the next Open call
                // that needs an access request subscribes again.
                m_Connection.RealTimeSocket.DatabaseConnectionReceived -= new RTSocket.DatabaseConnectionReceivedHandler(RealTimeSocket_DatabaseConnectionReceived);
                // An answer whose RequestType differs from m_Command is ignored; because the
                // handler was already removed above, no later answer is handled for this request.
                if (e.RequestType == m_Command)
                {
                    // A Denied answer is turned into an exception so it reaches OnError through
                    // the catch below.
                    if (e.ConnectionType == DatabaseConnectionTypes.Denied)
                        throw new System.Exception(m_ResourceManager.GetString("DeniedRequestToDatabaseError"));

                    // Each case opens the database socket, subscribes to its login reply before
                    // sending the login so that a quick reply still finds the handler, then logs
                    // in with the server's random key and the stored name.
                    switch (m_Command)
                    {
                        case CommandTypes.UserDatabase:
                            m_Connection.OpenSocket(SocketTypes.User);
                            m_Connection.UserDBSocket.DatabaseLoginReceived += new DatabaseSocket.DatabaseLoginReceivedHandler(DatabaseSocket_DatabaseLoginReceived);
                            m_Connection.UserDBSocket.DatabaseLogin(e.RandomKey, m_RpsName);
                            break;
                        case CommandTypes.HistoryDatabase:
                            m_Connection.OpenSocket(SocketTypes.History);
                            m_Connection.HistoryDBSocket.DatabaseLoginReceived += new DatabaseSocket.DatabaseLoginReceivedHandler(DatabaseSocket_DatabaseLoginReceived);
                            m_Connection.HistoryDBSocket.DatabaseLogin(e.RandomKey, m_RpsName);
                            break;
                        case CommandTypes.LanguageDatabase:
                            m_Connection.OpenSocket(SocketTypes.Language);
                            m_Connection.LanguageDBSocket.DatabaseLoginReceived += new DatabaseSocket.DatabaseLoginReceivedHandler(DatabaseSocket_DatabaseLoginReceived);
                            m_Connection.LanguageDBSocket.DatabaseLogin(e.RandomKey, m_RpsName);
                            break;
                        case CommandTypes.ReportingFormatDatabase:
                            m_Connection.OpenSocket(SocketTypes.ReportingFormat);
                            m_Connection.ReportingFormatDBSocket.DatabaseLoginReceived += new DatabaseSocket.DatabaseLoginReceivedHandler(DatabaseSocket_DatabaseLoginReceived);
                            m_Connection.ReportingFormatDBSocket.DatabaseLogin(e.RandomKey, m_RpsName);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception above, including the Denied one, is reported only through
                // OnError; with no subscriber it goes unreported.
                if (OnError != null)
                    OnError(this, ex);
            }
        }

        /// <summary>
        /// Handles the login reply from whichever database socket was logged into, then detaches
        /// from that same socket.
        /// </summary>
        private void DatabaseSocket_DatabaseLoginReceived(object sender, DatabaseLoginReceivedEventArgs e)
        {
            try
            {
                (sender as DatabaseSocket).DatabaseLoginReceived -= new DatabaseSocket.DatabaseLoginReceivedHandler(DatabaseSocket_DatabaseLoginReceived);
                // A LoginType of zero means failure. The socket chosen by m_Command is closed
                // before throwing, so a later Open call finds it not connected and starts again
                // with an access request.
                if (e.LoginType == (byte)0)
                {
                    switch (m_Command)
                    {
                        case CommandTypes.UserDatabase:
                            m_Connection.CloseSocket(SocketTypes.User);
                            break;
                        case CommandTypes.HistoryDatabase:
                            m_Connection.CloseSocket(SocketTypes.History);
                            break;
                        case CommandTypes.LanguageDatabase:
                            m_Connection.CloseSocket(SocketTypes.Language);
                            break;
                        case CommandTypes.ReportingFormatDatabase:
                            m_Connection.CloseSocket(SocketTypes.ReportingFormat);
                            break;
                    }
                    throw new System.Exception(m_ResourceManager.GetString("UnsuccessfulDatabaseConnectionError"));
                }
                // Any non-zero LoginType counts as success.
                if (OnSuccessfulConnection != null)
                    OnSuccessfulConnection(this, new EventArgs());
            }
            catch (Exception ex)
            {
                if (OnError != null)
                    OnError(this, ex);
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Does nothing, and raises no event, when there is no connection or no real-time socket.
        /// </summary>
        public void OpenUserDatabase(string rpsName)
        {
            if (m_Connection != null && m_Connection.RealTimeSocket != null)
            {
                m_Command = CommandTypes.UserDatabase;
                m_RpsName = rpsName;
                // A user socket that is already connected skips both the access request and the
                // login.
                if (m_Connection.UserDBSocket.IsConnected())
                {
                    if (OnSuccessfulConnection != null)
                        OnSuccessfulConnection(this, new EventArgs());
                }
                else
                {
                    // Subscribes before sending the request, so the answer cannot be raised before
                    // the handler is attached.
                    m_Connection.RealTimeSocket.DatabaseConnectionReceived += new RTSocket.DatabaseConnectionReceivedHandler(RealTimeSocket_DatabaseConnectionReceived);
                    m_Connection.RealTimeSocket.UserDatabaseConnectionRequest();
                }				
            }
        }

        /// <summary>
        /// Same flow as OpenUserDatabase, for the history database socket.
        /// </summary>
        public void OpenHistoryDatabase(string rpsName)
        {
            if (m_Connection != null && m_Connection.RealTimeSocket != null)
            {
                m_Command = CommandTypes.HistoryDatabase;
                m_RpsName = rpsName;
                if (m_Connection.HistoryDBSocket.IsConnected())
                {
                    if (OnSuccessfulConnection != null)
                        OnSuccessfulConnection(this, new EventArgs());
                }
                else
                {
                    m_Connection.RealTimeSocket.DatabaseConnectionReceived += new RTSocket.DatabaseConnectionReceivedHandler(RealTimeSocket_DatabaseConnectionReceived);
                    m_Connection.RealTimeSocket.HistoryDatabaseConnectionRequest();
                }
            }
        }

        /// <summary>
        /// Same flow as OpenUserDatabase, for the language database socket.
        /// </summary>
        public void OpenLanguageDatabase(string rpsName)
        {
            if (m_Connection != null && m_Connection.RealTimeSocket != null)
            {
                m_Command = CommandTypes.LanguageDatabase;
                m_RpsName = rpsName;
                if (m_Connection.LanguageDBSocket.IsConnected())
                {
                    if (OnSuccessfulConnection != null)
                        OnSuccessfulConnection(this, new EventArgs());
                }
                else
                {
                    m_Connection.RealTimeSocket.DatabaseConnectionReceived += new RTSocket.DatabaseConnectionReceivedHandler(RealTimeSocket_DatabaseConnectionReceived);
                    m_Connection.RealTimeSocket.LanguageDatabaseConnectionRequest();
                }
            }
        }

        /// <summary>
        /// Same flow as OpenUserDatabase, for the reporting-format database socket.
        /// </summary>
        public void OpenReportingFormatDatabase(string rpsName)
        {
            var result = m_Connection != null;
            if (result && m_Connection.RealTimeSocket != null)
            {
                m_Command = CommandTypes.ReportingFormatDatabase;
                m_RpsName = rpsName;
                if (m_Connection.ReportingFormatDBSocket.IsConnected())
                {
                    if (OnSuccessfulConnection != null)
                        OnSuccessfulConnection(this, new EventArgs());
                }
                else
                {
                    m_Connection.RealTimeSocket.DatabaseConnectionReceived += new RTSocket.DatabaseConnectionReceivedHandler(RealTimeSocket_DatabaseConnectionReceived);
                    m_Connection.RealTimeSocket.ReportingFormatDatabaseConnectionRequest();
                }
            }
        }
        #endregion
    }
}
