namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>
    /// To provide encription of registration role, token and license.
    /// </summary>
    public interface ICryptographyProvider
    {
        /// <summary>
        /// Encrypt data.
        /// It may contain
        /// role, token, license for instance
        /// Result produce string that may be sent to Flexnet by email
        /// </summary>
        string Encrypt(string data, string password);

        /// <summary>
        /// Decrypt previously encrypted data.
        /// It may contain
        /// role, token, license for instance
        /// </summary>
        string Decrypt(string data, string password);
    }
}
