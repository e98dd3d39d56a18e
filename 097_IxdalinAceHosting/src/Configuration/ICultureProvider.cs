using System.Globalization;

namespace Ixdalin.Ace.Hosting.Configuration
{
    /// <summary>
    /// Gives the culture the ACE installation runs in.
    /// </summary>
    public interface ICultureProvider
    {
        CultureInfo GetCulture();
    }
}
