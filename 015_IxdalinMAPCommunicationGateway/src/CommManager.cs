/*
 * Manages client sessions that are identified by GUID strings and maps each one onto a shared
 * Connection. A new connection is opened only when no entry in m_Connections reports itself open
 * for the session's ConnectionInfo. StartSession registers the session and opens its connection
 * with authentication marked in progress. The connection's authentication events then mark the
 * session authenticated or end it, and every later command call passes through GetSession, which
 * rejects keys that are empty, unknown, still signing in or not authenticated. Real-time socket
 * events go to the listener of the first authenticated session on that connection, and EndSession
 * closes a connection once no remaining session uses it.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using log4net;
using Ixdalin.MAP.Communication.Protocol;
using Ixdalin.MAP.Communication.Common;
using System.Threading;
using System.Runtime.Remoting;
using Ixdalin.Utilities;

namespace Ixdalin.MAP.Communication.Gateway
{
	public partial class CommManager: MarshalByRefObject, IConnection
	{
		/// <summary>
		/// Builds a new Connection from the session's ConnectionInfo only when FindConnection finds
		/// none already open for it. If Open throws, the connection is never added to m_Connections
		/// and the exception reaches StartSession, which then skips adding the session.
		/// </summary>
		private void OpenConnection(Session session)
		{
			try
			{
				// ConnectionInfo supplies the host, the per-socket ports, the fingerprint, the SSH
				// port and the credentials. Each socket type's port is copied one by one, so a
				// socket type added later needs its own SetPort line here.
				ConnectionInfo connectionInfo = session.ConnectionInfo;
				Connection connection = FindConnection(connectionInfo);
				if (connection == null)
				{
					connection = new Connection();
					connection.Hostname = connectionInfo.Hostname;
					connection.SetPort(SocketTypes.RealTime, connectionInfo.GetPort(SocketTypes.RealTime));
					connection.SetPort(SocketTypes.UserDatabase, connectionInfo.GetPort(SocketTypes.UserDatabase));
					connection.SetPort(SocketTypes.Video, connectionInfo.GetPort(SocketTypes.Video));
					connection.SetPort(SocketTypes.SecondaryVideo, connectionInfo.GetPort(SocketTypes.SecondaryVideo));
					connection.SetPort(SocketTypes.ContactId, connectionInfo.GetPort(SocketTypes.ContactId));
					connection.SetPort(SocketTypes.ConfigFile, connectionInfo.GetPort(SocketTypes.ConfigFile));
					connection.FingerPrint = connectionInfo.FingerPrint;
					connection.SshPort = connectionInfo.SshPort;
					// The secure flag comes from the manager-wide m_IsSecure, not from
					// ConnectionInfo, so every connection this manager opens uses the same
					// setting.
					connection.IsSecure = m_IsSecure;
					// Handlers are attached before Open so that events raised while the connection
					// is opening and signing in are already observed.
					InitializeEventHandlers(connection);

					// FindAuthorizationInProgressSession needs both a non-null Connection and this
					// flag, so both are set before Open starts authentication.
					session.IsAuthenticationInProgress = true;
					session.Connection = connection;

					// The connection joins m_Connections only after Open returns. Until then,
					// FindConnection cannot return it for this session's ConnectionInfo.
					connection.Open(connectionInfo.UserID, connectionInfo.Passcode);
					lock (m_Connections)
					{
						m_Connections.Add(connection);
					}
					if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Connection opened to {0}.", connectionInfo.Hostname);
				}
				else
				{
					new Thread(
					delegate()
					{
					}).Start();
				}
			}
			catch (Exception)
			{
				throw;
			}

		}

		/// <summary>
		/// Returns the first connection whose IsOpen accepts the given ConnectionInfo, or null if
		/// there is none. The lock keeps the search consistent with the Add in OpenConnection and
		/// the Remove in EndSession.
		/// </summary>
		private Connection FindConnection(ConnectionInfo connectionInfo)
		{
			lock (m_Connections)
			{
				return m_Connections.Find(
			delegate(Connection connection)
			{
				return connection.IsOpen(connectionInfo);
			});
			}
		}

		/// <summary>
		/// Finds the session still signing in on the given connection, for use by the
		/// authentication and loss handlers. The match goes through FindConnection on the session's
		/// ConnectionInfo rather than comparing session.Connection directly. The first match is
		/// returned, or null if there is none.
		/// </summary>
		private Session FindAuthorizationInProgressSession(Connection connection)
		{
			// m_RtSessions is locked here and FindConnection then locks m_Connections.
			// StartSession and EndSession take the two locks in the same order.
			lock (m_RtSessions)
			{
				foreach (Session session in m_RtSessions)
				{
					if ((session.Connection != null) && session.IsAuthenticationInProgress && FindConnection(session.ConnectionInfo) == connection)
					{
						return session;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first session on the given connection that has finished signing in, or null:
		/// the session whose listener gets the connection's real-time events.
		/// </summary>
		private Session FindAuthenticatedSession(Connection connection)
		{
			// Find returns only the first match, so when several authenticated sessions share a
			// connection, only the earliest one in m_RtSessions receives its events.
			lock (m_RtSessions)
			{
				return m_RtSessions.Find(
					delegate(Session session)
					{
						return session.Connection == connection && session.IsAuthenticated;
					});
			}
		}

		/// <summary>
		/// Resolves a key to a usable session and turns every unusable case into an exception whose
		/// text comes from the resource manager. Every command method depends on this check.
		/// </summary>
		private Session GetSession( string sessionKey )
		{
			if (string.IsNullOrEmpty(sessionKey))
			{
				throw new ArgumentException(m_ResourceManager.GetString("MissingSessionKeyError"));
			}

			Session session = null;
			lock (m_RtSessions)
			{
				session = m_RtSessions.Find(
					delegate(Session sess)
					{
						// Keys are compared with ordinal string equality, so they must match the
						// GUID string from StartSession exactly, including case and hyphens.
						return sess.SessionKey == sessionKey;
					});
			}

			if (session == null)
			{
				throw new ArgumentException(m_ResourceManager.GetString("InvalidSessionKeyError"));
			}

			// The in-progress check comes before the authenticated check. This lets callers tell a
			// session that is still signing in apart from one whose sign-in never succeeded.
			if (session.IsAuthenticationInProgress)
			{
				throw new ServerException(m_ResourceManager.GetString("AuthenticationInProgressError"));
			}

			if (!session.IsAuthenticated)
			{
				throw new ServerException(m_ResourceManager.GetString("UnauthenticationConnectionError"));
			}
			return session;
		}

		private Connection GetConnection(string sessionKey)
		{
			return GetSession(sessionKey).Connection;
		}

		/// <summary>
		/// Opens the user database on the session's connection on every call, using m_RpsName and
		/// m_Timeout, then applies the same timeout to the socket. The cast requires UserDBSocket
		/// to be a DatabaseSocket.
		/// </summary>
		private Connection GetUserDBConnection(string sessionKey)
		{
			Connection connection = GetConnection(sessionKey);
			connection.OpenUserDatabase( m_RpsName, m_Timeout);
			((DatabaseSocket)connection.UserDBSocket).Timeout = m_Timeout;
			return connection;
		}

		/// <summary>
		/// Wires the connection in three groups. Authentication and loss events update or end
		/// sessions, heartbeat and timeout events are only logged, and real-time socket events are
		/// forwarded to the authenticated session's listener.
		/// </summary>
		private void InitializeEventHandlers(Connection connection)
		{
			connection.AuthenticationFailed +=
				delegate(object sender, AuthenticationResponseReceivedEventArgs e)
				{
					if (m_Logger.IsInfoEnabled) m_Logger.Info("Failed authentication.");
					// The sender is expected to be the Connection that raised the event. A session
					// is found only if it is still flagged as signing in.
					Session session = FindAuthorizationInProgressSession(sender as Connection);
					if (session != null)
					{
						// The flag is cleared first so that the session is no longer seen as
						// signing in while the listener runs and EndSession removes it.
						session.IsAuthenticationInProgress = false;
						try
						{
							((IEventListener)session.Listener).OnAuthenticationFailed(e);
						}
						catch (Exception ex)
						{
							// A throwing listener is only logged, so EndSession below still runs.
							if (m_Logger.IsErrorEnabled) m_Logger.Error("OnAuthenticationFailed call to Listener failed.", ex);
						}
						// A failed sign-in always ends the session. If no other session uses the
						// connection, EndSession also closes the connection and drops it from
						// m_Connections.
						EndSession(session.SessionKey);
					}
				};

			connection.AuthenticationSuccessful +=
				delegate(object sender, EventArgs e)
				{
					if (m_Logger.IsInfoEnabled) m_Logger.Info("Successful authentication.");
					Session session = FindAuthorizationInProgressSession(sender as Connection);
					if (session != null)
					{
						session.IsAuthenticationInProgress = false;
						// Both flags change before the listener is called, so GetSession already
						// accepts this key if the listener issues commands from inside
						// OnAuthenticationSuccessful.
						session.IsAuthenticated = true;
						try
						{
							((IEventListener)session.Listener).OnAuthenticationSuccessful();
						}
						catch (Exception ex)
						{
							if (m_Logger.IsErrorEnabled) m_Logger.Error("OnAuthenticationSuccessful call to Listener failed.", ex);
							// On success the session survives unless its listener throws. In that
							// case the session is ended like a failed sign-in.
							EndSession(session.SessionKey);
						}
					}
				};

			connection.HeartbeatSent +=
				delegate(object sender, HeartbeatSentEventArgs e)
				{
					// The heartbeat, timeout and disconnect handlers only log; none of them
					// changes session state or ends a session.
					if (m_Logger.IsDebugEnabled) m_Logger.DebugFormat("Heartbeat=[{0}] Sent", e.SentTimestamp);
				};
			connection.HeartbeatAckReceived +=
				delegate(object sender, HeartbeatAckReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.DebugFormat("HeartbeatAcknowledgmentReceived = [{0}]", e.SentTimestamp);
				};
			connection.HeartbeatTimeout +=
				delegate(object sender, HeartbeatTimeoutEventArgs e)
				{
					if (m_Logger.IsErrorEnabled) m_Logger.Error("HeartbeatTimeOut");
				};
			connection.InactivityTimeout +=
				delegate
				{
					if (m_Logger.IsErrorEnabled) m_Logger.Error("InactivityTimeout");
				};
			connection.ConnectionLost +=
				delegate(object sender, ConnectionLostEventArgs e)
				{
					if (m_Logger.IsErrorEnabled) m_Logger.Error("ConnectionLost");
					// Only a session still signing in is ended here. Authenticated sessions on the
					// lost connection stay in m_RtSessions until EndSession is called for them.
					Session session = FindAuthorizationInProgressSession(sender as Connection);
					if (session != null)
					{
						session.IsAuthenticationInProgress = false;
						EndSession(session.SessionKey);
					}
				};
			connection.Disconnected +=
				delegate(object sender, EventArgs e)
				{
					if (m_Logger.IsErrorEnabled) m_Logger.Error("Disconnected");
				};


			// The real-time handlers below look up the session through this captured connection,
			// not through their sender, because their sender is the socket object rather than the
			// Connection.
			Connection connectionlocal = connection;

			connection.RealTimeSocket.BadDataReceived +=
				delegate(object sender, Packet e)
				{
					if (m_Logger.IsErrorEnabled) m_Logger.Error("Connection received bad RT Data.");
					// The bad-data sender is treated as the PacketProtocol socket, and its
					// Connection property leads back to the owning connection.
					PacketProtocol packetProtocol = sender as PacketProtocol;
					Session session = FindAuthorizationInProgressSession(packetProtocol.Connection);
					if (session != null)
					{
						// Only a session still signing in is affected. It is removed through
						// EndSession first, and the flag is then cleared on the removed session
						// object.
						EndSession(session.SessionKey);
						session.IsAuthenticated = false;
					}
				};

			// Each real-time handler follows the same steps: log, find the first authenticated
			// session on connectionlocal, and pass the arguments to the matching IEventListener
			// method. If no session has finished signing in, the event is dropped. For example,
			// with sessions A and B both authenticated on one connection and A listed first, only
			// A's listener receives events until A ends, after which B's listener receives them.
			connection.RealTimeSocket.EventMessageTwoSiidReceived +=
				delegate(object sender, EventMessageTwoSiidReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("EventMessage Received");
					// Unlike the authentication handlers, exceptions thrown by the listener are
					// not caught here, so they go back to whatever raised the socket event.
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnEventMessageTwoSiidReceived(e);
					}
				};

			connection.RealTimeSocket.EventMessageOneSiidReceived +=
				delegate(object sender, EventMessageOneSiidReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("EventMessage Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnEventMessageOneSiidReceived(e);
					}
				};

			connection.RealTimeSocket.EventMessageNoSiidReceived +=
				delegate(object sender, EventMessageNoSiidReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("EventMessage Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnEventMessageNoSiidReceived(e);
					}
				};

			// Status replies are forwarded through the same lookup, so a status arriving before
			// sign-in completes reaches no listener.
			connection.RealTimeSocket.PointStatusReceived +=
				delegate(object sender, PointStatusReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("PointStatus Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnPointStatusReceived(e);
					}
				};

			connection.RealTimeSocket.PanelStatusReceived +=
				delegate(object sender, PanelStatusReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("PanelStatus Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnPanelStatusReceived(e);
					}
				};

			connection.RealTimeSocket.BusyStatusReceived +=
				delegate(object sender, BusyStatusReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("BusyStatus Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnBusyStatusReceived(e);
					}
				};

			// The heartbeat-period reply is forwarded to the listener like any other real-time
			// event, and SetHeartbeatPeriod below sends the matching request.
			connection.RealTimeSocket.SetHeartbeatPeriodResponseReceived +=
				delegate(object sender, EventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("HeartbeatPeriodResponse Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnSetHeartbeatPeriodResponseReceived(e);
					}
				};

			connection.RealTimeSocket.OutputStatusReceived +=
				delegate(object sender, OutputStatusReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("OutputStatus Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnOutputStatusReceived(e);
					}
				};

			connection.RealTimeSocket.AreaStatusReceived +=
				delegate(object sender, AreaStatusReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("AreaStatus Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnAreaStatusReceived(e);
					}
				};

			connection.RealTimeSocket.DeviceStatusReceived +=
				delegate(object sender, DeviceStatusReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("DeviceStatus Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnDeviceStatusReceived(e);
					}
				};

			connection.RealTimeSocket.SimPinStatusReceived +=
				delegate(object sender, SimPinStatusReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("SimStatus Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnSimPinStatusReceived(e);
					}
				};

			connection.RealTimeSocket.DeactivateStatusReceived +=
				delegate(object sender, DeactivateStatusReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("DeactivateStatus Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnDeactivateStatusReceived(e);
					}
				};

			connection.RealTimeSocket.ArmingDeviceStatusReceived +=
				delegate(object sender, ArmingDeviceStatusReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("ArmingDeviceStatus Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnArmingDeviceStatusReceived(e);
					}
				};

			// Area events use the same first-authenticated-session routing as the status messages
			// above.
			connection.RealTimeSocket.AreaEventReceived +=
				delegate(object sender, AreaEventReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("AreaEventToRPS Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnAreaEventReceived(e);
					}
				};

			connection.RealTimeSocket.ArmingStateChangeReceived +=
				delegate(object sender, ArmingStateChangeReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("AreaArmingState Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnArmingStateChangeReceived(e);
					}
				};

			connection.RealTimeSocket.BlockStatusReceived +=
				delegate(object sender, BlockStatusReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("BlockStatus Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnBlockStatusReceived(e);
					}
				};

			connection.RealTimeSocket.BypassStatusReceived +=
				delegate(object sender, BypassStatusReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("BlockEventStatus Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnBypassStatusReceived(e);
					}
				};

			connection.RealTimeSocket.CommEventReceived +=
				delegate(object sender, CommEventReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("CommEventStatus Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnCommEventReceived(e);
					}
				};

			connection.RealTimeSocket.InternalProgramReceived +=
				delegate(object sender, InternalProgramReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("InternalPgm Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnInternalProgramReceived(e);
					}
				};

			// The serial-number and system-time replies follow the same forwarding steps.
			connection.RealTimeSocket.SerialNumberReceived +=
				delegate(object sender, SerialNumberReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("SerialNumber Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnSerialNumberReceived(e);
					}
				};

			connection.RealTimeSocket.SystemTimeReceived +=
				delegate(object sender, SystemTimeReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("SystemTime Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnSystemTimeReceived(e);
					}
				};

			connection.RealTimeSocket.UserEventReceived +=
				delegate(object sender, UserEventReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("UserEvent Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnUserEventReceived(e);
					}
				};

			// The last forwarded event type follows the same steps. A new socket event needs its
			// own block like these, or its arguments never reach the listener.
			connection.RealTimeSocket.TestAlarmRequestStatusReceived +=
				delegate(object sender, TestAlarmRequestStatusReceivedEventArgs e)
				{
					if (m_Logger.IsDebugEnabled) m_Logger.Debug("TestAlarmRequestStatus Received");
					Session session = FindAuthenticatedSession(connectionlocal);
					if (session != null)
					{
						((IEventListener)session.Listener).OnTestAlarmRequestStatusReceived(e);
					}
				};
		}

		#region IConnection Members

		/// <summary>
		/// Creates a session, opens or reuses a connection for it, and returns its key. A null
		/// listener returns null and creates nothing.
		/// </summary>
		public string StartSession(IEventListener eventListener, ConnectionInfo connectionInfo)
		{
			if (eventListener == null)
				return null;
			// The whole start runs under the m_RtSessions lock. An authentication handler on
			// another thread waits here until the session has been added at the Add below.
			lock (m_RtSessions)
			{
				Session rtSession = new Session();
				// A fresh GUID string is the session's only handle, and every later IConnection
				// call passes it back.
				rtSession.SessionKey = Guid.NewGuid().ToString();
				rtSession.Listener = eventListener as MarshalByRefObject;
				rtSession.ConnectionInfo = connectionInfo;
				// OpenConnection runs before the session is added, so if it throws, no session is
				// registered and no key is returned.
				OpenConnection(rtSession);
				m_RtSessions.Add(rtSession);
				if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Session started, session key = {0}.", rtSession.SessionKey);

				return rtSession.SessionKey;
			}
		}

		/// <summary>
		/// Removes the session from both session lists and closes its connection only when no
		/// remaining real-time session still uses it. An unknown or already ended key leaves
		/// everything unchanged.
		/// </summary>
		public void EndSession(string sessionKey)
		{
			// The config-file request list is also changed under the m_RtSessions lock. The
			// authentication handlers call this method while holding no lock of their own, and the
			// lock can be re-entered on the same thread.
			lock (m_RtSessions)
			{
				Session session = m_ConfigFileRequestSessions.Find(
					delegate(Session sess)
					{
						return sess.SessionKey == sessionKey;
					});
				if (session != null)
				{
					m_ConfigFileRequestSessions.Remove(session);
				}

				session = m_RtSessions.Find(
						delegate(Session sess)
						{
							return sess.SessionKey == sessionKey;
						});
				if (session != null)
				{
					m_RtSessions.Remove(session);
					if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Session ended, session key = {0}.", session.SessionKey);

					if (session.Connection != null)
					{
						// Any other session on the same connection makes the method return early
						// without closing the connection, so the final close message is not
						// logged. For example, if sessions A and B share connection C, ending A
						// leaves C open, and ending B then closes C and removes it from
						// m_Connections.
						foreach (Session rtSess in m_RtSessions)
						{
							if (rtSess.Connection == session.Connection)
							{
								return;
							}
						}

						// The connection is closed before it leaves m_Connections while the
						// m_Connections lock is not held. This keeps the lock order the same as in
						// the other methods.
						session.Connection.Close();

						lock (m_Connections)
						{
							m_Connections.Remove(session.Connection);
						}
					}
					if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Connection closed to {0}.", session.ConnectionInfo.Hostname);
				}
			}
		}

		/// <summary>
		/// Every command method below follows the same steps: log the start, resolve the connection
		/// through GetConnection, act on the connection or its real-time socket, and log the end.
		/// If GetSession rejects the key, the exception propagates and the end message is never
		/// written.
		/// </summary>
		public void ResetInactivityWatchdog(string sessionKey)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start ResetInactivityWatchdog sessionKey={0}", sessionKey);
			Connection connection = GetConnection(sessionKey);
			// The watchdog belongs to the shared connection, so resetting it through any session
			// on that connection resets it for all of them.
			connection.ResetInactivityWatchdog();
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End ResetInactivityWatchdog sessionKey={0}", sessionKey);
		}

		public void BlockPoint(string sessionKey, ConditionTypes condition, string areaSIID, string pointSIID)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start BlockPoint sessionKey={0}; condition={1}; areaSIID={2}; pointSIID={3}", sessionKey, condition, areaSIID, pointSIID);
			Connection connection = GetConnection(sessionKey);
			// The condition and SIID strings are passed to the real-time socket unchanged. Any
			// checking of their values is left to the socket.
			connection.RealTimeSocket.BlockPoint(condition, areaSIID, pointSIID);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End BlockPoint sessionKey={0}; condition={1}; areaSIID={2}; pointSIID={3}", sessionKey, condition, areaSIID, pointSIID);
		}

		public void ConstructionMode(string sessionKey, ConditionTypes condition, string pointSIID)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start ConstructionMode sessionKey={0}; condition={1}; pointSIID={2}", sessionKey, condition, pointSIID);
			Connection connection = GetConnection(sessionKey);
			connection.RealTimeSocket.ConstructionMode(condition, pointSIID);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End ConstructionMode sessionKey={0}; condition={1}; pointSIID={2}", sessionKey, condition, pointSIID);
		}

		public void Reset(string sessionKey, string areaSIID, string pointSIID)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start Reset sessionKey={0}; areaSIID={1}; pointSIID={2}", sessionKey, areaSIID, pointSIID);
			Connection connection = GetConnection(sessionKey);
			// Reset takes an area and a point SIID but no condition, unlike the block and bypass
			// calls around it.
			connection.RealTimeSocket.Reset(areaSIID, pointSIID);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End Reset sessionKey={0}; areaSIID={1}; pointSIID={2}", sessionKey, areaSIID, pointSIID);
		}

		public void BypassPoint(string sessionKey, ConditionTypes condition, string areaSIID, string pointSIID)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start BypassPoint sessionKey={0}; condition={1}; areaSIID={2}; pointSIID={3}", sessionKey, condition, areaSIID, pointSIID);
			Connection connection = GetConnection(sessionKey);
			connection.RealTimeSocket.BypassPoint(condition, areaSIID, pointSIID);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End BypassPoint sessionKey={0}; condition={1}; areaSIID={2}; pointSIID={3}", sessionKey, condition, areaSIID, pointSIID);
		}

		public void ChangeOutputState(string sessionKey, OutputPatternTypes condition, string outputSIID)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start ChangeOutputState sessionKey={0}; condition={1}; outputSIID={2}", sessionKey, condition, outputSIID);
			Connection connection = GetConnection(sessionKey);
			// The output condition is an OutputPatternTypes value rather than the ConditionTypes
			// used for points.
			connection.RealTimeSocket.ChangeOutputState(condition, outputSIID);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End ChangeOutputState sessionKey={0}; condition={1}; outputSIID={2}", sessionKey, condition, outputSIID);
		}

		public void Arm(string sessionKey, ArmConditionTypes condition, string areaSIID)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start Arm sessionKey={0}; condition={1}; areaSIID={2}", sessionKey, condition, areaSIID);
			Connection connection = GetConnection(sessionKey);
			// Arming takes an ArmConditionTypes value for one area SIID.
			connection.RealTimeSocket.Arm(condition, areaSIID);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End Arm sessionKey={0}; condition={1}; areaSIID={2}", sessionKey, condition, areaSIID);
		}

		public void InternalProgram(string sessionKey, OnOffConditionTypes condition, string areaSIID, byte internalProgramNumber)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start InternalProgram sessionKey={0}; condition={1}; areaSIID={2}; internalProgramNumber={3}", sessionKey, condition, areaSIID, internalProgramNumber);
			Connection connection = GetConnection(sessionKey);
			// The program number is a byte, so only values from 0 to 255 can be passed through.
			connection.RealTimeSocket.InternalProgram(condition, areaSIID, internalProgramNumber);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End InternalProgram sessionKey={0}; condition={1}; areaSIID={2}; internalProgramNumber={3}", sessionKey, condition, areaSIID, internalProgramNumber);
		}

		public void MonitorUserControllable(string sessionKey, OnOffConditionTypes condition, string areaSIID)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start MonitorUserControllable sessionKey={0}; condition={1}; areaSIID={2}", sessionKey, condition, areaSIID);
			Connection connection = GetConnection(sessionKey);
			connection.RealTimeSocket.MonitorUserControllable(condition, areaSIID);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End MonitorUserControllable sessionKey={0}; condition={1}; areaSIID={2}", sessionKey, condition, areaSIID);
		}

		public void AreaWatchMode(string sessionKey, OnOffConditionTypes condition, string areaSIID)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start AreaWatchMode sessionKey={0}; condition={1}; areaSIID={2}", sessionKey, condition, areaSIID);
			Connection connection = GetConnection(sessionKey);
			connection.RealTimeSocket.AreaWatchMode(condition, areaSIID);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End AreaWatchMode sessionKey={0}; condition={1}; areaSIID={2}", sessionKey, condition, areaSIID);
		}

		public void WalkTest(string sessionKey, OnOffConditionTypes condition, string areaSIID, string pointSIID)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start WalkTest sessionKey={0}; condition={1}; areaSIID={2}; pointSIID={3}", sessionKey, condition, areaSIID, pointSIID);
			Connection connection = GetConnection(sessionKey);
			connection.RealTimeSocket.WalkTest(condition, areaSIID, pointSIID);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End WalkTest sessionKey={0}; condition={1}; areaSIID={2}; pointSIID={3}", sessionKey, condition, areaSIID, pointSIID);
		}

		public void MaintenanceMode(string sessionKey, OnOffConditionTypes condition, string areaSIID)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start MaintenanceMode sessionKey={0}; condition={1}; areaSIID={2}", sessionKey, condition, areaSIID);
			Connection connection = GetConnection(sessionKey);
			connection.RealTimeSocket.MaintenanceMode(condition, areaSIID);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End MaintenanceMode sessionKey={0}; condition={1}; areaSIID={2}", sessionKey, condition, areaSIID);
		}

		public void TestBattery(string sessionKey, string batterySIID)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start TestBattery sessionKey={0}; batterySIID={1}", sessionKey, batterySIID);
			Connection connection = GetConnection(sessionKey);
			// Testing a battery takes only its SIID, while ControlBattery below also takes an
			// on/off condition.
			connection.RealTimeSocket.TestBattery(batterySIID);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End TestBattery sessionKey={0}; batterySIID={1}", sessionKey, batterySIID);
		}

		public void ControlBattery(string sessionKey, OnOffConditionTypes condition, string batterySIID)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start ControlBattery sessionKey={0}; condition={1}; batterySIID={2}", sessionKey, condition, batterySIID);
			Connection connection = GetConnection(sessionKey);
			connection.RealTimeSocket.ControlBattery(condition, batterySIID);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End ControlBattery sessionKey={0}; condition={1}; batterySIID={2}", sessionKey, condition, batterySIID);
		}

		public void CommunicatorTest(string sessionKey, string communicatorSIID)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start CommunicatorTest sessionKey={0}; communicatorSIID={1}", sessionKey, communicatorSIID);
			Connection connection = GetConnection(sessionKey);
			connection.RealTimeSocket.CommunicatorTest(communicatorSIID);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End CommunicatorTest sessionKey={0}; communicatorSIID={1}", sessionKey, communicatorSIID);
		}

		public void SetSystemTime(string sessionKey, DateTime newTimestamp)
		{
			// The log shows the requested time as month/day/year with a 24-hour clock, and the
			// DateTime itself goes to the socket unchanged.
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start SetSystemTime sessionKey={0}; newTimestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, newTimestamp);
			Connection connection = GetConnection(sessionKey);
			connection.RealTimeSocket.SetSystemTime(newTimestamp);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End SetSystemTime sessionKey={0}; newTimestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, newTimestamp);
		}

		public void SetHeartbeatPeriod(string sessionKey, UInt32 seconds)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start SetHeartbeatPeriod sessionKey={0}; seconds={1}", sessionKey, seconds.ToString());
			Connection connection = GetConnection(sessionKey);
			// This sends the period to the remote side through the socket, whose reply is
			// forwarded by the SetHeartbeatPeriodResponseReceived handler. The interval and
			// timeout setters below change only the local connection.
			connection.RealTimeSocket.SetHeartbeatPeriod(seconds);
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End SetHeartbeatPeriod sessionKey={0}; seconds={1}", sessionKey, seconds.ToString());
		}

		public void SetHeartbeatIntervalRPS(string sessionKey, UInt32 seconds)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start SetHeartbeatInterval sessionKey={0}; seconds={1}", sessionKey, seconds.ToString());
			Connection connection = GetConnection(sessionKey);
			// Seconds are converted to milliseconds for the connection, so 30 seconds becomes
			// 30000. The setting applies to every session sharing this connection.
			connection.HeartbeatIntervalMilliseconds = (int)seconds * 1000;
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End SetHeartbeatInterval sessionKey={0}; seconds={1}", sessionKey, seconds.ToString());
		}

		public void SetFingerPrint(string sessionKey, string fingerPrint)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start SetFingerPrint sessionKey={0}; fingerprint={1}", sessionKey, fingerPrint);
			Connection connection = GetConnection(sessionKey);
			// Only the shared connection changes. The session's ConnectionInfo keeps its original
			// fingerprint.
			connection.FingerPrint = fingerPrint;
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End SetFingerPrint sessionKey={0}; fingerprint={1}", sessionKey, fingerPrint);
		}

		public void SetNetworkPort(string sessionKey, int sshPort)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start SetNetworkPort sessionKey={0}; sshPort={1}", sessionKey, sshPort);
			Connection connection = GetConnection(sessionKey);
			// As with the fingerprint, only the shared connection's SSH port changes, and
			// ConnectionInfo is left as it was.
			connection.SshPort = sshPort;
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End SetNetworkPort sessionKey={0}; sshPort={1}", sessionKey, sshPort);
		}



		public void SetHeartbeatTimeoutRPS(string sessionKey, UInt32 seconds)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start SetHeartbeatTimeoutRPS sessionKey={0}; seconds={1}", sessionKey, seconds.ToString());
			Connection connection = GetConnection(sessionKey);
			// The timeout is converted the same way, so 90 seconds becomes 90000 milliseconds on
			// the shared connection.
			connection.HeartbeatTimeoutMilliseconds = (int)seconds * 1000;
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End SetHeartbeatTimeoutRPS sessionKey={0}; seconds={1}", sessionKey, seconds.ToString());
		}
              
		public void ResetPersistentData(string sessionKey)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start ResetPersistentData sessionKey={0}", sessionKey);
			Connection connection = GetConnection(sessionKey);
			// The request goes out on the real-time socket, so it affects the remote side reached
			// by every session sharing this connection.
			connection.RealTimeSocket.ResetPersistentData();
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End ResetPersistentData sessionKey={0}", sessionKey);
		}

		public void Reboot(string sessionKey)
		{
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("Start Reboot sessionKey={0}", sessionKey);
			Connection connection = GetConnection(sessionKey);
			// Reboot is sent on the same socket. This method does not end any session or close the
			// connection afterwards.
			connection.RealTimeSocket.Reboot();
			if (m_Logger.IsInfoEnabled) m_Logger.InfoFormat("End Reboot sessionKey={0}", sessionKey);
		}

		#endregion

	}
}
