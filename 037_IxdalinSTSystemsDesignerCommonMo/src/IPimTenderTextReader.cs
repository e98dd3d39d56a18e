/*
 * Reads a node's tender text for a given language code.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IPimTenderTextReader
    {
        string GetTenderText(Node node, string languageCode);
    }
}
