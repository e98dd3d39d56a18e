/*
 * Holds a stream and two byte arrays for each read, plus event arguments that carry received bytes
 * and a logging flag.
 */
using System;
using System.IO;
using Ixdalin.MAP.Communication.Common;

namespace Ixdalin.MAP.Communication.Protocol
{
	internal class StateObject
	{	
		/// <summary>
		/// 32767 is the largest signed 16-bit value; each constructor call allocates both buffers
		/// at this length.
		/// </summary>
		internal const int  BUFFER_SIZE = 32767;

		#region cms
		private Stream	m_Stream;	
		private byte[]	m_Buffer;
		private byte[]  m_LogBuffer;
		#endregion

		#region Constructor
		public StateObject(Stream stream)
		{
			this.m_Stream = stream;
			// The two arrays are separate, so writing one leaves the other unchanged; the setters
			// may swap in arrays of any length.
			this.m_Buffer = new byte[BUFFER_SIZE];
			this.m_LogBuffer = new byte[BUFFER_SIZE];
		}
		#endregion

		#region Properties
		public Stream Stream
		{
			get{return m_Stream;}
		}		

		public byte[] Buffer
		{
			get { return m_Buffer; }
			set { m_Buffer = value; }
		}

		public byte[] LogBuffer
		{
			get { return m_LogBuffer; }
			set { m_LogBuffer = value; }
		}
		#endregion
	}

    internal class DataReceivedEventArgs : EventArgs
    {
        private byte[] m_Data;   
        /// <summary>
        /// Logging stays on unless AllowLogging is set false.
        /// </summary>
        private bool m_AllowLogging = true;

        public DataReceivedEventArgs(byte[] data)
        {
            this.m_Data = data;
        }

        public byte[] Data
        {
            get { return m_Data; }
        }

        public bool AllowLogging
        {
            get { return m_AllowLogging; }
            set { m_AllowLogging = value; }
        }
    }

}
