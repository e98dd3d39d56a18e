namespace Ixdalin.Infrastructure.ArgumentGuard
{
    /// <summary>
    /// Thrown by <see cref="ArgumentGuard"/> when an argument fails a check.
    /// </summary>
    public class ArgumentGuardException : System.ArgumentException
    {
        public ArgumentGuardException(string message, string paramName) : base(message, paramName)
        {
        }
    }
}
