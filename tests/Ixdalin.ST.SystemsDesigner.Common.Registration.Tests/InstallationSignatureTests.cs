using System;
using System.Globalization;
using Ixdalin.ST.SystemsDesigner.Common.Registration;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration.Tests
{
    public class InstallationSignatureTests
    {
        /// <summary>
        /// The installation marker is the install date encrypted with the computer signature (032's
        /// CryptographyProvider, which 036 InstallationSignatureProvider uses): it decrypts only with the same signature.
        /// </summary>
        [Fact]
        public void Installation_marker_round_trips_with_the_computer_signature_only()
        {
            var crypto = new CryptographyProvider();
            var date = new DateTime(2024, 5, 6).ToString(CultureInfo.InvariantCulture);
            var marker = crypto.Encrypt(date, "SIGNATURE-A");

            Assert.NotEqual(date, marker);
            Assert.Equal(date, crypto.Decrypt(marker, "SIGNATURE-A"));
            string other;
            try
            {
                other = crypto.Decrypt(marker, "SIGNATURE-B");
            }
            catch (Exception)
            {
                other = null;
            }
            Assert.NotEqual(date, other);
        }
    }
}
