/*
 * Pairs update info with the raw file bytes it describes.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Updater
{
    public class UpdateFileDTO
    {
        public UpdateDataDTO Info { get; set; }

        public byte[] File { get; set; }
    }
}
