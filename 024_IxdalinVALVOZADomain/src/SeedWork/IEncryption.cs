/*
 * Declares reversible string encryption, plus a byte-array pair that takes a password for
 * authenticated encryption and decryption.
 */
namespace Ixdalin.VALVOZA.Domain.SeedWork
{
    public interface IEncryption
    {
        string Encrypt(string data);

        string Decrypt(string data);
        /// <summary>
        /// Decrypting a result requires the same password that EncryptWithAuthentication was given.
        /// </summary>
        byte[] EncryptWithAuthentication(string password, byte[] plainData);
        byte[] DecryptWithAuthentication(string password, byte[] encryptedData);

    }
}
