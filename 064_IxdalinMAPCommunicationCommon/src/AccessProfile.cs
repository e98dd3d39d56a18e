/*
 * Holds one access profile record and converts it to and from the comma-separated text that
 * RPCBase splits. The identifier is kept as base64 DRUID text and turned into a Guid only through
 * the Guid property. FromString fills fields by position, and ToString writes identifier, name and
 * level but not the deleted flag.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    [Serializable] 
    public class AccessProfile : RPCBase
    {
        /// <summary>
        /// Base64 text of the identifier, kept as received; the Guid property converts it on every
        /// get and set.
        /// </summary>
        private String m_DRUID;
        private String m_AccessProfileName;
        private int m_AccessProfileLevel;
        private bool m_WasDeleted;

        public Guid Guid
        {
            get { return Base64Encoder.ConvertBase64ToGuid( m_DRUID ); }
            set { m_DRUID = Base64Encoder.ConvertGuidToBase64( value ); }
        }
                
        public string AccessProfileName
        {
            get { return m_AccessProfileName; }
            set { m_AccessProfileName = value; }
        }

        public Int32 AccessProfileLevel
        {
            get { return m_AccessProfileLevel; }
            set { m_AccessProfileLevel = value; }
        }

        [ReadOnly( true )]
        public bool WasDeleted
        {
            get { return m_WasDeleted; }
            set { m_WasDeleted = value; }
        }

        /// <summary>
        /// Sets the parameters of the <i>AccessProile</i> using a string-representation.
        /// </summary>
        /// <param name="value">The String which contains the encoded representation.</param>
        public void FromString( String value )
        {
            // Quoted items keep their quotes, hence RemoveQuotes. Example: "\"X\",\"Admins\",5"
            // sets DRUID X, name Admins and level 5, and the deleted flag stays as it was.
            String[] items = GetParameters(value);
            
            if (items.Length > 0)
                m_DRUID = RemoveQuotes(items[0]);
            if (items.Length > 1)
                m_AccessProfileName = RemoveQuotes(items[1]);
            if (items.Length > 2)
                Int32.TryParse(RemoveQuotes(items[2]), out m_AccessProfileLevel);
            if (items.Length > 3)
                bool.TryParse(RemoveQuotes(items[3]), out m_WasDeleted);
        }

        /// <summary>
        /// Returns the string representation of this <i>AccessProfile</i>.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ToString( false );
        }

        /// <summary>
        /// Returns the string representation of this <i>AccessProfile</i>.
        /// </summary>
        /// <param name="useDRUID"></param>
        /// <returns></returns>
        public string ToString( bool useDRUID )
        {
            // Without useDRUID the Guid's standard hyphenated form is written; the level is left
            // unquoted.
            return String.Format("\"{0}\",\"{1}\",{2}",
                useDRUID ? m_DRUID : Guid.ToString(),
                m_AccessProfileName,
                m_AccessProfileLevel
                );
        }
    }
}
