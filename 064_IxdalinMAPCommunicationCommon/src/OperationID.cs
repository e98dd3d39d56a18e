using System;
using Ixdalin.MAP.Communication.Common;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Used to store lists of operation IDs with enabled flag
    /// </summary>
    [Serializable()]
    public class OperationID : RPCBase
    {
        #region Fields

        private int m_Id;
        private string m_Name;
        private bool m_Enabled;

        #endregion

        #region Properties

        /// <summary>
        /// Operation ID
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }
        /// <summary>
        /// Operation name
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        /// <summary>
        /// Flag to show entry is enabled in data base
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A non-numeric id gives 0, and an unparsable enabled flag gives false.
        /// </summary>
        public void FromString(string value)
        {
            string[] strlist = GetParameters(value);

            if (strlist.Length > 0) //Test for empty string
            {
                int.TryParse(RemoveQuotes(strlist[0]), out m_Id);
            }
            if (strlist.Length > 1) //Test for empty string
            {
                m_Name = RemoveQuotes(strlist[1]);
            }
            if (strlist.Length > 2) //Test for empty string
            {
                bool.TryParse(RemoveQuotes(strlist[2]), out m_Enabled);
            }
        }

        /// <summary>
        /// The following shows format of the attributes included in an operation ID history object
        /// Operation ID, Operation Name, "ENABLED (TRUE or FALSE)"
        /// </summary>
        public override string ToString()
        {
            // Enabled is written as unquoted TRUE or FALSE; bool.TryParse in FromString ignores
            // case, so it reads back.
            return string.Format("{0},\"{1}\",{2}",
                        m_Id,
                        m_Name,
                        m_Enabled.ToString().ToUpper()
                        );
        }

        #endregion
    }
}
