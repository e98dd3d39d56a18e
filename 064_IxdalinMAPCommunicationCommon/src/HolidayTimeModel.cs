using System;
using Ixdalin.Utilities.Cryptography;
using Ixdalin.MAP.Core;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Link between a holiday and a time model
    /// </summary>
    [Serializable()]
    public class HolidayTimeModel : RPCBase
    {
        #region Fields

        private string m_HolidayDRUID;
        private string m_TimeModelDRUID;
        
        #endregion

        #region Properties
        /// <summary>
        /// DRUID of holiday in entry
        /// </summary>
        public Guid HolidayGuid
        {
            get { return Base64Encoder.ConvertBase64ToGuid(m_HolidayDRUID); }
            set { m_HolidayDRUID = Base64Encoder.ConvertGuidToBase64(value); }
        }
        /// <summary>
        /// DRUID of time model in entry
        /// </summary>
        public Guid TimeModelGuid
        {
            get { return Base64Encoder.ConvertBase64ToGuid(m_TimeModelDRUID); }
            set { m_TimeModelDRUID = Base64Encoder.ConvertGuidToBase64(value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Both fields are stored as received base64 DRUIDs.
        /// </summary>
        public void FromString(string value)
        {
            string[] strlist = GetParameters(value);

            if (strlist.Length > 0) //Test for empty string
            {
                m_HolidayDRUID = RemoveQuotes(strlist[0]);
            }
            if (strlist.Length > 1) //Test for empty string
            {
                m_TimeModelDRUID = RemoveQuotes(strlist[1]);
            }
        }

        /// <summary>
        /// The following represents the attributes to a holiday timemodel
        /// “DRUID of Holiday”, “DRUID of Timemodel”
        /// </summary>
        public override string ToString()
        {
            return ToString(false);
        }
        /// <summary>
        /// The following represents the attributes to a holiday timemodel
        /// Can use Guid or DRUID of entry
        /// “DRUID of Holiday”, “DRUID of Timemodel”
        /// </summary>
        public string ToString(bool useDRUID)
        {
            // With useDRUID the stored base64 strings are written; otherwise both are converted to
            // Guid text.
            if (useDRUID)
                return string.Format("\"{0}\",\"{1}\"",
                                        m_HolidayDRUID,
                                        m_TimeModelDRUID
                                        );
            return string.Format("\"{0}\",\"{1}\"",
                                        HolidayGuid,
                                        TimeModelGuid
                                        );
        }

        #endregion
    }
}
