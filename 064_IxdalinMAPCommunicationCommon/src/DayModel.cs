using System;
using Ixdalin.Utilities.Cryptography;
using System.ComponentModel;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Day model entry
    /// </summary>
    [Serializable()]
    public class DayModel : RPCBase
    {
        #region Fields

        private string m_DRUID;
        private string m_Name;
        private string m_StartTime1;
        private string m_StopTime1;
        private string m_StartTime2;
        private string m_StopTime2;
        private string m_StartTime3;
        private string m_StopTime3;
        private bool m_WasDeleted;

        #endregion

        #region Properties

        /// <summary>
        /// Guid of data model
        /// </summary>
        public Guid Guid
        {
            // Converts the stored base64 DRUID on every read; the field keeps the base64 form, not
            // the Guid.
            get { return Base64Encoder.ConvertBase64ToGuid(m_DRUID); }
            set { m_DRUID = Base64Encoder.ConvertGuidToBase64(value); }
        }

        /// <summary>
        /// Name of Day Model
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string StartTime1
        {
            get { return m_StartTime1; }
            set { m_StartTime1 = value; }
        }
        public string StopTime1
        {
            get { return m_StopTime1; }
            set { m_StopTime1 = value; }
        }
        public string StartTime2
        {
            get { return m_StartTime2; }
            set { m_StartTime2 = value; }
        }
        public string StopTime2
        {
            get { return m_StopTime2; }
            set { m_StopTime2 = value; }
        }
        public string StartTime3
        {
            get { return m_StartTime3; }
            set { m_StartTime3 = value; }
        }
        public string StopTime3
        {
            get { return m_StopTime3; }
            set { m_StopTime3 = value; }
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
        /// The first field is stored as received, so it must be the base64 DRUID form, not the Guid
        /// text that ToString() writes by default.
        /// </summary>
        public void FromString(string value)
        {
            string[] strlist = GetParameters(value);

            if (strlist.Length > 0) //Test for empty string
            {
                m_DRUID = RemoveQuotes(strlist[0]);
            }
            if (strlist.Length > 1) //Test for empty string
            {
                m_Name = RemoveQuotes(strlist[1]);
            }
            if (strlist.Length > 2) //Test for empty string
            {
                m_StartTime1 = RemoveQuotes(strlist[2]);
            }
            if (strlist.Length > 3) //Test for empty string
            {
                m_StopTime1 = RemoveQuotes(strlist[3]);
            }
            if (strlist.Length > 4) //Test for empty string
            {
                m_StartTime2 = RemoveQuotes(strlist[4]);
            }
            if (strlist.Length > 5) //Test for empty string
            {
                m_StopTime2 = RemoveQuotes(strlist[5]);
            }
            if (strlist.Length > 6) //Test for empty string
            {
                m_StartTime3 = RemoveQuotes(strlist[6]);
            }
            if (strlist.Length > 7) //Test for empty string
            {
                m_StopTime3 = RemoveQuotes(strlist[7]);
            }
            if (strlist.Length > 8) //Test for empty string
            {
                // A missing or unparsable flag leaves WasDeleted false.
                bool.TryParse(RemoveQuotes(strlist[8]), out m_WasDeleted);
            }
        }

        /// <summary>
        /// The following represents the attributes to a Day Model History object.
        /// Uses GUIDs
        /// “DRUID of Day Model“, “Name“, “Time1 Start, HH:MM“, “Time1 End, HH:MM“, “Time2 Start, HH:MM“, “Time2 End, HH:MM“, “Time3 Start, HH:MM“, “Time3 End, HH:MM“
        /// </summary>
        public override string ToString()
        {
            // Defaults to Guid text, which FromString does not convert back; use ToString(true)
            // for a line that can be read in again.
            return ToString(false);
        }
        /// <summary>
        /// The following represents the attributes to a Day Model History object.
        /// Can use Guid or DRUID of entry
        /// “DRUID of Day Model“, “Name“, “Time1 Start, HH:MM“, “Time1 End, HH:MM“, “Time2 Start, HH:MM“, “Time2 End, HH:MM“, “Time3 Start, HH:MM“, “Time3 End, HH:MM“
        /// </summary>
        public string ToString(bool useDRUID)
        {
            // Eight quoted fields; WasDeleted is never written. Time values are passed through as
            // strings with no format check.
            return string.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"{6}\",\"{7}\"",
                                        useDRUID ? m_DRUID : Guid.ToString(),
                                        m_Name,
                                        m_StartTime1,
                                        m_StopTime1,
                                        m_StartTime2,
                                        m_StopTime2,
                                        m_StartTime3,
                                        m_StopTime3
                                        );
        }

        #endregion
    }
}
