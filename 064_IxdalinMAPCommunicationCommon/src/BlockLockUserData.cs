using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Defines the BlockLockUserData.
    /// </summary>
    [Serializable]
    public class BlockLockUserData : RPCBase
    {
        /// <summary>
        /// Defines the m_DRUID.
        /// </summary>
        private string m_DRUID;

        /// <summary>
        /// Defines the m_UserDRUID.
        /// </summary>
        private string m_UserDRUID;

        /// <summary>
        /// Defines the m_AreaSiid.
        /// </summary>
        private string m_AreaSiid;

        /// <summary>
        /// Defines the m_WasDeleted.
        /// </summary>
        private bool m_WasDeleted;

        /// <summary>
        /// Gets or sets the Guid.
        /// </summary>
        public Guid Guid
        {
            // This is a blocked-user record made of a record id, a user id and an area SIID, plus
            // a deleted flag on input only.
            get => Base64Encoder.ConvertBase64ToGuid( m_DRUID );
            set => m_DRUID = Base64Encoder.ConvertGuidToBase64( value );
        }

        /// <summary>
        /// Gets or sets the UserGuid.
        /// </summary>
        public Guid UserGuid
        {
            get => Base64Encoder.ConvertBase64ToGuid( m_UserDRUID );
            set => m_UserDRUID = Base64Encoder.ConvertGuidToBase64( value );
        }

        /// <summary>
        /// Gets or sets the AreaSiid.
        /// </summary>
        public string AreaSiid {
            get => m_AreaSiid;
            set => m_AreaSiid = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether WasDeleted.
        /// </summary>
        [ReadOnly( true )]
        public bool WasDeleted { get => m_WasDeleted;
            set => m_WasDeleted = value;
        }

        /// <summary>
        /// Sets the parameters of the <i>BlockLockUserData</i> using a string-representation.
        /// </summary>
        /// <param name="value">The String which contains the encoded representation.</param>
        public void FromString( string value )
        {
            // Order is id, user id, area SIID, deleted flag.
            string[] items = GetParameters(value);
            
            if (items.Length > 0)
                m_DRUID = RemoveQuotes(items[0]);
            if (items.Length > 1)
                m_UserDRUID = RemoveQuotes(items[1]);
            if (items.Length > 2)
                m_AreaSiid = RemoveQuotes(items[2]);
            if (items.Length > 3)
                bool.TryParse(RemoveQuotes(items[3]), out m_WasDeleted);
        }

        /// <summary>
        /// Returns the string representation of this <i>BlockLockUserData</i>.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ToString( false );
        }

        /// <summary>
        /// Returns the string representation of this <i>BlockLockUserData</i>.
        /// </summary>
        /// <param name="useDRUID"></param>
        /// <returns></returns>
        public string ToString( bool useDRUID )
        {
            // Both ids follow the same format choice; the SIID is always written as is.
            return useDRUID ?
                $"\"{m_DRUID}\",\"{m_UserDRUID}\",\"{m_AreaSiid}\"" :
                $"\"{Guid}\",\"{UserGuid}\",\"{m_AreaSiid}\"";
        }
    }
}
