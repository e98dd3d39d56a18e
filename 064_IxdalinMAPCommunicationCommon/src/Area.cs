using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// This is an area reference made of a DRUID and a SIID, plus a deleted flag that is read but
    /// never written.
    /// </summary>
    [Serializable]
    public class Area : RPCBase
    {
        private String m_DRUID;
        private String m_AreaSiid;
        private bool m_WasDeleted;

        public Guid Guid
        {
            get { return Base64Encoder.ConvertBase64ToGuid( m_DRUID ); }
            set { m_DRUID = Base64Encoder.ConvertGuidToBase64( value ); }
        }
                
        public string AreaSiid
        {
            get { return m_AreaSiid; }
            set { m_AreaSiid = value; }
        }

        [ReadOnly( true )]
        public bool WasDeleted { get => m_WasDeleted;
            set => m_WasDeleted = value;
        }

        /// <summary>
        /// Sets the parameters of the <i>Area</i> using a string-representation.
        /// </summary>
        /// <param name="value">The String which contains the encoded representation.</param>
        public void FromString( String value )
        {
			// Fields for missing items keep their previous values.
			String[] items = GetParameters(value);

			if (items.Length > 0)
                m_DRUID = RemoveQuotes(items[0]);
            if (items.Length > 1)
                m_AreaSiid = RemoveQuotes(items[1]);
            if (items.Length > 2)
                bool.TryParse(RemoveQuotes(items[2]), out m_WasDeleted);
        }

        /// <summary>
        /// Returns the string representation of this <i>Area</i>.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ToString( false );
        }

        /// <summary>
        /// Returns the string representation of this <i>Area</i>.
        /// </summary>
        /// <param name="useDRUID"></param>
        /// <returns></returns>
        public string ToString( bool useDRUID )
        {
            // Only the id and the SIID are written; WasDeleted is not part of the output.
            return String.Format("\"{0}\",\"{1}\"",
                useDRUID ? m_DRUID : Guid.ToString(),
                m_AreaSiid
                );
        }
    }
}
