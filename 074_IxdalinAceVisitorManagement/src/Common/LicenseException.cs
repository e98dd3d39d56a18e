/*
 * Exception subclass with no added members, offering the usual message, message-plus-inner and
 * parameterless constructors.
 */
namespace Ixdalin.Ace.VisitorManagement.Common
{
    public class LicenseException : Exception
    {
        public LicenseException(string message) : base(message)
        {
        }

        public LicenseException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public LicenseException()
        {
        }
    }
}
