using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Defines the AreaActionCount.
    /// </summary>
    [Serializable]
    public class AreaActionCount : RPCBase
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
        /// Defines the m_DisarmCount.
        /// </summary>
        private int m_DisarmCount;

        /// <summary>
        /// Defines the m_WasDeleted.
        /// </summary>
        private bool m_WasDeleted;

        /// <summary>
        /// Gets or sets the Guid.
        /// </summary>
        public Guid Guid
        {
            // The record stores both its own id and the user id as DRUID strings; the Guid
            // properties convert them on each access.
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
        public string AreaSiid { get => m_AreaSiid;
            set => m_AreaSiid = value;
        }

        /// <summary>
        /// Gets or sets the DisarmCount.
        /// </summary>
        public Int32 DisarmCount { get => m_DisarmCount;
            set => m_DisarmCount = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether WasDeleted.
        /// </summary>
        [ReadOnly( true )]
        public bool WasDeleted { get => m_WasDeleted;
            set => m_WasDeleted = value;
        }

        /// <summary>
        /// Sets the parameters of the <i>AreaActionCount</i> using a string-representation.
        /// </summary>
        /// <param name="value">The String which contains the encoded representation.</param>
        public void FromString( String value )
        {
            // Order is id, user id, area SIID, disarm count, deleted flag.
            String[] items = GetParameters(value);
            
            if (items.Length > 0)
                m_DRUID = RemoveQuotes(items[0]);
            if (items.Length > 1)
                m_UserDRUID = RemoveQuotes(items[1]);
            if (items.Length > 2)
                m_AreaSiid = RemoveQuotes(items[2]);
            if (items.Length > 3)
                Int32.TryParse(RemoveQuotes(items[3]), out m_DisarmCount);
            if (items.Length > 4)
                bool.TryParse(RemoveQuotes(items[4]), out m_WasDeleted);
        }

        /// <summary>
        /// Returns the string representation of this <i>AreaActionCount</i>.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ToString( false );
        }

        /// <summary>
        /// Returns the string representation of this <i>AreaActionCount</i>.
        /// </summary>
        /// <param name="useDRUID"></param>
        /// <returns></returns>
        public string ToString( bool useDRUID )
        {
            // The disarm count is written without quotes and the deleted flag is left out. Both
            // ids follow the same format choice.
            return useDRUID ? 
                $"\"{m_DRUID}\",\"{m_UserDRUID}\",\"{m_AreaSiid}\",{m_DisarmCount}" :
                $"\"{Guid}\",\"{UserGuid}\",\"{m_AreaSiid}\",{m_DisarmCount}";
        }
    }
}
