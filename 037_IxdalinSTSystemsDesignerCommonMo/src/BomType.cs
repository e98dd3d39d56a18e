/*
 * Enumerates four BOM kinds, numbered 0 to 3 in declaration order.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public enum BomType
    {
        DataGrid,
        TextData,
        TopLevelContainer,
        SystemsBomV2
    }
}
