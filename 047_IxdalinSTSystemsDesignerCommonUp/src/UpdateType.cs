/*
 * Kinds of update; the lowercased name becomes the downloaded file's extension.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Updater
{
    public enum UpdateType
    {
        Exe,
        Pdf,
        NewVersion
    }
}
