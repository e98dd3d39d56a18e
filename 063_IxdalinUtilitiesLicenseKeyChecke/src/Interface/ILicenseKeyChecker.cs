using System;

namespace Ixdalin.Utilities.LicenseKeyChecker.Interface
{
    /// <summary>
    /// Dispose in the base checker clears the static logger that all checkers share. Each check
    /// returns false rather than throwing on bad input.
    /// </summary>
    public interface ILicenseKeyChecker : IDisposable
    {
        /// <summary>
        /// Check a license key
        /// </summary>
        bool CheckLicenseKey(string key);


        /// <summary>
        /// Check a prog id
        /// </summary>
        /// <param name="progId">The prog id</param>
        /// <returns>True if valid prog id false otherwise</returns>
        bool CheckProgId(string progId);

        /// <summary>
        /// Check prog id and license key
        /// </summary>
        /// <param name="progId">The prog id</param>
        /// <param name="key">The license key</param>
        /// <returns>True if both key and prog id are valid false otherwise</returns>
        bool CheckProgIdAndLicenseKey(string progId, string key);
    }
}
