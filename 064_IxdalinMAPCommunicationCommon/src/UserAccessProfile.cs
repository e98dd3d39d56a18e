/*
 * Links one user to one access profile through their two identifiers and converts the pair to and
 * from quoted comma-separated text, with a deletion flag read on input. Both identifiers are
 * stored as DRUID text and decoded into Guids on every property access.
 */
using System;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    [Serializable()]
    public class UserAccessProfile :RPCBase
    {
        private string m_AccessProfileDRUID;
        public Guid AccessProfileGuid
        {
            get { return Base64Encoder.ConvertBase64ToGuid(m_AccessProfileDRUID); }
            set { m_AccessProfileDRUID = Base64Encoder.ConvertGuidToBase64(value); }
        }

        private string m_UserDRUID;
        public Guid UserGuid
        {
            get { return Base64Encoder.ConvertBase64ToGuid(m_UserDRUID); }
            set { m_UserDRUID = Base64Encoder.ConvertGuidToBase64(value); }
        }

        private bool m_WasDeleted;
        [System.ComponentModel.ReadOnly(true)]
        public bool WasDeleted
        {
            get { return m_WasDeleted; }
            set { m_WasDeleted = value; }
        }
        public void FromString(string value)
        {
            FromString(value, false);
        }

        /// <summary>
        /// The order of the pair depends on the swapped flag. Unswapped text gives the user first,
        /// then the profile; swapped text gives the profile first, then the user. Position 2 is the
        /// deletion flag in both cases, and a value that fails to parse sets it to false.
        /// </summary>
        public void FromString(string value, bool swapped)
        {
            string[] parameters = GetParameters(value);
            if (!swapped)
            {
                if (parameters.Length > 0)
                {
                    m_UserDRUID = RemoveQuotes(parameters[0]);
                }
                if (parameters.Length > 1)
                {
                    m_AccessProfileDRUID = RemoveQuotes(parameters[1]);
                }
            }
            else
            {
                if (parameters.Length > 0)
                {
                    m_AccessProfileDRUID = RemoveQuotes(parameters[0]);
                }
                if (parameters.Length > 1)
                {
                    m_UserDRUID = RemoveQuotes(parameters[1]);
                }
            }
            if (parameters.Length > 2)
            {
                Boolean.TryParse(RemoveQuotes(parameters[2]), out m_WasDeleted);
            }
        }

        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// Both branches write the profile first, then the user, and no deletion flag. FromString
        /// reads that order only when swapped is true. With useDRUID the stored strings are
        /// written, otherwise their Guid forms.
        /// </summary>
        public string ToString(Boolean useDRUID)
        {
            if (useDRUID)
            {
                return String.Format("\"{0}\",\"{1}\"",
                    m_AccessProfileDRUID,
                    m_UserDRUID);
            }
            else
            {
                return String.Format("\"{0}\",\"{1}\"",
                  this.AccessProfileGuid,
                  this.UserGuid);
            }
        }
    }
}
