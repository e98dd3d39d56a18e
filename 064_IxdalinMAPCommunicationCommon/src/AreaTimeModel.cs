using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Defines the AreaTimeModel.
    /// </summary>
    [Serializable]
    public class AreaTimeModel : RPCBase
    {
        /// <summary>
        /// Defines the m_DRUID.
        /// </summary>
        private string m_DRUID;

        /// <summary>
        /// Defines the m_AreaTimeModelName.
        /// </summary>
        private string m_AreaTimeModelName;

        /// <summary>
        /// Defines the m_TimeModelDRUID.
        /// </summary>
        private string m_TimeModelDRUID;

        /// <summary>
        /// Defines the m_AlwaysAllowedPermissionDRUID.
        /// </summary>
        private string m_AlwaysAllowedPermissionDRUID;

        /// <summary>
        /// Defines the m_RestrictedByAreaPermissionDRUID.
        /// </summary>
        private string m_RestrictedByAreaPermissionDRUID;

        /// <summary>
        /// Defines the m_RestrictedByTimePermissionDRUID.
        /// </summary>
        private string m_RestrictedByTimePermissionDRUID;

        /// <summary>
        /// Defines the m_RestrictedByAreaAndTimePermissionDRUID.
        /// </summary>
        private string m_RestrictedByAreaAndTimePermissionDRUID;

        /// <summary>
        /// Defines the m_WasDeleted.
        /// </summary>
        private bool m_WasDeleted;

        /// <summary>
        /// Gets or sets the Guid.
        /// </summary>
        public Guid Guid { get => Base64Encoder.ConvertBase64ToGuid( m_DRUID );
            // Seven fields follow: id, name, time model id and four permission ids, each stored as
            // DRUID text.
            set => m_DRUID = Base64Encoder.ConvertGuidToBase64( value );
        }

        /// <summary>
        /// Gets or sets the AreaTimeModelName.
        /// </summary>
        public string AreaTimeModelName { get => m_AreaTimeModelName;
            set => m_AreaTimeModelName = value;
        }

        /// <summary>
        /// Gets or sets the TimeModelGuid.
        /// </summary>
        public Guid TimeModelGuid {
            get => Base64Encoder.ConvertBase64ToGuid( m_TimeModelDRUID );
            set => m_TimeModelDRUID = Base64Encoder.ConvertGuidToBase64( value );
        }

        /// <summary>
        /// Gets or sets the AlwaysAllowedPermissionGuid.
        /// </summary>
        public Guid AlwaysAllowedPermissionGuid {
            get => Base64Encoder.ConvertBase64ToGuid( m_AlwaysAllowedPermissionDRUID );
            set => m_AlwaysAllowedPermissionDRUID = Base64Encoder.ConvertGuidToBase64( value );
        }

        /// <summary>
        /// Gets or sets the RestrictedByAreaPermissionGuid.
        /// </summary>
        public Guid RestrictedByAreaPermissionGuid {
            get => Base64Encoder.ConvertBase64ToGuid( m_RestrictedByAreaPermissionDRUID );
            set => m_RestrictedByAreaPermissionDRUID = Base64Encoder.ConvertGuidToBase64( value );
        }

        /// <summary>
        /// Gets or sets the RestrictedByTimePermissionGuid.
        /// </summary>
        public Guid RestrictedByTimePermissionGuid {
            get => Base64Encoder.ConvertBase64ToGuid( m_RestrictedByTimePermissionDRUID );
            set => m_RestrictedByTimePermissionDRUID = Base64Encoder.ConvertGuidToBase64( value );
        }

        /// <summary>
        /// Gets or sets the RestrictedByAreaAndTimePermissionGuid.
        /// </summary>
        public Guid RestrictedByAreaAndTimePermissionGuid {
            get => Base64Encoder.ConvertBase64ToGuid( m_RestrictedByAreaAndTimePermissionDRUID );
            set => m_RestrictedByAreaAndTimePermissionDRUID = Base64Encoder.ConvertGuidToBase64( value );
        }

        /// <summary>
        /// Gets or sets a value indicating whether WasDeleted.
        /// </summary>
        [ReadOnly( true )]
        public bool WasDeleted { get => m_WasDeleted;
            set => m_WasDeleted = value;
        }

        /// <summary>
        /// Sets the parameters of the <i>AreaTimeModel</i> using a string-representation.
        /// </summary>
        /// <param name="value">The <see cref="string"/>  value.</param>
        public void FromString( string value )
        {
            // Position gives meaning: items three to six are the always allowed, area, time and
            // area-and-time permission ids, in that order.
            string[] items = GetParameters(value);
            
            if (items.Length > 0)
                m_DRUID = RemoveQuotes(items[0]);
            if (items.Length > 1)
                m_AreaTimeModelName = RemoveQuotes(items[1]);
            if (items.Length > 2)
                m_TimeModelDRUID = RemoveQuotes( items[2] );
            if (items.Length > 3)
                m_AlwaysAllowedPermissionDRUID = RemoveQuotes(items[3]);
            if (items.Length > 4)
                m_RestrictedByAreaPermissionDRUID = RemoveQuotes(items[4]);
            if (items.Length > 5)
                m_RestrictedByTimePermissionDRUID = RemoveQuotes(items[5]);
            if (items.Length > 6)
                m_RestrictedByAreaAndTimePermissionDRUID = RemoveQuotes(items[6]);
            if (items.Length > 7)
                bool.TryParse(RemoveQuotes(items[7]), out m_WasDeleted);
        }

        /// <summary>
        /// Returns the string representation of this <i>AreaTimeModel</i>.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ToString( false );
        }

        /// <summary>
        /// Returns the string representation of this <i>AreaTimeModel</i>.
        /// </summary>
        /// <param name="useDRUID">The<see cref="bool"/>.</param>
        /// <returns></returns>
        public string ToString( bool useDRUID )
        {
            // useDRUID applies to all six ids at once; the name is written as is. The deleted flag
            // is left out of both forms.
            return useDRUID ? 
                $"\"{m_DRUID}\",\"{m_AreaTimeModelName}\",\"{m_TimeModelDRUID}\",\"{m_AlwaysAllowedPermissionDRUID}\",\"{m_RestrictedByAreaPermissionDRUID}\",\"{m_RestrictedByTimePermissionDRUID}\",\"{m_RestrictedByAreaAndTimePermissionDRUID}\"" :
                $"\"{Guid}\",\"{m_AreaTimeModelName}\",\"{TimeModelGuid}\",\"{AlwaysAllowedPermissionGuid}\",\"{RestrictedByAreaPermissionGuid}\",\"{RestrictedByTimePermissionGuid}\",\"{RestrictedByAreaAndTimePermissionGuid}\"";
        }
    }
}
