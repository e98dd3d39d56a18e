/*
 * Holds one name/value pair of a history event. History fills it while parsing, cutting names over
 * 50 characters to 49 and values over 255 to 254, and writes it out as two quoted fields.
 */
using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Name and value of a history event parameter
    /// </summary>
    [Serializable()]
    public class HistoryParameter
    {
        #region Fields

        private string m_Name;
        private string m_Value;

        #endregion

        #region Properties

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        #endregion
    }
}
