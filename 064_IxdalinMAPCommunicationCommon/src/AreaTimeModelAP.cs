using System;
using System.ComponentModel;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Defines the AreaTimeModelAP.
    /// </summary>
    [Serializable]
    public class AreaTimeModelAP : RPCBase
    {
        /// <summary>
        /// Defines the m_AccessProfileDRUID.
        /// </summary>
        private string m_AccessProfileDRUID;

        /// <summary>
        /// Defines the m_AreaTimeModelDRUID.
        /// </summary>
        private string m_AreaTimeModelDRUID;

        /// <summary>
        /// Defines the m_WasDeleted.
        /// </summary>
        private bool m_WasDeleted;

        /// <summary>
        /// Gets or sets the AccessProfileGuid.
        /// </summary>
        public Guid AccessProfileGuid
        {
            // This pair links an access profile to an area time model. The order of the two ids on
            // the wire varies, so callers must choose it.
            get => Base64Encoder.ConvertBase64ToGuid( m_AccessProfileDRUID );
            set => m_AccessProfileDRUID = Base64Encoder.ConvertGuidToBase64( value );
        }

        /// <summary>
        /// Gets or sets the AreaTimeModelGuid.
        /// </summary>
        public Guid AreaTimeModelGuid
        {
            get => Base64Encoder.ConvertBase64ToGuid( m_AreaTimeModelDRUID );
            set => m_AreaTimeModelDRUID = Base64Encoder.ConvertGuidToBase64( value );
        }

        /// <summary>
        /// Gets or sets a value indicating whether WasDeleted.
        /// </summary>
        [ReadOnly( true )]
        public bool WasDeleted { get => m_WasDeleted;
            set => m_WasDeleted = value;
        }

        /// <summary>
        /// Sets the parameters of the <i>AreaTimeModelAP</i> using a string-representation.
        /// </summary>
        /// <param name="value">The String which contains the encoded representation.</param>
        public void FromString( string value )
        {
            // With one argument, the access profile id is read from the first position.
            FromString( value, true );
        }

        /// <summary>
        /// Sets the parameters of the <i>AreaTimeModelAP</i> using a string-representation.
        /// </summary>
        /// <param name="value">The String which contains the encoded representation.</param>
        /// <param name="accessProfileFirst">True, if the first GUID is the access profile, False, if that position contains the area time model.</param>
        public void FromString( string value, bool accessProfileFirst )
        {
            string[] items = GetParameters(value);
            
            // Only the first two positions swap; the deleted flag is always third.
            if (accessProfileFirst)
            {
                if (items.Length > 0)
                    m_AccessProfileDRUID = RemoveQuotes(items[0]);
                if (items.Length > 1)
                    m_AreaTimeModelDRUID = RemoveQuotes(items[1]);
            }
            else
            {
                if (items.Length > 0)
                    m_AreaTimeModelDRUID = RemoveQuotes(items[0]);
                if (items.Length > 1)
                    m_AccessProfileDRUID = RemoveQuotes(items[1]);
            }
            if (items.Length > 2)
                bool.TryParse(RemoveQuotes(items[2]), out m_WasDeleted);
        }

        /// <summary>
        /// Returns the string representation of this <i>AreaTimeModelAP</i>.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The default writes the access profile first but as Guid strings. That is the order
            // FromString(value) expects, though not the DRUID form it stores.
            return ToString( true, false );
        }

        /// <summary>
        /// Returns the string representation of this <i>AreaTimeModelAP</i>.
        /// </summary>
        /// <param name="accessProfileFirst">True, if the AccessProfile will be the first GUID, false otherwise.</param>
        /// <param name="useDRUID">When true, indicates that this instance uses the DRUID representation for the GUID values, otherwise the GUID string representation is used.</param>
        /// <returns></returns>
        public string ToString( bool accessProfileFirst, bool useDRUID )
        {
            // The outer choice sets the order and the inner one sets the id format. The deleted
            // flag is never written.
            return accessProfileFirst ?
                useDRUID ?
                    $"\"{m_AccessProfileDRUID}\",\"{m_AreaTimeModelDRUID}\"" :
                    $"\"{AccessProfileGuid}\",\"{AreaTimeModelGuid}\"" :

                useDRUID ?
                    $"\"{m_AreaTimeModelDRUID}\",\"{m_AccessProfileDRUID}\"" :
                    $"\"{AreaTimeModelGuid}\",\"{AccessProfileGuid}\"";
        }
    }
}
