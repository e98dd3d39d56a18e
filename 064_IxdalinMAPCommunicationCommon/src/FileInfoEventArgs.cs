using System;

namespace Ixdalin.MAP.Communication.Common
{
	#region FileInfoEventArgs

	/// <summary>
	/// File info changed event args
	/// </summary>
	[Serializable]
	public class FileInfoEventArgs : EventArgs
	{
		#region fields

		/// <summary>
		/// Both values are set only in the constructor. The data array is stored by reference.
		/// </summary>
		private string m_FileName;
		private byte[] m_Data;

		#endregion

		#region constructors

		/// <summary>
		/// File info changed event args
		/// </summary>
		/// <param name="fileName">file name</param>
		/// <param name="data">file content</param>
		public FileInfoEventArgs( string fileName, byte[] data )
		{
			// Null values are accepted and passed through unchanged.
			m_FileName = fileName;
			m_Data = data;
		}

		#endregion

		#region properties

		/// <summary>
		/// return file name
		/// </summary>
		public string FileName
		{
			get { return m_FileName; }
		}

		/// <summary>
		/// return file content
		/// </summary>
		public byte[] Data
		{
			get { return m_Data; }
		}

		#endregion
	}
	#endregion
}
