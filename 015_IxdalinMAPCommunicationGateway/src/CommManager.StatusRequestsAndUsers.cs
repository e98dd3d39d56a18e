/*
 * Exposes the gateway's connection interface to remote callers as thin pass-through requests. Each
 * method turns the caller's session key into a connection. Status, discovery and control requests
 * go to that connection's real-time socket and return nothing. Locking, timestamps, RPC export and
 * execution, configuration parameters, users and passcodes go to the session's user database
 * socket, and its result is returned to the caller unchanged. Every method wraps the forwarded
 * call in Start and End log lines written only when log4net Info level is on; if the lookup or the
 * socket throws, the exception reaches the caller and the End line is skipped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using log4net;
using System.Net.Sockets;

using Ixdalin.MAP.Communication.Common;
using Ixdalin.MAP.Communication.Protocol;
using Ixdalin.Utilities;

namespace Ixdalin.MAP.Communication.Gateway{
    public partial class CommManager : MarshalByRefObject, IConnection
    {
        #region IConnection Members
        /// <summary>
        /// Forwards the run or stop action and the device SIID unchanged to the real-time socket of
        /// the session's connection. The method returns nothing, so the caller gets no result from
        /// it. An exception from GetConnection or from the socket propagates, and the End log line
        /// is then not written.
        /// </summary>
        public void SetPeripheralBusDeviceOperatingState ( string sessionKey,
          RunStopActionTypes action, string deviceSIID ) {
            // The IsInfoEnabled check keeps InfoFormat from building its message when Info logging
            // is off. Every method below uses the same guard around both its Start and its End
            // line.
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start SetPeripheralBusDeviceOperatingState sessionKey={0}; action={1}; deviceSIID={2}", sessionKey, action, deviceSIID );
            }
            // The connection is looked up again on every call rather than kept in a field, so the
            // request goes to whatever connection the session key maps to at this moment.
            GetConnection(sessionKey).RealTimeSocket.SetPeripheralBusDeviceOperatingState(
              action, deviceSIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End SetPeripheralBusDeviceOperatingState sessionKey={0}; action={1}; deviceSIID={2}", sessionKey, action, deviceSIID );
            }
        }

        /// <summary>
        /// Passes the initiate or abort action and the gateway SIID to the real-time socket with no
        /// checks, in the same way as the method above.
        /// </summary>
        public void LSNGatewayDiscovery ( string sessionKey,
          InitiateAbortActionTypes action, string gatewaySIID ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start LSNGatewayDiscovery sessionKey={0}; action={1}; gatewaySIID={2}", sessionKey, action, gatewaySIID);
            }
            GetConnection(sessionKey).RealTimeSocket.LSNGatewayDiscovery(action, gatewaySIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End LSNGatewayDiscovery sessionKey={0}; action={1}; gatewaySIID={2}", sessionKey, action, gatewaySIID);
            }
        }

        /// <summary>
        /// The status requests that follow share one shape: look up the session's connection, pass
        /// the SIID unchanged to the real-time socket method of matching name, and return nothing.
        /// None of them checks the SIID for null or empty here.
        /// </summary>
        public void RequestPointStatus ( string sessionKey, string pointSIID ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestPointStatus sessionKey={0}; pointSIID={1}", sessionKey, pointSIID );
            }
            GetConnection(sessionKey).RealTimeSocket.RequestPointStatus(pointSIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestPointStatus sessionKey={0}; pointSIID={1}", sessionKey, pointSIID );
            }
        }

        /// <summary>
        /// Takes no SIID, so the session key alone decides which connection receives the request.
        /// </summary>
        public void RequestPanelStatus ( string sessionKey ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestPanelStatus sessionKey={0};", sessionKey);
            }
            GetConnection(sessionKey).RealTimeSocket.RequestPanelStatus();
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestPanelStatus sessionKey={0};", sessionKey);
            }
        }

        /// <summary>
        /// Like RequestPanelStatus, this request depends on nothing but the session key.
        /// </summary>
        public void RequestBusyStatus ( string sessionKey ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestBusyStatus sessionKey={0};", sessionKey);
            }
            GetConnection(sessionKey).RealTimeSocket.RequestBusyStatus();
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestBusyStatus sessionKey={0};", sessionKey);
            }
        }

        public void RequestOutputStatus ( string sessionKey, string outputSIID ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestOutputStatus sessionKey={0}; outputSIID={1}", sessionKey, outputSIID);
            }
            GetConnection(sessionKey).RealTimeSocket.RequestOutputStatus(outputSIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestOutputStatus sessionKey={0}; outputSIID={1}", sessionKey, outputSIID);
            }
        }

        public void RequestAreaStatus ( string sessionKey, string areaSIID ){
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestAreaStatus sessionKey={0}; areaSIID={1}", sessionKey, areaSIID);
            }
            GetConnection(sessionKey).RealTimeSocket.RequestAreaStatus(areaSIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestAreaStatus sessionKey={0}; areaSIID={1}", sessionKey, areaSIID);
            }
        }

        public void RequestDeviceStatus ( string sessionKey, string deviceSIID ){
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestDeviceStatus sessionKey={0}; deviceSIID={1}", sessionKey, deviceSIID);
            }
            GetConnection(sessionKey).RealTimeSocket.RequestDeviceStatus(deviceSIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestDeviceStatus sessionKey={0}; deviceSIID={1}", sessionKey, deviceSIID);
            }
        }

        /// <summary>
        /// Takes a device SIID, as RequestDeviceStatus does, but calls a different socket method.
        /// How the SIID is used is therefore decided by the socket method that receives it, not by
        /// this method.
        /// </summary>
        public void RequestSimPinStatus ( string sessionKey, string deviceSIID ){
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestSimPinStatus sessionKey={0}; deviceSIID={1}", sessionKey, deviceSIID);
            }
            GetConnection(sessionKey).RealTimeSocket.RequestSimPinStatus(deviceSIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestSimPinStatus sessionKey={0}; deviceSIID={1}", sessionKey, deviceSIID);
            }
        }

        /// <summary>
        /// Forwards the device SIID to a socket method of its own, separate from the device and SIM
        /// PIN status calls above.
        /// </summary>
        public void RequestDeactivateStatus ( string sessionKey, string deviceSIID ){
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestDeactivateStatus sessionKey={0}; deviceSIID={1}", sessionKey, deviceSIID);
            }
            GetConnection(sessionKey).RealTimeSocket.RequestDeactivateStatus(deviceSIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestDeactivateStatus sessionKey={0}; deviceSIID={1}", sessionKey, deviceSIID);
            }
        }

        /// <summary>
        /// The SIID goes to the socket's arming-device method, so it is kept apart from the plain
        /// device SIIDs used above.
        /// </summary>
        public void RequestArmingDeviceStatus ( string sessionKey, string
          armingDeviceSIID ){
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestArmingDeviceStatus sessionKey={0}; armingDeviceSIID={1}", sessionKey, armingDeviceSIID);
            }
            GetConnection(sessionKey).RealTimeSocket.RequestArmingDeviceStatus(
              armingDeviceSIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestArmingDeviceStatus sessionKey={0}; armingDeviceSIID={1}", sessionKey, armingDeviceSIID);
            }
        }

        /// <summary>
        /// The block, bypass, clear-event-memory and pending-alarm requests below all take an area
        /// SIID and differ only in the real-time socket method they call.
        /// </summary>
        public void RequestBlockStatus ( string sessionKey, string areaSIID ){
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestBlockStatus sessionKey={0}; areaSIID={1}", sessionKey, areaSIID);
            }
            GetConnection(sessionKey).RealTimeSocket.RequestBlockStatus(areaSIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestBlockStatus sessionKey={0}; areaSIID={1}", sessionKey, areaSIID);
            }
        }

        public void RequestBypassStatus ( string sessionKey, string areaSIID ){
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestBypassStatus sessionKey={0}; areaSIID={1}", sessionKey, areaSIID);
            }
            GetConnection(sessionKey).RealTimeSocket.RequestBypassStatus(areaSIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestBypassStatus sessionKey={0}; areaSIID={1}", sessionKey, areaSIID);
            }
        }

        public void RequestClearEventMemory ( string sessionKey, string areaSIID ){
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestClearEventMemory sessionKey={0}; areaSIID={1}", sessionKey, areaSIID);
            }
            GetConnection(sessionKey).RealTimeSocket.RequestClearEventMemory(areaSIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestClearEventMemory sessionKey={0}; areaSIID={1}", sessionKey, areaSIID);
            }
        }

        public void RequestPendingAlarmStatus ( string sessionKey, string areaSIID ){
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestPendingAlarmStatus sessionKey={0}; areaSIID={1}", sessionKey, areaSIID);
            }
            GetConnection(sessionKey).RealTimeSocket.RequestPendingAlarmStatus(
              areaSIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestPendingAlarmStatus sessionKey={0}; areaSIID={1}", sessionKey, areaSIID);
            }
        }

        /// <summary>
        /// Takes no SIID and returns nothing, so no time value comes back through this method.
        /// </summary>
        public void RequestSystemTime ( string sessionKey ){
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start RequestSystemTime sessionKey={0}", sessionKey);
            }
            GetConnection(sessionKey).RealTimeSocket.RequestSystemTime();
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End RequestSystemTime sessionKey={0}", sessionKey);
            }
        }

        /// <summary>
        /// Forwards the IP receiver SIID to the session's real-time socket. As with the other
        /// real-time requests, no result is returned.
        /// </summary>
        public void TestAlarmRequest ( string sessionKey, string ipReceiverSIID ){
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start TestAlarmRequest sessionKey={0}; ipReceiverSIID={1}", sessionKey, ipReceiverSIID);
            }
            GetConnection(sessionKey).RealTimeSocket.TestAlarmRequest(
              ipReceiverSIID);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End TestAlarmRequest sessionKey={0}; ipReceiverSIID={1}", sessionKey, ipReceiverSIID);
            }

        }

        /**
        * This method locks the database so the datastore version being used
        * by the client is not changed by other connections.
        */
        public ResponseTypes BlockDatabase( string sessionKey) {
            // From here on, requests go through GetUserDBConnection and its UserDBSocket instead
            // of the real-time socket, and the socket's result is returned to the remote caller.
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start BlockDatabase sessionKey={0}",
                  sessionKey );
            }
            // The cast to DatabaseSocket gives access to LockDatabase. If UserDBSocket holds some
            // other type, the cast throws InvalidCastException before anything is sent. The
            // session key is passed for both arguments.
            ResponseTypes response = ((DatabaseSocket)(GetUserDBConnection(sessionKey).UserDBSocket)).LockDatabase(sessionKey, sessionKey);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End BlockDatabase sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        /**
        * This method unlocks the database allowing the datastore version to be changed.
        */
        public ResponseTypes UnblockDatabase(string sessionKey) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start UnblockDatabase sessionKey={0}",
                  sessionKey );
            }
            // Makes the same call shape as BlockDatabase, passing the session key for both
            // arguments. A block and an unblock made under one session key therefore reach
            // DatabaseSocket with the same values.
            ResponseTypes response = ((DatabaseSocket)(GetUserDBConnection(sessionKey).UserDBSocket)).UnlockDatabase(sessionKey, sessionKey);
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End UnblockDatabase sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        /**
        * This method breaks a database lock.
        */
        public ResponseTypes BreakLock( string sessionKey ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start BreakLock sessionKey={0}",
                  sessionKey );
            }
            // Unlike the lock and unlock calls, BreakLock gets no session key. The key only
            // chooses which connection's socket is used.
            ResponseTypes response = ((DatabaseSocket)(GetUserDBConnection(sessionKey).UserDBSocket)).BreakLock();
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End BreakLock sessionKey={0}; response={1}",
                  sessionKey, response );
            }
            return response;
        }

        /**
        * This method purges the database of any objects that are marked for deletion.
        */
        public ResponseTypes PurgeDeleted( string sessionKey ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start PurgeDeleted sessionKey={0}",
                  sessionKey );
            }
            // As with BreakLock, the session key only selects the connection; the socket call
            // itself receives no arguments.
            ResponseTypes response = ((DatabaseSocket)(GetUserDBConnection(sessionKey).UserDBSocket)).PurgeDeleted();
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End PurgeDeleted sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        /**
        * This method updates the database last modified timestamp so that
        * connected clients will pick up a database change.
        */
        public ResponseTypes UpdateLastModifiedTimestamp( string sessionKey ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start UpdateLastModifiedTimestamp sessionKey={0}", sessionKey);
            }
            // Returns the socket's ResponseTypes status. The matching getter below returns the
            // DateTime itself with no status value.
            ResponseTypes response = ((DatabaseSocket)(GetUserDBConnection(sessionKey).UserDBSocket)).UpdateLastModifiedTimestamp();
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End UpdateLastModifiedTimestamp sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        /// <summary>
        /// Reads the timestamp that UpdateLastModifiedTimestamp sets, through the same cast to
        /// DatabaseSocket. A failure can reach the caller only as an exception or as whatever
        /// DateTime the socket hands back.
        /// </summary>
        public DateTime GetLastModifiedTimestamp(string sessionKey) {
            if (m_Logger.IsInfoEnabled) {
                m_Logger.InfoFormat ( "Start GetLastModifiedTimestamp sessionKey={0}", sessionKey);
            }
            DateTime timestamp = ((DatabaseSocket)(GetUserDBConnection(sessionKey).UserDBSocket)).GetLastModifiedTimestamp();
            if (m_Logger.IsInfoEnabled) {
                // The timestamp is logged with default DateTime formatting, not with the fixed
                // pattern used by the modified-since queries further down.
                m_Logger.InfoFormat ( "End GetLastModifiedTimestamp sessionKey={0}; response={1}", sessionKey, timestamp);
            }

            return timestamp;

        }

        /**
        * This method updates the master connection database timestamp
        */
        public ResponseTypes UpdateLastMasterConnectTimestamp( string sessionKey ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start UpdateLastMasterConnectTimestamp sessionKey={0}", sessionKey);
            }
            // Follows the same pattern as UpdateLastModifiedTimestamp but calls the socket's
            // master-connect method; the session key is used only to find the connection.
            ResponseTypes response = ((DatabaseSocket)(GetUserDBConnection(
              sessionKey).UserDBSocket)).UpdateLastMasterConnectTimestamp();
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End UpdateLastMasterConnectTimestamp sessionKey={0}; response={1}", sessionKey, response);
            }
            return response;
        }

        /// <summary>
        /// Returns the master-connect DateTime straight from the socket, with no status value, just
        /// like GetLastModifiedTimestamp.
        /// </summary>
        public DateTime GetLastMasterConnectTimestamp( string sessionKey ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start GetLastMasterConnectTimestamp sessionKey={0}", sessionKey);
            }
            DateTime timestamp = ((DatabaseSocket)(GetUserDBConnection(sessionKey)
              .UserDBSocket)).GetLastMasterConnectTimestamp();
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End GetLastMasterConnectTimestamp sessionKey={0}; response={1}", sessionKey, timestamp);
            }
            return timestamp;
        }

        /**
        * This method exports the entire database as an RPC string that
        * contains all the commands to replicate the database.
        */
        public string ExportAsRPC( string sessionKey ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start ExportAsRPC sessionKey={0}",
                  sessionKey );
            }
            // Unlike most database calls here, ExportAsRPC passes the session key on to the
            // socket. When Info is on, the full returned script string is placed in the End log
            // line, so that line grows with the size of the export.
            string rpcSetScript = ((DatabaseSocket)(GetUserDBConnection(
              sessionKey).UserDBSocket)).ExportAsRPC( sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End ExportAsRPC sessionKey={0}; response={1}",
                  sessionKey, rpcSetScript );
            }
            return rpcSetScript;
        }

        /**
        * This method executes an RPC script file.
        */
        public ResponseTypes ExecuteRPCFile( string sessionKey, string filePath ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start ExecuteRPCFile sessionKey={0}; filePath={1}",
                  sessionKey, filePath );
            }
            // The file path is neither opened nor checked in this method. It goes to
            // DatabaseSocket as given, and that method decides how the path is resolved and read.
            ResponseTypes response = ((DatabaseSocket)(GetUserDBConnection( sessionKey ).UserDBSocket)).ExecuteRPCFile( filePath );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End ExecuteRPCFile sessionKey={0}; filePath={1}; response={2}", sessionKey, filePath, response );
            }
            return response;
        }

        /**
        * This method retrieves a single configuration parameter.
        */
        public ConfigurationParameter GetConfigurationParameter( string sessionKey, 
          ConfigurationParameters param ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start GetConfigurationParameter sessionKey={0}; paramName={1}", sessionKey, param );
            }
            // The configuration-parameter and user methods call UserDBSocket directly, without the
            // DatabaseSocket cast, so no InvalidCastException can come from this layer. The
            // selector is logged under the name paramName.
            ConfigurationParameter response = GetUserDBConnection(
              sessionKey).UserDBSocket.GetConfigurationParameter( param );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End GetConfigurationParameter sessionKey={0}; paramName={1}; response={2}", sessionKey, param, response );
            }

            return response;
        }

        /**
        * This method is normally used by clients
        * to request incremental changes to the
        * configuration parameters.
        */
        public List<ConfigurationParameter> GetModifiedConfigurationParameters( 
          string sessionKey, DateTime timestamp ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start GetModifiedConfigurationParameters sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}", sessionKey, timestamp );
            }
            // The timestamp is forwarded with no conversion. The log pattern prints month, day,
            // four-digit year and 24-hour time to the second, so a value with 500 milliseconds is
            // logged without them but still reaches the socket in full.
            List<ConfigurationParameter> response = GetUserDBConnection(
              sessionKey).UserDBSocket.GetModifiedConfigurationParameters( 
              timestamp );
            if ( m_Logger.IsInfoEnabled ) {
                // The returned list is read for its Count only inside the Info guard. A non-null
                // list is therefore needed here only when Info logging is on.
                m_Logger.InfoFormat ( "End GetModifiedConfigurationParameters sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", sessionKey, timestamp, response.Count );
            }
            return response;
        }

        /**
        * This method is normally used by clients
        * to gather all of the configuration
        * parameters from the MAP.
        */
        public List<ConfigurationParameter> GetAllConfigurationParameters(
          string sessionKey ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start GetAllConfigurationParameters sessionKey={0}", sessionKey);
            }
            // The whole parameter list comes back in one call; only its size is logged, and only
            // when Info is on.
            List<ConfigurationParameter> response = GetUserDBConnection( 
              sessionKey).UserDBSocket.GetAllConfigurationParameters();
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End GetAllConfigurationParameters sessionKey={0}; responseCount={1}", sessionKey, response.Count );
            }
            return response;
        }

        /**
        * This method sets a single configuration
        * parameter.
        */
        public ResponseTypes SetConfigurationParameter( string sessionKey,
          ConfigurationParameter param ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start SetConfigurationParameter sessionKey={0}; param={1}", 
                  sessionKey, param );
            }
            // Unlike the user methods below, this socket call gets no session key. The parameter
            // object's ToString is what appears in both log lines.
            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.
              SetConfigurationParameter( param );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End SetConfigurationParameter sessionKey={0}; param={1}; response={2}", 
                  sessionKey, param, response );
            }
            return response;
        }

        /**
        * This method is normally used by clients to add a new user.
        */
        public ResponseTypes AddUser( string sessionKey, User user ) { 
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start AddUser sessionKey={0}; user={1}", 
                  sessionKey, user );
            }
            // The socket takes the user first and the session key second, the reverse of this
            // method's parameters. The modify, activate, deactivate and delete calls below keep
            // the same order.
            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.AddUser( user, sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End AddUser sessionKey={0}; user={1}; response={2}", 
                  sessionKey, user, response );
            }
            return response;
        }

        /**
        * This method is normally used by clients to modify an existing user.
        */
        public ResponseTypes ModifyUser( string sessionKey, User user) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start ModifyUser sessionKey={0}; user={1}", 
                  sessionKey, user );
            }
            // Passes the same user and session key as AddUser does, but calls the socket's modify
            // method.
            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.ModifyUser( user, sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End ModifyUser sessionKey={0}; user={1}; response={2}", 
                  sessionKey, user, response );
            }
            return response;
        }

        /**
        * Adds a user in the OII form of the user record.
        */
        public ResponseTypes AddUserforOII( string sessionKey, User user ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start AddUserforOII sessionKey={0}; user={1}",
                  sessionKey, user );
            }
            // Forwards to the socket's OII add method. The user argument has the same User type as
            // in AddUser; only the socket method differs.
            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.AddUserforOII( user, sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End AddUserforOII sessionKey={0}; user={1}; response={2}",
                  sessionKey, user, response );
            }
            return response;
        }

        /**
        * Modifies an existing user in the OII form of the user record.
        */
        public ResponseTypes ModifyUserforOII( string sessionKey, User user ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start ModifyUserforOII sessionKey={0}; user={1}",
                  sessionKey, user );
            }
            // The socket method is spelled ModifyUserForOII with a capital F, while this method's
            // own name uses a lowercase f. Keep the two apart when searching or renaming.
            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.ModifyUserForOII( user, sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End ModifyUserforOII sessionKey={0}; user={1}; response={2}",
                  sessionKey, user, response );
            }
            return response;
        }

        /**
        * This method is normally used by
        * clients to retrieve an existing user.
        */
        public User GetUser( string sessionKey, Guid userGuid ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start GetUser sessionKey={0}; userGuid={1}", 
                  sessionKey, userGuid);
            }
            // A read call: only the user guid is passed, and the session key just selects the
            // connection. The returned User, whatever its value, is logged and returned as is.
            User response = GetUserDBConnection ( sessionKey ).UserDBSocket.
              GetUser( userGuid );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End GetUser sessionKey={0}; userGuid={1}; response={2}", 
                  sessionKey, userGuid, response);
            }
            return response;
        }

        /**
        * This method is normally used by clients to gather all of the
        * users from the MAP.  
        */
        public List<User> GetAllUsers( string sessionKey ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start GetAllUsers sessionKey={0}",
                  sessionKey);
            }
            // Returns the socket's list unchanged. Its Count is read for the End line only when
            // Info is on.
            List<User> response = GetUserDBConnection(sessionKey).
              UserDBSocket.GetAllUsers();
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End GetAllUsers sessionKey={0}; responseCount={1}", 
                  sessionKey, response.Count );
            }
            return response;
        }

        /**
        * This method is normally used by clients to request incremental
        * changes to users from the MAP.
        */
        public List<User> GetModifiedUsers( string sessionKey, DateTime timestamp ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start GetModifiedUsers sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}",
                  sessionKey, timestamp );
            }
            // Works like GetModifiedConfigurationParameters. The timestamp goes through unchanged,
            // and the log line shows it only to the second.
            List<User> response = GetUserDBConnection(
              sessionKey).UserDBSocket.GetModifiedUsers( timestamp );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End GetModifiedUsers sessionKey={0}; timestamp={1:MM/dd/yyyy HH:mm:ss}; responseCount={2}", 
                  sessionKey, timestamp, response.Count );
            } 
            return response;
        }

        /**
        * This method is normally used by clients to deactivate a user.
        */
        public ResponseTypes DeactivateUser( string sessionKey, Guid userGuid ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start DeactivateUser sessionKey={0}; userGuid={1}", 
                  sessionKey, userGuid );
            }
            // Passes the guid and the session key to the socket's deactivate method. ActivateUser
            // below makes the mirror-image call.
            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.
              DeactivateUser( userGuid, sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End DeactivateUser sessionKey={0}; userGuid={1}; response={2}", 
                  sessionKey, userGuid, response );
            }
            return response;
        }

        /**
        * This method is normally used by clients to re-activate a user.
        */
        public ResponseTypes ActivateUser( string sessionKey, Guid userGuid ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start ActivateUser sessionKey={0}; userGuid={1}", 
                  sessionKey, userGuid );
            }
            // Reaches a separate socket method, ActivateUser, with the same two arguments as
            // DeactivateUser.
            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.
              ActivateUser( userGuid, sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End ActivateUser sessionKey={0}; userGuid={1}; response={2}", 
                  sessionKey, userGuid, response );
            }
            return response;
        }

        /**
        * This method is normally used by clients to delete a user.
        */
        public ResponseTypes DeleteUser( string sessionKey, Guid userGuid) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start DeleteUser sessionKey={0}; userGuid={1}", 
                  sessionKey, userGuid );
            }
            // DeleteUser and DeleteUserData make two separate socket calls with a user guid, and
            // neither method here calls the other.
            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.
              DeleteUser( userGuid, sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End DeleteUser sessionKey={0}; userGuid={1}; response={2}", 
                  sessionKey, userGuid, response );
            }
            return response;
        }

        /**
        * This method is normally used by clients to
        * delete data associated with a user.
        */
        public ResponseTypes DeleteUserData( string sessionKey, Guid userGuid ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start DeleteUserData sessionKey={0}; userGuid={1}", 
                  sessionKey, userGuid );
            }
            // This single-guid overload passes one guid and the session key; the list overload
            // below handles several users in one socket call.
            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.
              DeleteUserData( userGuid, sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End DeleteUserData sessionKey={0}; userGuid={1}; response={2}", 
                  sessionKey, userGuid, response );
            }
            return response;
        }

        /**
        * This method is normally used by clients
        * to delete data associated with several users.
        */
        public ResponseTypes DeleteUserData( string sessionKey, 
          List<Guid> userGuids ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start DeleteUserData sessionKey={0}; userGuidCount={1}", 
                  sessionKey, userGuids.Count );
            }
            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.
              DeleteUserData( userGuids, sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End DeleteUserData sessionKey={0}; userGuidCount={1}; response={2}", sessionKey, userGuids.Count, response);
            }
            return response;
        }

        public ResponseTypes DeleteAllUsers( string sessionKey ) { 
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start DeleteAllUsers sessionKey={0}", 
                  sessionKey );
            }
            // Passes only the session key to the socket; no user guid is involved.
            ResponseTypes response = GetUserDBConnection ( sessionKey ).UserDBSocket.
              DeleteAllUsers( sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End DeleteAllUsers sessionKey={0}; response={1}", 
                  sessionKey, response );
            }
            return response;
        }

        public ResponseTypes AddPasscodeToUser( string sessionKey, Password passcode ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start AddPasscodeToUser sessionKey={0}; passcode={1}", 
                  sessionKey, passcode );
            }
            
            // No separate user identifier is passed, so whatever ties the passcode to a user
            // travels inside the Password object or is decided by the socket. The session key goes
            // as the second argument.
            ResponseTypes response = GetUserDBConnection( sessionKey).UserDBSocket.
              AddPasscodeToUser( passcode, sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End AddPasscodeToUser sessionKey={0}; passcode={1}; response={2}", 
                  sessionKey, passcode, response );
            }
            return response;
        }

        public ResponseTypes DeletePasscode( string sessionKey, Guid passcodeGuid ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start DeletePasscode sessionKey={0}; passcodeGuid={1}", 
                  sessionKey, passcodeGuid );
            }
            // Removes one passcode by its guid, with the session key as the second argument, in
            // the same order as the user deletes.
            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.
              DeletePasscode( passcodeGuid, sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End DeletePasscode sessionKey={0}; passcodeGuid={1}; response={2}", 
                  sessionKey, passcodeGuid, response );
            }
            return response;
        }

        public ResponseTypes DeleteAllPasscodes( string sessionKey) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start DeleteAllPasscodes sessionKey={0}", 
                  sessionKey );
            }
            // Like DeleteAllUsers, this call passes only the session key to the socket.
            ResponseTypes response = GetUserDBConnection ( sessionKey ).UserDBSocket.
              DeleteAllPasscodes( sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End DeleteAllPasscodes sessionKey={0}; response={1}", 
                  sessionKey, response );
            }
            return response;
        }

        public ResponseTypes ModifyPasscode( string sessionKey, Password passcode ) {
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "Start ModifyPasscode sessionKey={0}; passcode={1}", 
                  sessionKey, passcode );
            }
            // Sends the whole Password object to the socket's modify method, matching
            // AddPasscodeToUser's argument order.
            ResponseTypes response = GetUserDBConnection(sessionKey).UserDBSocket.
              ModifyPasscode( passcode, sessionKey );
            if ( m_Logger.IsInfoEnabled ) {
                m_Logger.InfoFormat ( "End ModifyPasscode sessionKey={0}; passcode={1}; response={2}", 
                  sessionKey, passcode, response );
            }
            return response;
        }

        #endregion

    }
}
