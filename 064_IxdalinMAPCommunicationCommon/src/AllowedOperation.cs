/*
 * Holds one permission record with its list of operation IDs and converts it to and from RPCBase's
 * comma-separated text. The identifier is kept as base64 DRUID text and converted through the Guid
 * property. The operation IDs travel as one quoted comma list, which GetParameters keeps whole
 * because commas inside quotes do not split it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    [Serializable] 
    public class AllowedOperation : RPCBase
    {
        private String m_DRUID;
        private String m_PermissionName;
        /// <summary>
        /// Starts empty and is only appended to by FromString; the setter replaces the whole list.
        /// </summary>
        private List<int> m_OperationIds = new List<int>();
        
        private bool m_WasDeleted;

        public Guid Guid
        {
            get { return Base64Encoder.ConvertBase64ToGuid( m_DRUID ); }
            set { m_DRUID = Base64Encoder.ConvertGuidToBase64( value ); }
        }
                
        public string PermissionName
        {
            get { return m_PermissionName; }
            set { m_PermissionName = value; }
        }

        public List<int> OperationIds
        {
            get { return m_OperationIds; }
            set { m_OperationIds = value; }
        }

        [ReadOnly( true )]
        public bool WasDeleted
        {
            get { return m_WasDeleted; }
            set { m_WasDeleted = value; }
        }

        /// <summary>
        /// Sets the parameters of the <i>AllowedOperation</i> using a string-representation.
        /// </summary>
        /// <param name="value">The String which contains the encoded representation.</param>
        public void FromString( String value )
        {
            String[] items = GetParameters(value);
            
            if (items.Length > 0)
                m_DRUID = RemoveQuotes(items[0]);
            if (items.Length > 1)
                m_PermissionName = RemoveQuotes(items[1]);
            if (items.Length > 2)
            {
                // Example: item "\"3,x,7\"" becomes 3,x,7 and splits into three parts; 3 and 7 are
                // added and x is skipped. An empty item gives one empty part, which adds nothing.
                String l_OperationIdsCSV = RemoveQuotes(items[2]);
                String[] opids = l_OperationIdsCSV.Split(new [] {','});
                foreach (string opid in opids)
                {
                    int opinteger = 0;
                    // IDs are appended without clearing the list first, so a second FromString
                    // call adds to the IDs already held, duplicates included.
                    if (Int32.TryParse(opid, out opinteger))
                        this.m_OperationIds.Add(opinteger);
                }
            }
            if (items.Length > 3)
                bool.TryParse(RemoveQuotes(items[3]), out m_WasDeleted);
        }

        /// <summary>
        /// Returns the string representation of this <i>AllowedOperation</i>.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ToString( false );
        }

        /// <summary>
        /// Returns the string representation of this <i>AllowedOperation</i>.
        /// </summary>
        /// <param name="useDRUID"></param>
        /// <returns></returns>
        public string ToString( bool useDRUID )
        {
            StringBuilder sb = new StringBuilder();
            foreach (int opid in m_OperationIds)
            {
                // A comma goes before every ID but the first, since each append leaves the builder
                // non-empty; IDs [3, 7] give 3,7.
                if (sb.Length > 0)
                {
                    sb.Append(",");
                }
                sb.AppendFormat("{0}", opid);
            }
            // The ID list is quoted so that it reads back as a single item; WasDeleted is not
            // written.
            return String.Format("\"{0}\",\"{1}\",\"{2}\"",
                useDRUID ? m_DRUID : Guid.ToString(),
                m_PermissionName,
                sb.ToString()
                );
        }
    }
}
