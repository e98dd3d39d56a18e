using System;

namespace Ixdalin.Utilities.Manifest
{
	/// <summary>
	/// Class containing the filename, checksum and timestamp of an entry in the manifest.
	/// </summary>
	public class ManifestData
	{
		private string m_FileName;
		private string m_Checksum;
		private DateTime m_Time;
		private bool m_IsVerified;
		private AgeTypes m_AgeType;

		#region Properties

		/// <summary>
		/// Get the  filename from the manifest
		/// </summary>
		public string Filename
		{
			get
			{
				return m_FileName;
			}
		}

		/// <summary>
		/// Get the file checksum from the manifest
		/// </summary>
		public string Checksum
		{
			get
			{
				return m_Checksum;
			}
			set
			{
				m_Checksum = value;
			}
		}

		/// <summary>
		/// Gets the timestamp from the manifest
		/// </summary>
		public DateTime Time
		{
			get
			{
				return m_Time;
			}
		}

		/// <summary>
		/// Gets or sets a flag indicating whether the file has been audited (Verify method has been called)
		/// </summary>
		public bool IsVerified
		{
			get
			{
				return m_IsVerified;
			}
			set
			{
				m_IsVerified = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of file age (older, newer, same)
		/// </summary>
		public AgeTypes AgeType
		{
			get
			{
				return m_AgeType;
			}
			set
			{
				m_AgeType = value;
			}
		}

		#endregion

		#region Constructors

		public ManifestData(string filename, string checksum, DateTime time)
		{
			m_FileName = filename;
			m_Checksum = checksum;
			// In a loaded manifest, Time holds whole seconds converted to local time.
			m_Time = time;
		}

		#endregion
	}
}
