namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    /// Two-way password protection; DecryptPassword must reverse EncryptPassword, so stored values
    /// depend on the same scheme.
    /// </summary>
    public interface ICryptographyService
    {
        /// <summary>
        /// Encrypts the password.
        /// </summary>
        /// <param name="decryptPassword">The password to be encrypted.</param>
        /// <returns>Encrypted password.</returns>
        string EncryptPassword(string decryptPassword);

        /// <summary>
        /// Decrypts the password.
        /// </summary>
        /// <param name="encryptPassword">The password to be decrypted.</param>
        /// <returns>Decrypted password.</returns>
        string DecryptPassword(string encryptPassword);
    }
}
