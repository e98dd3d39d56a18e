/*
 * Exposes a single synchronous call that returns a VersionModel.
 */
using Ixdalin.VALVOZA.Common.Models.Misc;

namespace Ixdalin.VALVOZA.Common.Providers;
public interface IVersionProvider
{
    VersionModel GetVersion();
}
