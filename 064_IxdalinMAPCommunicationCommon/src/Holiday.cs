using System;
using Ixdalin.Utilities.Cryptography;
using System.ComponentModel;
using Ixdalin.MAP.Core;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Holiday entry
    /// </summary>
    [Serializable()]
    public class Holiday : RPCBase
    {
        #region Fields

        private string m_DRUID;
        private string m_Name;
        private DateTime m_Date;
        private int m_DaysTo;
        private string m_Weekday;
        private HolidayFrequencyTypes m_Frequency;
        private string m_DayModelDRUID;
        private DateTime m_DateInThisYear;
        private int m_Priority;
        private DateTime m_ValidFrom;
        private DateTime m_ValidTo;
        private bool m_WasDeleted;

        #endregion

        #region Properties
        /// <summary>
        /// DRUID of data model object.
        /// </summary>
        public Guid Guid
        {
            get { return Base64Encoder.ConvertBase64ToGuid(m_DRUID); }
            set { m_DRUID = Base64Encoder.ConvertGuidToBase64(value); }
        }

        /// <summary>
        /// Holiday name
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        /// <summary>
        /// Date of holiday
        /// </summary>
        public DateTime Date
        {
            get { return m_Date; }
            set { m_Date = value; }
        }
        /// <summary>
        /// Number of Days to end of holiday
        /// </summary>
        public int DaysTo
        {
            get { return m_DaysTo; }
            set { m_DaysTo = value; }
        }
        /// <summary>
        /// Weekday of holiday
        /// </summary>
        public string Weekday
        {
            get { return m_Weekday; }
            set { m_Weekday = value; }
        }
        /// <summary>
        /// Frequency (recurrence type) of holiday
        /// </summary>
        public HolidayFrequencyTypes Frequency
        {
            get { return m_Frequency; }
            set { m_Frequency = value; }
        }
        /// <summary>
        /// DRUID of day model attached to holiday
        /// </summary>
        public Guid DayModelGuid
        {
            get { return Base64Encoder.ConvertBase64ToGuid(m_DayModelDRUID); }
            set { m_DayModelDRUID = Base64Encoder.ConvertGuidToBase64(value); }
        }
        /// <summary>
        /// Date of holiday in current year
        /// </summary>
        public DateTime DateInThisYear
        {
            get { return m_DateInThisYear; }
            set { m_DateInThisYear = value; }
        }
        /// <summary>
        /// Priority of this holiday
        /// </summary>
        public int Priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }
        /// <summary>
        /// Valid from date
        /// </summary>
        public DateTime ValidFrom
        {
            get { return m_ValidFrom; }
            set { m_ValidFrom = value; }
        }
        /// <summary>
        /// Valid to date
        /// </summary>
        public DateTime ValidTo
        {
            get { return m_ValidTo; }
            set { m_ValidTo = value; }
        }
        /// <summary>
        /// Flag to show holiday was deleted
        /// </summary>
        [ReadOnlyAttribute(true)]
        public bool WasDeleted
        {
            get { return m_WasDeleted; }
            set { m_WasDeleted = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Dates and numbers that are present but do not parse become DateTime.MinValue or 0.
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
                DateTime.TryParse(RemoveQuotes(strlist[2]), out m_Date);
            }
            if (strlist.Length > 3) //Test for empty string
            {
                Int32.TryParse(RemoveQuotes(strlist[3]), out m_DaysTo);
            }
            if (strlist.Length > 4) //Test for empty string
            {
                m_Weekday = RemoveQuotes(strlist[4]);
            }
            if (strlist.Length > 5) //Test for empty string
            {
                // Frequency is read as an integer and cast without a range check, so an undefined
                // number is kept as is; a non-numeric value gives 0.
                Int32 frequency = 0;
                Int32.TryParse(RemoveQuotes(strlist[5]), out frequency);
                m_Frequency = (HolidayFrequencyTypes)frequency;
            }
            if (strlist.Length > 6) //Test for empty string
            {
                m_DayModelDRUID = RemoveQuotes(strlist[6]);
            }
            if (strlist.Length > 7) //Test for empty string
            {
                DateTime.TryParse(RemoveQuotes(strlist[7]), out m_DateInThisYear);
            }
            if (strlist.Length > 8) //Test for empty string
            {
                Int32.TryParse(RemoveQuotes(strlist[8]), out m_Priority);
            }
            if (strlist.Length > 9) //Test for empty string
            {
                DateTime.TryParse(RemoveQuotes(strlist[9]), out m_ValidFrom);
            }
            if (strlist.Length > 10) //Test for empty string
            {
                DateTime.TryParse(RemoveQuotes(strlist[10]), out m_ValidTo);
            }
            if (strlist.Length > 11) //Test for empty string
            {
                bool.TryParse(RemoveQuotes(strlist[11]), out m_WasDeleted);
            }
        }

        /// <summary>
        /// The following represents the attributes to a holiday
        /// “DRUID of Holiday”, “Holiday Name”, “Holiday Date, “DaysTo”, “Weekday”, “Frequency”, “DRUID of Day Model”, “DateInThisYear”, “Priority”, “ValidFrom”, “ValidTo”
        /// </summary>
        public override string ToString()
        {
            return ToString(false);
        }
        /// <summary>
        /// The following represents the attributes to a holiday
        /// Can use Guid or DRUID of entry
        /// “DRUID of Holiday”, “Holiday Name”, “Holiday Date, “DaysTo”, “Weekday”, “Frequency”, “DRUID of Day Model”, “DateInThisYear”, “Priority”, “ValidFrom”, “ValidTo”
        /// </summary>
        public string ToString(bool useDRUID)
        {
            // Dates are written unquoted as yyyy-MM-dd, and DaysTo, Frequency and Priority as bare
            // integers; WasDeleted is not written.
            return string.Format("\"{0}\",\"{1}\",{2:yyyy-MM-dd},{3},\"{4}\",{5},\"{6}\",{7:yyyy-MM-dd},{8},{9:yyyy-MM-dd},{10:yyyy-MM-dd}",
                                        useDRUID ? m_DRUID : Guid.ToString(),
                                        m_Name,
                                        m_Date,
                                        m_DaysTo,
                                        m_Weekday,
                                        (int)m_Frequency,
                                        useDRUID ? m_DayModelDRUID : DayModelGuid.ToString(),
                                        m_DateInThisYear,
                                        m_Priority,
                                        m_ValidFrom,
                                        m_ValidTo
                                        );
        }

        #endregion
    }
}
