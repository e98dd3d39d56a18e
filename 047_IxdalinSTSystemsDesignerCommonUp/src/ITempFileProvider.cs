/*
 * Supplies temp file paths built from a caller-given name format.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Updater
{
    public interface ITempFileProvider
    {
        string GetTempFileName(string fileNameFormat);
    }
}
