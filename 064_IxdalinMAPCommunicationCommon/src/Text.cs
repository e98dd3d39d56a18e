using System;
using Ixdalin.Utilities.Cryptography;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Localized text entry keyed by string id and language id. It also carries short and long
    /// forms and a modification time.
    /// </summary>
    [Serializable]
    public class Text : RPCBase
    {
        private Int32 m_StringId;
        private Int32 m_LanguageId;
        private String m_ShortTextString;
        private String m_LongTextString;
        private DateTime m_LastModifiedTime;
        private bool m_WasDeleted;

        /// <summary>
        /// Gets or sets the string id.
        /// </summary>
        /// <value>The string id.</value>
        public Int32 StringId
        {
            get { return m_StringId; }
            set { m_StringId = value; }
        }

        /// <summary>
        /// Gets or sets the language id.
        /// </summary>
        /// <value>The language id.</value>
        public Int32 LanguageId
        {
            get { return m_LanguageId; }
            set { m_LanguageId = value; }
        }

        /// <summary>
        /// Gets or sets the short text string.
        /// </summary>
        /// <value>The short text string.</value>
        public String ShortTextString
        {
            get { return m_ShortTextString; }
            set { m_ShortTextString = value; }
        }

        /// <summary>
        /// Gets or sets the long text string.
        /// </summary>
        /// <value>The long text string.</value>
        public String LongTextString
        {
            get { return m_LongTextString; }
            set { m_LongTextString = value; }
        }

        /// <summary>
        /// Gets or sets the last modified time.
        /// </summary>
        /// <value>The last modified time.</value>
        public DateTime LastModifiedTime
        {
            get { return m_LastModifiedTime; }
            set { m_LastModifiedTime = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Text"/> was deleted.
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
                // The ids are parsed after quotes are removed, so quoted and unquoted numbers are
                // both accepted. A failed parse yields zero.
                Int32.TryParse(RemoveQuotes(parameters[0]), out m_StringId);
            }

            if (parameters.Length > 1)
            {
                Int32.TryParse(RemoveQuotes(parameters[1]), out m_LanguageId);
            }

            if (parameters.Length > 2)
            {
                m_ShortTextString = RemoveQuotes(parameters[2]);
            }

            if (parameters.Length > 3)
            {
                m_LongTextString = RemoveQuotes(parameters[3]);
            }

            if (parameters.Length > 4)
            {
                // DateTime.TryParse uses the current culture, so the accepted date layouts depend
                // on the machine's regional settings. A failed parse yields DateTime.MinValue.
                DateTime.TryParse(RemoveQuotes(parameters[4]), out m_LastModifiedTime);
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
            // The two ids are unquoted and the texts are quoted. The time is formatted with the
            // current culture's default pattern. WasDeleted is not written, so the output has five
            // values against the six that are read.
            return String.Format("{0},{1},\"{2}\",\"{3}\",\"{4}\"", m_StringId, m_LanguageId, m_ShortTextString,
                m_LongTextString, m_LastModifiedTime);
        }
    }
}
