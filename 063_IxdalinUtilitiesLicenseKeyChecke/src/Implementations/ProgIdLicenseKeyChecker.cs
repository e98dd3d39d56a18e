/*
 * Puts a program id check in front of the same hyphen-and-hash key check that
 * SimpleLicenseKeyChecker uses. CheckProgIdAndLicenseKey first tests the id against ProgIds. It
 * evaluates the key only when the id passes, and returns false without looking at the key
 * otherwise.
 */
using System;
using Ixdalin.Utilities.LicenseKeyChecker.Enums;

namespace Ixdalin.Utilities.LicenseKeyChecker.Implementations
{
    public class ProgIdLicenseKeyChecker : LicenseKeyChecker
    {
        public override bool CheckLicenseKey(string key)
        {
            bool status = false;
            try             
            {
                if (isDebugEnabled)
                    logger.Debug("Checking key");
                int seperatorPosition = key.LastIndexOf("-");
                if (seperatorPosition < 0)
                {
                    if (isDebugEnabled)
                        logger.Debug("- not found, invalid key");
                    return status;
                }
                string computedOutput = key.Substring(seperatorPosition + 1).Trim();
                // For the key " ABC - 1F2E ", both parts are trimmed, so "1F2E" is compared with
                // the hex of "ABC".GetHashCode().
                string actualOutput = key.Substring(0, seperatorPosition).Trim().GetHashCode().ToString("X");
                status = computedOutput.Equals(actualOutput);
            }
            catch (Exception ex)
            {
                if (isErrorEnabled)
                    logger.Error(ex.Message, ex);
            }
            return status;
        }

        public override bool CheckProgId(string progId)
        {
            try
            {
                // This overload is case-sensitive and also accepts numeric strings such as "114".
                // Null, empty or unknown names throw, which yields false.
                Enum.Parse(typeof(ProgIds), progId);
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        public override bool CheckProgIdAndLicenseKey(string progId, string key)
        {
            bool status = false;
            if (CheckProgId(progId))
                status = CheckLicenseKey(key);            
            else if (isDebugEnabled)
                logger.Debug("Invalid program id");
            return status;
        }
    }
}
