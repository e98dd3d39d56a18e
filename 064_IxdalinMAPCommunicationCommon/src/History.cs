/*
 * Represents one history event as a serializable record exchanged as a comma-separated line: nine
 * fixed fields (id, name, time, source and five trigger strings) followed by any number of
 * name/value parameter pairs. FromString fills the fields by position, shortens over-long strings,
 * clamps early dates and appends a HistoryParameter for each complete pair. ToString writes the
 * same layout back, with the id unquoted and the time formatted to whole seconds.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// History event entry
    /// </summary>
    [Serializable()]
    public class History : RPCBase
    {
        #region Fields

        /// <summary>
        /// Parsed with int.TryParse, so non-numeric text yields 0.
        /// </summary>
        private int m_EventId;
        private string m_EventName;
        private DateTime m_EventTime;
        private string m_SourceSIID;
        private string m_Trigger;
        private string m_TriggerAction;
        private string m_TriggerModifier;
        private string m_TriggerResponse;
        private string m_TriggerResponse2;

        /// <summary>
        /// Starts as an empty list so FromString can append to it at once; parameters keep the
        /// order they were read in.
        /// </summary>
        private List<HistoryParameter> m_Parameters = new List<HistoryParameter>();

        #endregion

        #region Properties

        public int EventId
        {
            get { return m_EventId; }
            set { m_EventId = value; }
        }
        public string EventName
        {
            get { return m_EventName; }
            set { m_EventName = value; }
        }
        public DateTime EventTime
        {
            get { return m_EventTime; }
            set { m_EventTime = value; }
        }
        public string SourceSIID
        {
            get { return m_SourceSIID; }
            set { m_SourceSIID = value; }
        }
        public string Trigger
        {
            get { return m_Trigger; }
            set { m_Trigger = value; }
        }
        public string TriggerAction
        {
            get { return m_TriggerAction; }
            set { m_TriggerAction = value; }
        }
        public string TriggerModifier
        {
            get { return m_TriggerModifier; }
            set { m_TriggerModifier = value; }
        }
        public string TriggerResponse
        {
            get { return m_TriggerResponse; }
            set { m_TriggerResponse = value; }
        }
        public string TriggerResponse2
        {
            get { return m_TriggerResponse2; }
            set { m_TriggerResponse2 = value; }
        }
        public List<HistoryParameter> Parameters
        {
            get { return m_Parameters; }
            set { m_Parameters = value; }
        }

        #endregion

        #region Methods

        public void FromString(string value)
        {
            string[] strlist = GetParameters(value);

            if (strlist.Length > 0) //Test for empty string
            {
                int.TryParse(RemoveQuotes(strlist[0]), out m_EventId);
            }
            if (strlist.Length > 1) //Test for empty string
            {
                // Names of up to 64 characters are kept whole; longer ones are cut to their first
                // 63, so a 70-character name becomes 63 characters.
                m_EventName = (RemoveQuotes(strlist[1]).Length <= 64) ? RemoveQuotes(strlist[1]) : RemoveQuotes(strlist[1]).Substring(0, 63);
            }
            if (strlist.Length > 2) //Test for empty string
            {
                DateTime.TryParse(RemoveQuotes(strlist[2]), out m_EventTime);
            }
            // This check runs even when the line has no time field. A new instance's time is
            // DateTime.MinValue, and TryParse also yields MinValue for unparseable text, so both
            // cases end up as 1 January 1970.
            if (m_EventTime.Year < 1970)
            {   //Dates before 1970 are set to the minimum that the DB can accept.
                m_EventTime = new DateTime(1970, 1, 1);
            }
            if (strlist.Length > 3) //Test for empty string
            {
                // SourceSIID and the five trigger strings share one limit: up to 50 characters
                // pass unchanged, and anything longer keeps only its first 49.
                m_SourceSIID = (RemoveQuotes(strlist[3]).Length <= 50) ? RemoveQuotes(strlist[3]) : RemoveQuotes(strlist[3]).Substring(0, 49);
            }
            if (strlist.Length > 4) //Test for empty string
            {
                m_Trigger = (RemoveQuotes(strlist[4]).Length <= 50) ? RemoveQuotes(strlist[4]) : RemoveQuotes(strlist[4]).Substring(0, 49);
            }
            if (strlist.Length > 5) //Test for empty string
            {
                m_TriggerAction = (RemoveQuotes(strlist[5]).Length <= 50) ? RemoveQuotes(strlist[5]) : RemoveQuotes(strlist[5]).Substring(0, 49);
            }
            if (strlist.Length > 6) //Test for empty string
            {
                m_TriggerModifier = (RemoveQuotes(strlist[6]).Length <= 50) ? RemoveQuotes(strlist[6]) : RemoveQuotes(strlist[6]).Substring(0, 49);
            }
            if (strlist.Length > 7) //Test for empty string
            {
                m_TriggerResponse = (RemoveQuotes(strlist[7]).Length <= 50) ? RemoveQuotes(strlist[7]) : RemoveQuotes(strlist[7]).Substring(0, 49);
            }
            if (strlist.Length > 8) //Test for empty string
            {
                m_TriggerResponse2 = (RemoveQuotes(strlist[8]).Length <= 50) ? RemoveQuotes(strlist[8]) : RemoveQuotes(strlist[8]).Substring(0, 49);
            }
            // Fields from index 9 onward are taken two at a time as name and value, and a lone
            // trailing name with no value is skipped, so 12 fields give one parameter. Pairs are
            // appended to the existing list, so parsing twice into the same object accumulates
            // parameters.
            if (strlist.Length > 9) // Test for parameters
            {
                for (int i = 9; i < strlist.Length; i += 2)
                {
                    if (i + 1 < strlist.Length)
                    {
                        HistoryParameter parameter = new HistoryParameter();

                        parameter.Name = (RemoveQuotes(strlist[i]).Length <= 50) ? RemoveQuotes(strlist[i]) : RemoveQuotes(strlist[i]).Substring(0, 49);
                        // Values keep up to 255 characters, and longer ones are cut to their first
                        // 254. Names follow the same 50/49 rule as the other string fields.
                        parameter.Value = (RemoveQuotes(strlist[i + 1]).Length <= 255) ? RemoveQuotes(strlist[i + 1]) : RemoveQuotes(strlist[i + 1]).Substring(0, 254);

                        m_Parameters.Add(parameter);
                    }
                }
            }
        }

        /// <summary>
        /// Each parameter adds two quoted fields after the fixed nine, so an event with id 7 and
        /// two parameters produces 13 fields, the first being the bare number 7. The time is
        /// written as yyyy-MM-dd HH:mm:ss, which drops fractional seconds.
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder parameters = new System.Text.StringBuilder();

            foreach (HistoryParameter parameter in m_Parameters)
            {
                parameters.AppendFormat(",\"{0}\",\"{1}\"", parameter.Name, parameter.Value);
            }

            return String.Format("{0},\"{1}\",\"{2:yyyy-MM-dd HH:mm:ss}\",\"{3}\",\"{4}\",\"{5}\",\"{6}\",\"{7}\",\"{8}\"{9}",
                                        m_EventId,
                                        m_EventName,
                                        m_EventTime,
                                        m_SourceSIID,
                                        m_Trigger,
                                        m_TriggerAction,
                                        m_TriggerModifier,
                                        m_TriggerResponse,
                                        m_TriggerResponse2,
                                        parameters.ToString()
                                                    );
        }

        #endregion
    }
}
