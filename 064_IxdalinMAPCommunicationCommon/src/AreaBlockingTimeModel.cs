using System;
using System.ComponentModel;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
	/// <summary>
	/// Defines the AreaBlockingTimeModel.
	/// </summary>
	[Serializable]
	public class AreaBlockingTimeModel : RPCBase
	{
		/// <summary>
		/// Defines the m_DRUID.
		/// </summary>
		private string m_DRUID;

		/// <summary>
		/// Defines the m_AreaSiid.
		/// </summary>
		private string m_AreaSiid;

		/// <summary>
		/// Defines the m_TimeModelDRUID.
		/// </summary>
		private string m_TimeModelDRUID;

		/// <summary>
		/// Defines the m_WasDeleted.
		/// </summary>
		private bool m_WasDeleted;

		/// <summary>
		/// Gets or sets the Guid.
		/// </summary>
		public Guid Guid {
			// The Guid is converted from the stored DRUID on every read.
			get => Base64Encoder.ConvertBase64ToGuid( m_DRUID );
			set => m_DRUID = Base64Encoder.ConvertGuidToBase64( value );
		}

		/// <summary>
		/// Gets or sets the AreaSiid.
		/// </summary>
		public string AreaSiid { get => m_AreaSiid;
			set => m_AreaSiid = value;
		}

		/// <summary>
		/// Gets or sets the TimeModelGuid.
		/// </summary>
		public Guid TimeModelGuid {
			get => Base64Encoder.ConvertBase64ToGuid( m_TimeModelDRUID );
			set => m_TimeModelDRUID = Base64Encoder.ConvertGuidToBase64( value );
		}

		/// <summary>
		/// Gets or sets a value indicating whether WasDeleted.
		/// </summary>
		[ReadOnly( true )]
		public bool WasDeleted { get => m_WasDeleted;
			set => m_WasDeleted = value;
		}

		/// <summary>
		/// Sets the parameters of the <i>AreaBlockingTimeModel</i> using a string-representation.
		/// </summary>
		/// <param name="value">The String which contains the encoded representation.</param>
		public void FromString( string value )
		{
			// Order is id, area SIID, time model id, deleted flag.
			string[] items = GetParameters(value);

			if (items.Length > 0)
                m_DRUID = RemoveQuotes(items[0]);
            if (items.Length > 1)
                m_AreaSiid = RemoveQuotes(items[1]);
            if (items.Length > 2)
                m_TimeModelDRUID = RemoveQuotes(items[2]);
            if (items.Length > 3)
                bool.TryParse(RemoveQuotes(items[3]), out m_WasDeleted);
        }

		/// <summary>
		/// Returns the string representation of this <i>AreaBlockingTimeModel</i>.
		/// </summary>
		/// <returns>A <see cref="string"/>.</returns>
		public override string ToString()
		{
			return ToString( false );
		}

		/// <summary>
		/// Returns the string representation of this <i>AreaBlockingTimeModel</i>.
		/// </summary>
		/// <param name="useDRUID">The useDRUID<see cref="bool"/>.</param>
		/// <returns>The <see cref="string"/>.</returns>
		public string ToString( bool useDRUID )
		{
			// useDRUID switches both the record id and the time model id together, so the output
			// never mixes the two formats.
			return $"\"{(useDRUID ? m_DRUID : Guid.ToString())}\",\"{m_AreaSiid}\",\"{(useDRUID ? m_TimeModelDRUID : TimeModelGuid.ToString())}\"";
		}
	}
}
