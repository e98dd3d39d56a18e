/*
 * Sends text commands to a remote database over a packet connection and blocks the caller until
 * the reply is complete. Each request goes through the private Send, which builds a
 * null-terminated UTF-8 command and logs a copy with passcodes replaced by asterisks. It then
 * starts a one-shot watchdog timer and waits for the first of three signals: the PacketReceived
 * handler reporting a finished reply, the watchdog firing, or the base stop event. The handler
 * sorts each incoming text line into data rows, which it collects in the shared m_Response buffer,
 * or status words, which end the wait; login and progress packets are raised as events on their
 * own threads. The lock methods keep a local record of the holder name and key, so a caller that
 * already holds the lock can reuse it without another remote round trip.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.Utilities;

namespace Ixdalin.MAP.Communication.Protocol
{
    /// <summary>
    /// Provides a wrapper class for DatabaseSocket communication.
    /// </summary>
    public class DatabaseSocket : PacketProtocol
    {
        /// <summary>
        /// These values go out as the packet message type; incoming types are masked with 0x7FFF
        /// before being compared against them.
        /// </summary>
        public enum CommandTypes : ushort
        {
            GenericCommand = 0x0001,
            RPCCommand = 0x0100,
            DatabaseLogin = 0x0101,
            RPCProgress = 0x0102
        }

        #region Variables & properties

        /// <summary>
        /// Shared by every instance; it only supplies the localized message for the
        /// TimeoutException thrown by Send.
        /// </summary>
        private static GlobalizedResourceManager m_ResourceManager = new GlobalizedResourceManager("Languages.Communication");

        /// <summary>
        /// Set only by the watchdog callback; it is the second handle Send waits on, so a WaitAny
        /// result of 1 means a timeout.
        /// </summary>
        private ManualResetEvent m_TimeoutEvent;
        /// <summary>
        /// Set by the receive handler once a reply is complete; it is the first handle Send waits
        /// on (index 0).
        /// </summary>
        private ManualResetEvent m_ResponseReady;
        
        /// <summary>
        /// One-shot timer: each Change(m_Timeout, Infinite) restarts the countdown, so the timeout
        /// measures silence since the last packet rather than the total length of a request.
        /// </summary>
        private Timer m_Watchdog;
        
        /// <summary>
        /// Replaced by a new builder at the start of every Send and filled by the receive handler,
        /// with data rows separated by '\x05'.
        /// </summary>
        private StringBuilder m_Response;

        private int m_Timeout;
        /// <summary>
        /// LockDatabase compares callers against m_LockKey, while UnlockDatabase only acts for the
        /// holder name kept in m_LockedBy.
        /// </summary>
        private bool m_Locked;
        private string m_LockedBy;
        private string m_LockKey;
        /// <summary>
        /// True only while an ExecuteRPCFile or ExportAsXMLFile command is waiting; progress
        /// packets are dropped at any other time.
        /// </summary>
        private bool m_RPCProgressExpected;
        /// <summary>
        /// True while a passcode-listing command is waiting, so the receive handler masks the third
        /// field of each data row before logging it.
        /// </summary>
        private bool m_PasscodeRequestInProgress;
        
        /// <summary>
        /// Indicates whether the database should run in batch mode, which means that no response and no hotline events are to be expected and waited for.
        /// </summary>
        private bool m_BatchMode;

        #endregion

        #region Things included from PacketProtocol.cs

        /// <summary>
        /// Indicates whether the database should run in batch mode, which means that no response and no hotline events are to be expected and waited for.
        /// </summary>
        public bool BatchMode
        {
            // While batch mode is on, Send does no network I/O and returns "OK", so every status
            // method reports Ok and both timestamp getters return DateTime.MinValue.
            get
            {
                return m_BatchMode;
            }

            set
            {
                m_BatchMode = value;
            }
        }
        
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Ixdalin.MAP.Communication.Protocol.DatabaseSocket" /> class.
        /// </summary>
        internal DatabaseSocket()
        {
            m_TimeoutEvent = new ManualResetEvent(false);
            m_ResponseReady = new ManualResetEvent(false);

            // Default of 30000 ms, meaning 30 seconds with no packet before a request fails.
            m_Timeout = 30000;

            m_LockedBy = string.Empty;
            m_LockKey = string.Empty;

            // The timer is created disabled (both periods Infinite); only Send and the receive
            // handler start it.
            m_Watchdog = new Timer((stateInfo) =>
                m_TimeoutEvent.Set(), null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

            // This runs for every received packet; message types other than the three below are
            // ignored and do not restart the watchdog.
            PacketReceived += (sender, e) =>
            {
                //Strip MessageClass
                ushort messageType = (ushort)(e.Packet.MessageType & 0x7FFF);

                //Evaluate message type
                switch (messageType)
                {
                    case (ushort)CommandTypes.RPCCommand:
                    {
                        // The last byte is dropped as the null terminator. Incoming '\x05'
                        // characters become spaces, so the '\x05' later used to join rows in
                        // m_Response is never confused with data.
                        string response = Encoding.UTF8.GetString(e.Packet.Data, 0, e.Packet.Data.Length - 1).Replace('\x05', ' ');

                        // Unknown here means the line is a data row rather than one of the
                        // recognised status words.
                        ResponseTypes responseType = GetResponseType(response);

                        string loggingResponse = response;
                        
                        // Masking happens only for passcode listings whose row has more than two
                        // comma-separated parameters. The parameter at index 2 becomes quoted
                        // asterisks of the same length, so a third field of "1234" is logged as
                        // "****".
                        if (responseType == ResponseTypes.Unknown &&
                            m_PasscodeRequestInProgress)
                        {
                            string[] parameters = RPCBase.GetParameters(response);

                            if (parameters.Length > 2)
                            {
                                StringBuilder sb = new StringBuilder();

                                for (int i = 0; i < parameters.Length; i++)
                                {
                                    if (sb.Length > 0)
                                        sb.Append(",");

                                    if (i == 2)
                                        sb.AppendFormat("\"{0}\"", new string('*', RPCBase.RemoveQuotes(parameters[i]).Length));
                                    else
                                        sb.Append(parameters[i]);
                                }

                                loggingResponse = sb.ToString();

                                // The packet is copied so that the masked bytes go only to the
                                // log; e.Packet and the response text keep the real value.
                                // AllowLogging is then cleared on the event arguments after the
                                // masked copy has been logged.
                                Packet maskedPacket = (Packet)ObjectCopy.Copy(e.Packet);

                                maskedPacket.Data = Encoding.UTF8.GetBytes(loggingResponse);

                                SessionLogger.LogReceive(Ixdalin.Utilities.Convert.ByteArrayToString(maskedPacket.ToArray()));

                                e.AllowLogging = false;
                            }
                        }
                        
                        SessionLogger.LogReceive(loggingResponse);

                        // END_OF_DATA ends a multi-row reply and is not itself appended; for
                        // example, rows "A" and "B" followed by END_OF_DATA give "A\x05B".
                        if (responseType == ResponseTypes.EndOfData)
                        {
                            m_ResponseReady.Set();
                        }
                        else if (responseType == ResponseTypes.Unknown)
                        {
                            // A separator goes only between rows, never before the first row.
                            if (m_Response.Length > 0)
                                m_Response.Append('\x05');

                            m_Response.Append(response);
                        }
                        else
                        {
                            // Any other recognised status word is appended directly, with no
                            // separator, and ends the reply; a lone "OK" makes Send return "OK".
                            m_Response.Append(response);

                            m_ResponseReady.Set();
                        }

                        //Restart timer
                        m_Watchdog.Change(m_Timeout, System.Threading.Timeout.Infinite);
                        
                        break;
                    }

                    case (ushort)CommandTypes.DatabaseLogin:
                    {
                        // The event is raised on a new thread so subscribers do not run inside the
                        // receive callback; the lambda captures e for later use.
                        new Thread(() =>
                        {
                            // An empty payload is reported through OnBadDataReceived and does not
                            // restart the watchdog.
                            if (e.Packet.DataLength >= 1)
                            {
                                if (DatabaseLoginReceivedEvent != null)
                                {
                                    // The first data byte is cast straight to DatabaseLoginTypes;
                                    // values other than 0 and 1 pass through unchecked.
                                    DatabaseLoginTypes loginType = (DatabaseLoginTypes)e.Packet.Data[0];

                                    DatabaseLoginReceivedEvent(this, new DatabaseLoginReceivedEventArgs(loginType));
                                }

                                //Restart timer
                                m_Watchdog.Change(m_Timeout, System.Threading.Timeout.Infinite);
                            }
                            else
                            {
                                OnBadDataReceived(this, e.Packet);
                            }
                        }).Start();

                        break;
                    }

                    case (ushort)CommandTypes.RPCProgress:
                    {
                        // Progress packets that arrive outside ExecuteRPCFile or ExportAsXMLFile
                        // are dropped without restarting the watchdog.
                        if (m_RPCProgressExpected)
                        {
                            new Thread(() =>
                            {
                                // The payload must be exactly 8 bytes: 4 for the current line,
                                // then 4 for the total number of lines. Any other length goes to
                                // OnBadDataReceived.
                                if (e.Packet.DataLength == 8)
                                {
                                    if (RPCProgressReceivedEvent != null)
                                    {
                                        byte[] currentLine = new byte[4];
                                        byte[] totalLines = new byte[4];

                                        Array.Copy(e.Packet.Data, 0, currentLine, 0, currentLine.Length);
                                        Array.Copy(e.Packet.Data, 4, totalLines, 0, totalLines.Length);

                                        // Byte order is whatever Convert.ToUInt32 applies; each
                                        // uint result is then cast to int.
                                        RPCProgressReceivedEvent(this, 
                                            new RPCProgressReceivedEventArgs((int)Ixdalin.Utilities.Convert.ToUInt32(currentLine), (int)Ixdalin.Utilities.Convert.ToUInt32(totalLines)));
                                    }
                                }
                                else
                                {
                                    OnBadDataReceived(this, e.Packet);
                                }

                                //Restart timer
                                m_Watchdog.Change(m_Timeout, System.Threading.Timeout.Infinite);
                            }).Start();
                        }
                    
                        break;
                    }
                }
            };
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="Ixdalin.MAP.Communication.Protocol.DatabaseSocket" /> class.
        /// </summary>
        ~DatabaseSocket()
        {
            m_Watchdog = null;
            m_TimeoutEvent = null;
            m_ResponseReady = null;
            m_Response = null;
        }
        
        #endregion

        #region Internal Requests

        /// <summary>
        /// The match is exact and case-sensitive on the whole string, so "ok", a data row, or a
        /// multi-row reply joined with '\x05' all return Unknown.
        /// </summary>
        protected static ResponseTypes GetResponseType(string response)
        {
            ResponseTypes responseType = ResponseTypes.Unknown;

            switch (response)
            {
                case "OK":
                {
                    responseType = ResponseTypes.Ok;

                    break;
                }
                case "END_OF_DATA":
                {
                    responseType = ResponseTypes.EndOfData;

                    break;
                }
                case "RECORD_NOT_FOUND":
                {
                    responseType = ResponseTypes.RecordNotFound;

                    break;
                }
                case "RECORD_LOCKED":
                {
                    responseType = ResponseTypes.RecordLocked;

                    break;
                }
                case "RECORD_IN_USE":
                {
                    responseType = ResponseTypes.RecordInUse;

                    break;
                }
                case "NOT_LOCKED":
                {
                    responseType = ResponseTypes.NotLocked;

                    break;
                }
                case "RECORD_EXISTS":
                {
                    responseType = ResponseTypes.RecordExists;

                    break;
                }
                case "INVALID_KEY":
                {
                    responseType = ResponseTypes.InvalidKey;

                    break;
                }
                case "DATABASE_IN_USE":
                {
                    responseType = ResponseTypes.DatabaseInUse;

                    break;
                }
                case "NOT_IMPLEMENTED":
                {
                    responseType = ResponseTypes.NotImplemented;

                    break;
                }
                //Area needs to be disarmed before operation is performed.
                case "AREA_ARMED":
                {
                    responseType = ResponseTypes.AreaArmed;
                    break;
                }
                case "ERROR::CMN::ERR_INVALID_VALUE":
                {
                    responseType = ResponseTypes.InvalidValue;

                    break;
                }
                case "ERROR::CMN::ERR_ITEM_NOT_FOUND":
                {
                    responseType = ResponseTypes.ItemNotFound;

                    break;
                }
                case "ERROR::CMN::ERR_MISSING_ARGUMENTS":
                {
                    responseType = ResponseTypes.MissingArguments;

                    break;
                }
                case "ERROR::CMN::ERR_DATA_TOO_LONG":
                {
                    responseType = ResponseTypes.DataTooLong;

                    break;
                }
                case "ERROR::DB::ERR_FAILURE":
                {
                    responseType = ResponseTypes.Failure;

                    break;
                }
                case "ERROR::CMN::ERR_FILE_OPEN":
                {
                    responseType = ResponseTypes.FileOpen;

                    break;
                }
                case "ERROR::CMN::ERR_FILE_CREATE":
                {
                    responseType = ResponseTypes.FileCreate;

                    break;
                }
                case "ERROR::DB::ERR_NO_DATA":
                {
                    responseType = ResponseTypes.NoData;

                    break;
                }
                case "ERROR::UI::ERR_INVALID_TOKEN_LENGTH":
                {
                    responseType = ResponseTypes.InvalidTokenLength;

                    break;
                }
                case "ERROR::UI::ERR_INVALID_HEXADECIMAL":
                {
                    responseType = ResponseTypes.InvalidHexadecimal;

                    break;
                }
                case "FAILED":
                {
                    responseType = ResponseTypes.Failed;

                    break;
                }
                case "ERROR::DB::ERR_DB_MAX_SIZE_REACHED":
                {
                    responseType = ResponseTypes.MaxDBSizeReached;

                    break;
                }
                case "NOT_AUTHORIZED":
                {
                     responseType = ResponseTypes.NotAuthorized;

                     break;
                }
            }

            return responseType;
        }

        /// <summary>
        /// Blocks the calling thread. Because m_Response, both events and both flags belong to the
        /// instance, the design assumes only one request is outstanding at a time.
        /// </summary>
        private string Send(string command, CommandTypes commandType)
        {
            m_Response = new StringBuilder();

            // In batch mode the command is only written to the RPC log, and "OK" stands as the
            // reply.
            if (m_BatchMode)
            {
                RPCLogger.Log(command);
                
                m_Response.Append("OK");
            }
            else
            {
                // The order matters because WaitAny returns the lowest signalled index: a reply
                // that completes at the same moment the watchdog fires still counts as a success.
                WaitHandle[] waitHandles = new WaitHandle[]
                { 
                    m_ResponseReady, 
                    m_TimeoutEvent, 
                    StopEvent
                };

                // Both events are reset before sending, so a signal left over from the previous
                // request cannot end this one at once.
                m_ResponseReady.Reset();
                m_TimeoutEvent.Reset();

                List<byte> data = new List<byte>(0);

                data.AddRange(Encoding.UTF8.GetBytes(command));
                // The trailing zero matches the single byte the receive handler strips from each
                // reply.
                data.Add(0);
                
                string loggingString = command;

                // "AddPasscodeToUser(" is 18 characters, and a length of Length-20 also drops the
                // closing ");". For example, "AddPasscodeToUser(x);" (21 characters) gives
                // Substring(18, 1), which is "x".
                if (command.StartsWith("AddPasscodeToUser"))
                {
                    Ixdalin.MAP.Communication.Common.Password password = new Password();

                    password.FromString(loggingString.Substring(18, loggingString.Length - 20));

                    password.Passcode = new string('*', password.Passcode.Length);

                    loggingString = string.Format("AddPasscodeToUser({0});", password.ToString(true));
                }
                else if (command.StartsWith("ModifyPasscode"))
                {
                    // "ModifyPasscode(" is 15 characters and Length-17 drops ");"; at least four
                    // parameters are expected, and the second is replaced by asterisks of the same
                    // length.
                    string[] parameters = RPCBase.GetParameters(loggingString.Substring(15, loggingString.Length - 17));

                    loggingString =
                        string.Format("ModifyPasscode(\"{0}\",\"{1}\",{2},{3});",
                            RPCBase.RemoveQuotes(parameters[0]),
                            new string('*', RPCBase.RemoveQuotes(parameters[1]).Length),
                            RPCBase.RemoveQuotes(parameters[2]),
                            RPCBase.RemoveQuotes(parameters[3]));
                }

                // Both flags are set before sending, so even an immediate reply sees them; they
                // are cleared after the wait whatever its outcome, including before either
                // exception is thrown.
                m_PasscodeRequestInProgress = command.StartsWith("GetUserPasscodes") ||
                                                command.StartsWith("GetAllUserPasscodes") ||
                                                command.StartsWith("GetModifiedPasscodes");

                m_RPCProgressExpected = command.StartsWith("ExecuteRPCFile") ||
                                        command.StartsWith("ExportAsXMLFile");

                List<byte> loggingData = new List<byte>(0);

                loggingData.AddRange(Encoding.UTF8.GetBytes(loggingString));
                loggingData.Add(0);

                // Only the masked text goes to the session log; the real bytes in data are what
                // get sent, with loggingData passed to the base Send beside them.
                SessionLogger.LogSend(loggingString);

                Send((ushort)commandType, data.ToArray(), loggingData.ToArray());

                // The watchdog starts only after the send call has returned.
                m_Watchdog.Change(m_Timeout, System.Threading.Timeout.Infinite);

                int index = WaitHandle.WaitAny(waitHandles);

                m_PasscodeRequestInProgress = false;

                m_RPCProgressExpected = false;

                if (index == 1) //Timeout
                {
                    throw new TimeoutException(m_ResourceManager.GetString("OperationTimeoutError"));
                }
                else if (index == 2) //Stop
                {
                    // A stop request reaches the caller as a ThreadInterruptedException, while a
                    // timeout arrives as a TimeoutException.
                    throw new ThreadInterruptedException();
                }
            }

            return m_Response.ToString();
        }

        /// <summary>
        /// Commands sent without an explicit type go out as RPCCommand.
        /// </summary>
        protected string Send(string command)
        {
            return Send(command, CommandTypes.RPCCommand);
        }
        
        #endregion

        #region Events

        /// <summary>
        /// Read from the first data byte of a DatabaseLogin packet.
        /// </summary>
        public enum DatabaseLoginTypes : byte
        {
            NotSuccessful = 0x00, //Login not successful
            Successful = 0x01
        }

        public delegate void DatabaseLoginReceivedHandler(object sender, DatabaseLoginReceivedEventArgs e);

        private DatabaseLoginReceivedHandler DatabaseLoginReceivedEvent;

        /// <summary>
        /// Lock-free subscription: the code reads the current delegate, builds the combined one,
        /// and swaps it in with CompareExchange, retrying if another thread changed the field in
        /// the meantime.
        /// </summary>
        public event DatabaseLoginReceivedHandler DatabaseLoginReceived
        {
            add
            {
                DatabaseLoginReceivedHandler handler = DatabaseLoginReceivedEvent;

                DatabaseLoginReceivedHandler comparand;

                do
                {
                    comparand = handler;

                    DatabaseLoginReceivedHandler newHandler = (DatabaseLoginReceivedHandler)Delegate.Combine(comparand, value);

                    handler = System.Threading.Interlocked.CompareExchange(ref DatabaseLoginReceivedEvent, newHandler, comparand);
                }
                while (handler != comparand);
            }
            
            remove
            {
                DatabaseLoginReceivedHandler handler = DatabaseLoginReceivedEvent;

                DatabaseLoginReceivedHandler comparand;

                do
                {
                    comparand = handler;

                    DatabaseLoginReceivedHandler newHandler = (DatabaseLoginReceivedHandler)Delegate.Remove(comparand, value);
                    
                    handler = System.Threading.Interlocked.CompareExchange(ref DatabaseLoginReceivedEvent, newHandler, comparand);
                }
                while (handler != comparand);
            }
        }

        public delegate void RPCProgressReceivedHandler(object sender, RPCProgressReceivedEventArgs e);

        private RPCProgressReceivedHandler RPCProgressReceivedEvent;

        /// <summary>
        /// Uses the same compare-and-swap loop as DatabaseLoginReceived, so concurrent add and
        /// remove calls never lose a handler.
        /// </summary>
        public event RPCProgressReceivedHandler RPCProgressReceived
        {
            add
            {
                RPCProgressReceivedHandler handler = RPCProgressReceivedEvent;

                RPCProgressReceivedHandler comparand;

                do
                {
                    comparand = handler;

                    RPCProgressReceivedHandler newHandler = (RPCProgressReceivedHandler)Delegate.Combine(comparand, value);

                    handler = System.Threading.Interlocked.CompareExchange(ref RPCProgressReceivedEvent, newHandler, comparand);
                }
                while (handler != comparand);
            }

            remove
            {
                RPCProgressReceivedHandler handler = RPCProgressReceivedEvent;

                RPCProgressReceivedHandler comparand;

                do
                {
                    comparand = handler;

                    RPCProgressReceivedHandler newHandler = (RPCProgressReceivedHandler)Delegate.Remove(comparand, value);
                    
                    handler = System.Threading.Interlocked.CompareExchange(ref RPCProgressReceivedEvent, newHandler, comparand);
                }
                while (handler != comparand);
            }
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Gets or sets the timeout in ms.
        /// </summary>
        public int Timeout
        {
            get
            {
                return m_Timeout;
            }

            // A new value applies from the next watchdog restart, which can fall in the middle of
            // a running request.
            set
            {
                m_Timeout = value;
            }
        }

        /// <summary>
        /// This call does not wait and does not start the watchdog; the outcome arrives later
        /// through DatabaseLoginReceived. The key and name are joined with no separator and share a
        /// single null terminator.
        /// </summary>
        public void DatabaseLogin(string randomKey, string rpsName)
        {
            List<byte> data = new List<byte>(0);

            data.AddRange(Encoding.UTF8.GetBytes(randomKey));
            data.AddRange(Encoding.UTF8.GetBytes(rpsName));
            data.Add(0);

            Send((ushort)CommandTypes.DatabaseLogin, data.ToArray());
        }

        /// <summary>
        /// Locks the database for the specified user.
        /// </summary>
        /// <param name="lockedBy">The user who locked the database, can be unique system name</param>
        /// <returns>
        /// <see cref="ResponseTypes">ResponseTypes</see>
        /// </returns>
        public ResponseTypes LockDatabase(string lockKey, string lockedBy)
        {
            return LockDatabase(lockKey, lockedBy, false);
        }

        /// <summary>
        /// Locks the database for the specified user.
        /// </summary>
        /// <param name="lockedBy">The user who locked the database, can be unique system name</param>
        /// <returns>
        /// <see cref="ResponseTypes">ResponseTypes</see>
        /// </returns>
        public ResponseTypes LockDatabase(string lockKey, string lockedBy, bool inhibitTransaction)
        {
            ResponseTypes status = ResponseTypes.Ok;

            // The remote lock is requested only when no local lock is recorded, and m_Locked
            // becomes true only on Ok.
            if (!m_Locked)
            {
                status = GetResponseType(Send(string.Format("LockDatabase({0});", inhibitTransaction ? "INHIBIT_TRANSACTION" : string.Empty)));

                m_Locked = (status == ResponseTypes.Ok);

                m_LockedBy = lockedBy;
                m_LockKey = lockKey;
            }
            else if (lockKey != m_LockKey)
            {
                status = ResponseTypes.DatabaseInUse;
            }

            return status;
        }

        /// <summary>
        /// Unlocks the database for the specified user.
        /// </summary>
        /// <param name="lockedBy">The user who locked the database, can be unique system name</param>
        /// <returns>
        /// <see cref="ResponseTypes">ResponseTypes</see>
        /// </returns>
        public ResponseTypes UnlockDatabase(string lockKey, string lockedBy)
        {
            ResponseTypes status = ResponseTypes.Ok;

            // Only the holder name recorded at lock time can unlock. Any other name, or no lock at
            // all, returns Ok without sending, which keeps an outer lock in place during nested
            // calls.
            if (m_Locked && lockedBy == m_LockedBy)
            {
                if (lockKey == m_LockKey)
                {
                    try
                    {
                        status = GetResponseType(Send("UnlockDatabase();"));
                    }
                    finally
                    {
                        // Running in finally, this clears the local lock record even when Send
                        // throws a timeout or stop exception.
                        m_Locked = false;

                        m_LockedBy = string.Empty;
                        m_LockKey = string.Empty;
                    }
                }
                else
                {
                    status = ResponseTypes.DatabaseInUse;
                }
            }

            return status;
        }

        /// <summary>
        /// Breaks the lock.
        /// </summary>
        /// <returns>
        /// <see cref="ResponseTypes">ResponseTypes</see>
        /// </returns>
        public ResponseTypes BreakLock()
        {
            // Sent whatever the local state is; the local record is cleared only when the reply is
            // Ok.
            ResponseTypes status = GetResponseType(Send("BreakLock();"));

            if (status == ResponseTypes.Ok)
            {
                m_Locked = false;

                m_LockedBy = string.Empty;
                m_LockKey = string.Empty;
            }

            return status;
        }
        
        public ResponseTypes PurgeDeleted()
        {
            return GetResponseType(Send("PurgeDeleted();"));
        }
        
        /// <summary>
        /// Updates the timestamp from the last modified field.
        /// </summary>
        public ResponseTypes UpdateLastModifiedTimestamp()
        {
            return GetResponseType(Send("UpdateLastModifiedTimestamp();"));
        }
        
        /// <summary>
        /// Gets the timestamp from the last modified field.
        /// </summary>
        public DateTime GetLastModifiedTimestamp()
        {
            DateTime timestamp = new DateTime(0);

            // If parsing fails, for example on an error status or the batch-mode "OK", timestamp
            // ends as DateTime.MinValue, the same value as new DateTime(0).
            DateTime.TryParse(RPCBase.RemoveQuotes(Send("GetLastModifiedTimestamp();")), out timestamp);

            return timestamp;
        }
        
        /// <summary>
        /// Updates the timestamp from the last Mobile Access App login.
        /// </summary>
        /// <returns><see cref="ResponseTypes">ResponseTypes</see></returns>
        public ResponseTypes UpdateLastMasterConnectTimestamp()
        {
            return GetResponseType(Send("UpdateLastMasterConnectTimestamp();"));
        }
        
        /// <summary>
        /// Gets the timestamp from the last Mobile Access App login.
        /// </summary>
        public DateTime GetLastMasterConnectTimestamp()
        {
            DateTime timestamp = new DateTime(0);

            DateTime.TryParse(RPCBase.RemoveQuotes(Send("GetLastMasterConnectTimestamp();")), out timestamp);

            return timestamp;
        }
        
        /// <summary>
        /// Exports the complete panel as RPC
        /// </summary>
        public string ExportAsRPC(string lockKey)
        {
            string rpcString = string.Empty;

            // If the caller already holds the lock with this key, this returns Ok without a
            // request. The unlock below then passes holder "ExportAsRPC", which does not match the
            // caller's holder name, so the caller's lock survives.
            ResponseTypes status = LockDatabase(lockKey, "ExportAsRPC");
                
            if (status == ResponseTypes.Ok)
            {
                // If this Send throws on timeout or stop, the unlock below still runs.
                try
                {
                    rpcString = Send("ExportAsRPC();");
                }
                finally
                {
                    UnlockDatabase(lockKey, "ExportAsRPC");
                }
            }

            return rpcString;
        }

        /// <summary>
        /// Exports the complete panel as XML
        /// </summary>
        public ResponseTypes ExportAsXMLFile(string filePath)
        {
            // The "ExportAsXMLFile" prefix turns on progress events inside Send for as long as
            // this request is waiting.
            return GetResponseType(Send(string.Format("ExportAsXMLFile(\"{0}\");", filePath)));
        }

        /// <summary>
        /// Executes the RPC File
        /// </summary>
        public ResponseTypes ExecuteRPCFile(string filePath)
        {
            // The "ExecuteRPCFile" prefix turns on progress events; each progress packet restarts
            // the watchdog while the file runs.
            return GetResponseType(Send(string.Format("ExecuteRPCFile(\"{0}\");", filePath)));
        }
        
        /// <summary>
        /// Executes the SQL Statement.
        /// </summary>
        public DataTable ExecuteSQLStatementComplex(string sqlCmd, string lockKey)
        {
            this.ExecuteSQLStatement(sqlCmd, lockKey);

            return new DataTable();
        }

        /// <summary>
        /// Executes the SQL Statement.
        /// </summary>
        public string ExecuteSQLStatement(string sqlCmd, string lockKey)
        {
            string result = string.Empty;

            ResponseTypes status = LockDatabase(lockKey, "ExecuteSQLStatement");

            if (status == ResponseTypes.Ok)
            {
                try
                {
                    // Sent as GenericCommand, and the full reply text, whether joined rows or a
                    // status word, is returned unparsed; an empty string means the lock was not
                    // obtained.
                    result = Send(string.Format("ExecuteSQLStatement(\"{0}\");", sqlCmd), CommandTypes.GenericCommand);
                }
                finally
                {
                    UnlockDatabase(lockKey, "ExecuteSQLStatement");
                }
            }

            return result;
        }

        /// <summary>
        /// Executes the SQL File
        /// </summary>
        public ResponseTypes ExecuteSQLFile(string filePath)
        {
            // Unlike ExecuteSQLStatement, this takes no lock before sending.
            return GetResponseType(Send(string.Format("ExecuteSQLFile(\"{0}\");", filePath), CommandTypes.GenericCommand));
        }
        
        #endregion
    }

    /// <summary>
    /// Carries the login result byte, already cast to DatabaseLoginTypes, to DatabaseLoginReceived
    /// subscribers.
    /// </summary>
    public class DatabaseLoginReceivedEventArgs : EventArgs
    {
        private DatabaseSocket.DatabaseLoginTypes m_LoginType;

        public DatabaseLoginReceivedEventArgs(DatabaseSocket.DatabaseLoginTypes loginType)
        {
            m_LoginType = loginType;
        }

        public DatabaseSocket.DatabaseLoginTypes LoginType
        {
            get
            {
                return m_LoginType;
            }
        }
    }

    /// <summary>
    /// Holds one progress report: current and total line counts decoded from an 8-byte RPCProgress
    /// packet.
    /// </summary>
    public class RPCProgressReceivedEventArgs : System.EventArgs
    {
        private int m_CurrentLine;
        private int m_TotalLines;

        public RPCProgressReceivedEventArgs(int currentLine, int totalLines)
        {
            m_CurrentLine = currentLine;
            m_TotalLines = totalLines;
        }

        public int CurrentLine
        {
            get
            {
                return m_CurrentLine;
            }
        }

        public int TotalLines
        {
            get
            {
                return m_TotalLines;
            }
        }
    }
}
