/*
 * Builds temporary file names from a format string, records paths through TrackFile, and cleans
 * temporary files asynchronously.
 */
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.Application
{
    public interface ITempFilesService
    {
        string GetTempFileName(string fileNameFormat);

        void TrackFile(string path);

        Task CleanTempFilesAsync();
    }
}
