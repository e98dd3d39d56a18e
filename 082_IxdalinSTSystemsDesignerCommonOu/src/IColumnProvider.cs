/*
 * Supplies the ColumnInfo array that WriteOutputData optionally accepts.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Output
{
    public interface IColumnProvider
    {
        ColumnInfo[] GetColumns();
    }
}
