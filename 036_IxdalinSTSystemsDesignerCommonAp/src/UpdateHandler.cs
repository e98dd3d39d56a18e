/*
 * Startup check that awaits the update service's check and then reports success; exceptions from
 * that check are not caught here.
 */
using System.Threading.Tasks;
using Ixdalin.ST.SystemsDesigner.Common.Updater;

namespace Ixdalin.ST.SystemsDesigner.Common.Application.UI;

public class UpdateHandler : IStartupChecker
{
    private readonly IUpdateService _service;

    public UpdateHandler(IUpdateService service)
    {
        _service = service;
    }

    public async Task<bool> Check()
    {
        await _service.CheckAsync();

        return true;
    }
}
