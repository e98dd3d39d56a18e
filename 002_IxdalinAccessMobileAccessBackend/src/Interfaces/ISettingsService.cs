/*
 * Access to the stored settings record, created when absent, and to system info built from that
 * record together with configuration.
 */
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Models;
using Ixdalin.Access.MobileAccessBackend.Common.Models;
using Ixdalin.Access.MobileAccessBackend.Data.Models;

namespace Ixdalin.Access.MobileAccessBackend.BusinessLibrary.Interfaces
{
    public interface ISettingsService
    {
        Task<Setting> GetOrCreateAsync(CancellationToken cancellationToken);
        Task<ResultModel<SystemInfo>> GetSystemInfoAsync(CancellationToken cancellationToken);
    }
}
