using System;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// A time model: identifier, name, period length, reference date and special-day handling.
    /// </summary>
    [Serializable]
    public class TimeModel : RPCBase
    {
        private String m_DRUID;
        private String m_Name;
        private int m_Period;
        private DateTime m_ReferenceDate;
        private bool m_IgnoreSpecialDays;
        private bool m_WasDeleted;

        /// <summary>
        /// Gets or sets the DRUID as a GUID.
        /// </summary>
        /// <value>The DRUID as a GUID.</value>
        public Guid Guid
        {
            get
            {
                return Base64Encoder.ConvertBase64ToGuid(m_DRUID);
            }
            set
            {
                m_DRUID = Base64Encoder.ConvertGuidToBase64(value);
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Gets or sets the period.
        /// </summary>
        /// <value>The period.</value>
        public Int32 Period
        {
            get { return m_Period; }
            set { m_Period = value; }
        }

        /// <summary>
        /// Gets or sets the reference date.
        /// </summary>
        /// <value>The reference date.</value>
        public DateTime ReferenceDate
        {
            get { return m_ReferenceDate; }
            set { m_ReferenceDate = value; }
        }

        /// <summary>
        /// Gets or sets the ignore special days.
        /// </summary>
        /// <value>The ignore special days.</value>
        public bool IgnoreSpecialDays
        {
            get { return m_IgnoreSpecialDays; }
            set { m_IgnoreSpecialDays = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TimeModel"/> was deleted.
        /// </summary>
        /// <value><c>true</c> if was deleted; otherwise, <c>false</c>.</value>
        [System.ComponentModel.ReadOnly(true)]
        public bool WasDeleted
        {
            get { return m_WasDeleted; }
            set { m_WasDeleted = value; }
        }
        
        /// <summary>
        /// Froms the string.
        /// </summary>
        /// <param name="value">The value.</param>
        public void FromString(String value)
        {
            String[] parameters = GetParameters(value);
            if (parameters.Length > 0)
            {
                m_DRUID = RemoveQuotes(parameters[0]);
            }

            if (parameters.Length > 1)
            {
                m_Name = RemoveQuotes(parameters[1]);
            }

            if (parameters.Length > 2)
            {
                int.TryParse(RemoveQuotes(parameters[2]), out m_Period);
            }

            if (parameters.Length > 3)
            {
                // The date is parsed with the current culture, but ToString writes yyyy-MM-dd.
                // That ISO layout parses under most cultures.
                DateTime.TryParse(RemoveQuotes(parameters[3]), out m_ReferenceDate);
            }

            if (parameters.Length > 4)
            {
                Boolean.TryParse(RemoveQuotes(parameters[4]), out m_IgnoreSpecialDays);
            }

            if (parameters.Length > 5)
            {
                Boolean.TryParse(RemoveQuotes(parameters[5]), out m_WasDeleted);
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// Strings the with DRUID.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public string ToString(Boolean useDRUID)
        {
            // The reference date is written unquoted as year-month-day, for example 2020-01-06, so
            // any time of day is dropped. The period is a bare integer and the boolean is
            // upper-cased. WasDeleted is not written.
            return String.Format("\"{0}\",\"{1}\",{2},{3:yyyy-MM-dd},{4}", useDRUID ?
                m_DRUID : Guid.ToString(),
                m_Name, m_Period, m_ReferenceDate, m_IgnoreSpecialDays.ToString().ToUpper());
        }
    }
}
