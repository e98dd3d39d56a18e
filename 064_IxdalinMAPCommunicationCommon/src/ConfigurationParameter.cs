/*
 * Carries one configuration setting (name, type, text value and a deleted flag) as a serializable
 * record that converts to and from a comma-separated line of quoted fields. FromString reads the
 * fields by position after GetParameters splits the input and RemoveQuotes is applied to each one.
 * ToString writes name, type and value back in that order.
 */
using System;
using System.ComponentModel;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Configuration parameter entry
    /// </summary>
    [Serializable()]
    public class ConfigurationParameter : RPCBase
    {
        #region Fields

        private ConfigurationParameters m_Name;
        private ConfigurationParameterTypes m_Type;
        private string m_Value;
        private bool m_WasDeleted;

        #endregion

        #region Properties

        /// <summary>
        /// Name of Parameter
        /// </summary>
        public ConfigurationParameters Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        /// <summary>
        /// Type of Parameter
        /// </summary>
        public ConfigurationParameterTypes Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
        /// <summary>
        /// Value of parameter
        /// </summary>
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
        [ReadOnlyAttribute(true)]
        public bool WasDeleted
        {
            get { return m_WasDeleted; }
            set { m_WasDeleted = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fields are read by position, and a missing trailing field leaves the current value as it
        /// is, so a three-field line from ToString keeps WasDeleted unchanged. Enum.Parse ignores
        /// case and throws on text that names no member. bool.TryParse sets the flag to false on
        /// text it cannot parse.
        /// </summary>
        public void FromString(string value)
        {
            string[] strlist = GetParameters(value);

            if (strlist.Length > 0) //Test for empty string
            {
                m_Name = (ConfigurationParameters)Enum.Parse(typeof(ConfigurationParameters), RemoveQuotes(strlist[0]), true);
            }

            if (strlist.Length > 1) //Test for empty string
            {
                m_Type = (ConfigurationParameterTypes)Enum.Parse(typeof(ConfigurationParameterTypes), RemoveQuotes(strlist[1]), true);
            }

            if (strlist.Length > 2) //Test for empty string
            {
                m_Value = RemoveQuotes(strlist[2]);
            }
            if (strlist.Length > 3) //Test for empty string
            {
                bool.TryParse(RemoveQuotes(strlist[3]), out m_WasDeleted);
            }
        }

        /// <summary>
        /// Enum values print by member name in the enum's declared casing, so a name parsed from
        /// lowercase text is written back in that casing.
        /// </summary>
        public override string ToString()
        {
            return string.Format("\"{0}\",\"{1}\",\"{2}\"",
                                        m_Name,
                                        m_Type,
                                        m_Value
                                        );
        }

        #endregion
    }
}
