using System;

namespace Ixdalin.MAP.Communication.Common
{
   /// <summary>
   /// Custom event args holding MD5 Summation response
   /// </summary>
    [Serializable()]
    public class MD5SumReceivedEventArgs : EventArgs
    {
        private CommandTypes m_RequestType;
        /// <summary>
        /// The array is held by reference; the Hash getter returns that same array, so callers can
        /// modify it.
        /// </summary>
        private byte[] m_Hash;
        /// <summary>
       /// Constructor initializing all fields
       /// </summary>
       /// <param name="requestType">Request type</param>
       /// <param name="hash">MD5 checksum</param>
        public MD5SumReceivedEventArgs(CommandTypes requestType, byte[] hash)
        {
            m_RequestType = requestType;
            m_Hash = hash;
        }

       /// <summary>
       /// Gets request type
       /// </summary>
        public CommandTypes RequestType
        {
            get { return m_RequestType; }
        }
        /// <summary>
        /// Gets HashKey
        /// </summary>
        public byte[] Hash
        {
            get { return m_Hash; }
        }
    }
}
