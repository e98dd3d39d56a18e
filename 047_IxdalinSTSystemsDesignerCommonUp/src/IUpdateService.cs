/*
 * Contract for checking for updates, exposing the known updates and downloading the update file.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.Updater
{
    public interface IUpdateService
    {
        IEnumerable<UpdateDataDTO> Updates { get; }

        Task CheckAsync();

        Task<string> DownloadAsync();
    }
}
