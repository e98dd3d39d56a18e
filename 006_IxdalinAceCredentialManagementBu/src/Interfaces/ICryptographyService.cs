namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    /// Provides functionality to encrypt/decrypt ACE password
    /// </summary>
    public interface ICryptographyService
    {
        /// <summary>
        /// Encrypt password for ACE authentication and store it in database
        /// </summary>
        /// <param name="decryptPassword">Decrypt password for ACE authentication</param>
        /// <returns>Encrypted password</returns>
        string EncryptPassword(string decryptPassword);
        
        /// <summary>
        /// Decrypt password for ACE authentication from database
        /// </summary>
        /// <param name="encryptPassword">Encrypted password for ACE authentication</param>
        /// <returns>Decrypted password</returns>
        string DecryptPassword(string encryptPassword);
    }
}
