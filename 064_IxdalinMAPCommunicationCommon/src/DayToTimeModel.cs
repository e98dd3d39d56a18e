using System;
using System.ComponentModel;
using Ixdalin.MAP.Communication.Common;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Links a time model to one weekday of a day model. Identifiers are kept in their Base64 DRUID
    /// form and converted to or from Guid on every property access.
    /// </summary>
    [Serializable]
    public class DayToTimeModel : RPCBase
    {
        #region Private Members

            /// <summary>
            /// Null until set through TimeModelGuid or read by FromString.
            /// </summary>
            private string m_TimeModelDRUID = null;
            private string m_DayModelDRUID = null;
            /// <summary>
            /// The setter takes any int, and no 1 to 7 range check is made in this class.
            /// </summary>
            private int m_DayNumber;
            private int m_Priority = 0;
            private bool m_WasDeleted = false;
            
        #endregion

        #region Public Properties
        
        /// <summary>
        /// The unique identifier of the TimeModel assigned to this DayModel.
        /// </summary>
        public Guid TimeModelGuid
        {
            get { return Base64Encoder.ConvertBase64ToGuid(m_TimeModelDRUID); }
            set { m_TimeModelDRUID = Base64Encoder.ConvertGuidToBase64(value); }
        }
        
        /// <summary>
        /// The unique identifier of the DayModel that uses this TimeModel.
        /// </summary>
        public Guid DayModelGuid
        {
            get { return Base64Encoder.ConvertBase64ToGuid(m_DayModelDRUID); }
            set { m_DayModelDRUID = Base64Encoder.ConvertGuidToBase64(value); }
        }
        
        /// <summary>
        /// Day of the DayModel at which the TimeModel must be used. Values between
        /// 1 and 7, the week day. Priority n will be used if more than a TimeModel
        /// day assignment match.
        /// </summary>
        public int DayNumber
        {
            get { return m_DayNumber; }
            set { m_DayNumber = value; }
        }

        /// <summary>
        /// For panels only: specifies what day model takes precedence when two or
        /// more day models overlap. If 0, the greatest priority is first used. Negative
        /// values have ever greater priority.
        /// </summary>
        public int Priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }
        
        /// <summary>
        /// False if this item should be deleted from GARTEVO, true if it sould be deleted
        /// from Panel. Ignored if the item does not exists.
        /// </summary>
        [ReadOnly(true)]
        public bool WasDeleted
        {
            get { return m_WasDeleted; }
            set { m_WasDeleted = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Get the content of this object from string.
        /// </summary>
        /// <param name="value">.NET formatted string</param>
        public void FromString(string value)
        {
            // Get the parameters from the string.
            string[] parameters = GetParameters(value);

            // Get data from the parameters.
            if (parameters.Length > 0) m_TimeModelDRUID = RemoveQuotes(parameters[0]);
            // Positions are fixed: time model, day model, day number, priority, deletion flag.
            if (parameters.Length > 1) m_DayModelDRUID = RemoveQuotes(parameters[1]);
            // If a trailing field is missing, the current value stays. A field that is present but
            // fails to parse sets the value to 0 or false, because TryParse always writes its out
            // argument.
            if (parameters.Length > 2) int.TryParse(RemoveQuotes(parameters[2]), out m_DayNumber);
            if (parameters.Length > 3) int.TryParse(RemoveQuotes(parameters[3]), out m_Priority);
            if (parameters.Length > 4) bool.TryParse(RemoveQuotes(parameters[4]), out m_WasDeleted);
        }

        /// <summary>
        /// Get a string that represents the current object, using Panel identifiers.
        /// </summary>
        /// <returns>The string that represents the current object.</returns>
        public override string ToString()
        {
            // The default output uses Guid text rather than the stored DRUID strings.
            return ToString(false);
        }

        /// <summary>
        /// Get a string that represents the current object.
        /// </summary>
        /// <param name="useDRUID">If true, each field containing a Guid will be converted to a DRUID</param>
        /// <returns>The string that represents the current object.</returns>
        public string ToString(bool useDRUID)
        {
            // Both forms write four fields with quoted identifiers. The deletion flag read by
            // FromString at the fifth position is not written.
            if (useDRUID)
            {
                return String.Format(
                    "\"{0}\",\"{1}\",{2},{3}",
                    m_TimeModelDRUID,
                    m_DayModelDRUID,
                    m_DayNumber,
                    m_Priority);
            }
            else
            {
                // The Guids are rebuilt from the stored Base64 strings on each call.
                return String.Format(
                    "\"{0}\",\"{1}\",{2},{3}",
                    TimeModelGuid,
                    DayModelGuid,
                    m_DayNumber,
                    m_Priority);
            }
        }
        #endregion
    }
}
