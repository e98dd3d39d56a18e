/*
 * Reads typed values from the application settings, which the static constructor loads once into a
 * shared collection. Each getter fetches the raw string through GetValue and falls back to the
 * caller's default when the key is missing or the text cannot be parsed.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using log4net;

namespace Ixdalin.Utilities
{
    public static class ConfigReader
    {
        #region Fields

        private static readonly ILog Logger;
        private const string errorMessage = "Cannot parse '{0}' parameter from application configuration. Default value is used ({1}).";
        /// <summary>
        /// Stays null when loading the settings throws a ConfigurationErrorsException, so GetValue
        /// then returns null for every key.
        /// </summary>
        internal static NameValueCollection content = null;

        #endregion

        #region Construction

        static ConfigReader()
        {
            Logger = LogManager.GetLogger(typeof (ConfigReader));
            try
            {
                // A ConfigurationErrorsException is swallowed here, so every getter returns its
                // default instead of failing type initialization.
                content = GartevoConfigurationManager.AppSettings;
            }
            catch (ConfigurationErrorsException)
            {
            }
        }

        #endregion

        #region Factory

        public static int GetInt(string key, int defaultValue)
        {
            int result = 0;
            bool isParsedSuccessfuly = false;
            string value = GetValue(key);
            // A missing or empty value returns the default without logging. Only text that fails
            // to parse is logged, for example "12a" passed to GetInt.
            if (!string.IsNullOrEmpty(value))
            {
                isParsedSuccessfuly = Int32.TryParse(value, out result);
                if (!isParsedSuccessfuly)
                {
                    Logger.ErrorFormat(errorMessage, key, defaultValue);
                }
            }
            return isParsedSuccessfuly ? result : defaultValue;
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            bool result = false;
            bool isParsedSuccessfuly = false;
            string value = GetValue(key);
            if (!string.IsNullOrEmpty(value))
            {
                isParsedSuccessfuly = bool.TryParse(value, out result);
                if (!isParsedSuccessfuly)
                {
                    Logger.ErrorFormat(errorMessage, key, defaultValue);
                }
            }
            return isParsedSuccessfuly ? result : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            string value = GetValue(key);
            // Unlike GetInt and GetBool, an empty string is returned as is, and only null falls
            // back to defaultValue.
            return value ?? defaultValue;
        }

        #endregion

        #region Helpers

        private static string GetValue(string key)
        {
            try
            {
                // Returns null when content is null, and also when the collection throws
                // NotSupportedException.
                return content?[key];
            }
            catch (NotSupportedException)
            {
                return null;
            }
        }

        #endregion
    }
}
