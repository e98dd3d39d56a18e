/*
 * Fetches update info or the update file for an application id.
 */
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.Updater
{
    public interface IUpdatesLoader
    {
        Task<UpdateDataDTO> GetInfo(string applicationId);

        Task<UpdateFileDTO> GetFile(string applicationId);
    }
}
