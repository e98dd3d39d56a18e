using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>
    /// Certain static methods relating to testing regular expressions.
    /// </summary>
    internal class RegexUtilities
    {
        #region Public methods

        /// <summary>Validates the format of an email entry.</summary>
        public static bool IsValidEmail(string email)
        {
            // Converts the part after '@' to its ASCII (punycode) form so internationalized
            // domains can pass the ASCII check below.
            string DomainMapper(Match match)
            {
                // IdnMapping class with default property values that specify
                // to allow unassigned characters and use standard Unicode rules.
                // Use a new instance of the mapping object (instead of making the instance static)
                // to guard against instance state tampering.
                IdnMapping idn = new IdnMapping();

                // Pull out and process domain name (throws ArgumentException on invalid).
                string domainName = idn.GetAscii(match.Groups[2].Value);

                // Group 1 is the '@' itself, so the address keeps its separator.
                return match.Groups[1].Value + domainName;
            }

            // Return false if email is null or empty.
            if (String.IsNullOrWhiteSpace(email))
            {
                // Whitespace-only input is rejected too, not just null or empty.
                return false;
            }

            // Check the validity and if invalid update to ASCII compatibile.
            try
            {
                // The timeout bounds the time spent on hostile input. IdnMapping errors surface as
                // ArgumentException and are handled below.
                email = Regex.Replace
                    (
                    email,
                    @"(@)(.+)$",
                    DomainMapper,
                    RegexOptions.None,
                    TimeSpan.FromMilliseconds(200)
                    );
            }
            catch (RegexMatchTimeoutException)
            {
                // A timeout counts as an invalid address rather than propagating.
                return false;
            }
            catch (ArgumentException)
            {
                // Raised by GetAscii for domains that cannot be mapped.
                return false;
            }

            // Examines email against regex for validity.
            try
            {
                return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }
        #endregion
    }
}
