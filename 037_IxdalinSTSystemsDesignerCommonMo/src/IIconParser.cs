/*
 * Parses icon data given as a string into NodeIconData.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IIconParser
    {
        NodeIconData GetNodeIcon(string data);
    }
}
