/*
 * Validates license keys of the form body-suffix, where the suffix must equal the uppercase
 * hexadecimal text of the trimmed body's GetHashCode. The abstract base gives subclasses a log4net
 * logger and cached level flags, and by default returns true from both prog id checks.
 * SimpleLicenseKeyChecker overrides only the key check, which returns false on any exception,
 * including a null key.
 */
using System;
using Ixdalin.Utilities.LicenseKeyChecker.Interface;
using log4net;

namespace Ixdalin.Utilities.LicenseKeyChecker.Implementations
{
    public abstract class LicenseKeyChecker : ILicenseKeyChecker
    {
        /// <summary>
        /// Static, so each constructor call replaces the logger shared by all instances.
        /// </summary>
        protected static ILog logger;
        protected readonly bool isDebugEnabled = false;
        protected readonly bool isErrorEnabled = false;

        protected LicenseKeyChecker()
        {
            logger = LogManager.GetLogger(typeof(LicenseKeyChecker));
            isDebugEnabled = logger.IsDebugEnabled;
            isErrorEnabled = logger.IsErrorEnabled;            
        }

        public abstract bool CheckLicenseKey(string key);
        
        public void Dispose()
        {
            logger = null;
        }

        public virtual bool CheckProgId(string progId)
        {
            return true;
        }

        public virtual bool CheckProgIdAndLicenseKey(string progId, string key)
        {
            return true;
        }
    }

    public class SimpleLicenseKeyChecker : LicenseKeyChecker
    {
        public override bool CheckLicenseKey(string key)
        {
            bool status = false;
            try
            {
                if (isDebugEnabled)
                    logger.Debug("Checking key");
                // The last hyphen splits body from suffix, so "A-B-1F" uses the body "A-B".
                int seperatorPosition = key.LastIndexOf("-");
                if (seperatorPosition < 0)
                {
                    if (isDebugEnabled)
                        logger.Debug("- not found invalid key");
                    return status;
                }
                string computedOutput = key.Substring(seperatorPosition + 1).Trim();
                string actualOutput = key.Substring(0, seperatorPosition).Trim().GetHashCode().ToString("X");
                // The comparison is ordinal and case-sensitive, so a lowercase hex suffix fails.
                status = computedOutput.Equals(actualOutput);
            }
            catch (Exception ex)
            {
                if (isErrorEnabled)
                    logger.Error(ex.Message, ex);
            }
            return status;
        }        
    }
}
