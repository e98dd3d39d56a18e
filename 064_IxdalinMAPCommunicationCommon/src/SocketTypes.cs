using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// This enumeration is used to reference an enumerated connected socket type by the
    /// MHAPI client. Length = 1 byte.
    /// </summary>
    [Serializable]
    public enum SocketTypes : byte
    {
        /// <summary>
        /// This value identifies the real time connection.
        /// </summary>
        RealTime = 0x00,
        /// <summary>
        /// This value identifies the user database connection.
        /// </summary>
        UserDB = 0x01,
        /// <summary>
        /// This value identifies the history database connection.
        /// </summary>
        HistoryDB = 0x02,
        /// <summary>
        /// This value identifies the language database connection.
        /// </summary>
        LanguageDB = 0x03,
        /// <summary>
        /// This value identifies the reporting format database connection.
        /// </summary>
        ReportingFormatDB = 0x04,
        /// <summary>
        /// This value identifies the discovery connection.
        /// </summary>
        Discovery = 0x05, // This should be the last. It is assumed to be of value devision by 1

        // The same sockets under the names the protocol client (Connection, DatabaseConnectionProtocol),
        // the gateway and the object model use for them.
        REALTIME = RealTime,
        USER_DATABASE = UserDB,
        HISTORY_DATABASE = HistoryDB,
        LANGUAGE_DATABASE = LanguageDB,
        REPORTING_FORMAT_DATABASE = ReportingFormatDB,
        DISCOVERY = Discovery,
        User = UserDB,
        History = HistoryDB,
        Language = LanguageDB,
        ReportingFormat = ReportingFormatDB,
        UserDatabase = UserDB,
        RealtimeSocket = RealTime,
        UserdatabaseSocket = UserDB,

        // Ports a connection record carries beside the panel sockets above; the protocol client
        // opens none of them.
        Video = 0x06,
        SecondaryVideo = 0x07,
        ContactId = 0x08,
        ConfigFile = 0x09,
        Command = 0x0A,
    }
}
