using System;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Defines the AreaTimeModelArea.
    /// </summary>
    [Serializable]
    public class AreaTimeModelArea : RPCBase
    {
        /// <summary>
        /// Defines the m_AreaTimeModelDRUID.
        /// </summary>
        private string m_AreaTimeModelDRUID;

        /// <summary>
        /// Defines the m_AreaSiid.
        /// </summary>
        private string m_AreaSiid;

        /// <summary>
        /// Gets or sets the AreaTimeModelGuid.
        /// </summary>
        public Guid AreaTimeModelGuid
        {
            // This record has no deleted flag, so it only links an area time model id to an area
            // SIID.
            get => Base64Encoder.ConvertBase64ToGuid( m_AreaTimeModelDRUID );
            set => m_AreaTimeModelDRUID = Base64Encoder.ConvertGuidToBase64( value );
        }

        public string AreaSiid { get => m_AreaSiid;
            set => m_AreaSiid = value;
        }

        /// <summary>
        /// Sets the parameters of the <i>AreaTimeModelArea</i> using a string-representation.
        /// </summary>
        /// <param name="value">The String which contains the encoded representation.</param>
        public void FromString( string value )
        {
            string[] items = GetParameters(value);

            // Fields for missing items keep their previous values.
            if (items.Length > 0)
                m_AreaTimeModelDRUID = RemoveQuotes( items[0] );
            if (items.Length > 1)
                m_AreaSiid = RemoveQuotes( items[1] );
        }

        /// <summary>
        /// Returns the string representation of this <i>AreaTimeModelArea</i>.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ToString( false );
        }

        /// <summary>
        /// Returns the string representation of this <i>AreaTimeModelArea</i>.
        /// </summary>
        /// <param name="useDRUID"></param>
        /// <returns></returns>
        public string ToString( bool useDRUID )
        {
            // By default the Guid string form is written, while FromString stores whatever form it
            // receives.
            return String.Format("\"{0}\",\"{1}\"",
                                useDRUID ? m_AreaTimeModelDRUID : AreaTimeModelGuid.ToString(), 
                                m_AreaSiid
                               );
        }
    }
}
