/*
 * Holds serializable data passed around a connection. CommEventArgs wraps a raw byte payload, and
 * ConnectionInfo collects the host, the ports per socket type, credentials, a fingerprint and an
 * SSH port.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.MAP.Communication.Common
{
    [Serializable]
    public class CommEventArgs : EventArgs
    {
        private byte[] m_Data;


        public CommEventArgs(byte[] data)
        {
            m_Data = data;
        }

        public byte[] Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }
    }

    [Serializable]
    public class ConnectionInfo
    {
        private string m_Hostname;

        public string Hostname
        {
            get { return m_Hostname; }
            set { m_Hostname = value; }
        }

        private Dictionary<SocketTypes, Int32> m_Ports = new Dictionary<SocketTypes, Int32>();

        /// <summary>
        /// Returns 0 for a socket type that has no port set, because TryGetValue leaves the out
        /// value at its default on a miss.
        /// </summary>
        public Int32 GetPort(SocketTypes socketType)
        {
            Int32 nPort = 0;

            m_Ports.TryGetValue(socketType, out nPort);

            return nPort;
        }

        public void SetPort(SocketTypes socketType, Int32 value)
        {
            // Removing first lets a second call for the same socket type replace its port, where
            // Add alone would throw on the duplicate key.
            m_Ports.Remove(socketType);
            m_Ports.Add(socketType, value);
        }

        private String m_UserID;

        public String UserID
        {
            get { return m_UserID; }
            set { m_UserID = value; }
        }

        private String m_Passcode;

        public String Passcode
        {
            get { return m_Passcode; }
            set { m_Passcode = value; }
        }

        private String m_FingerPrint;

        public String FingerPrint
        {
            get { return m_FingerPrint; }
            set { m_FingerPrint = value; }
        }

        /// <summary>
        /// Defaults to 22 until a value is set.
        /// </summary>
        private Int32 m_SshPort = 22;

        public Int32 SshPort
        {
            get { return m_SshPort; }
            set { m_SshPort = value; }
        }
    }
}
