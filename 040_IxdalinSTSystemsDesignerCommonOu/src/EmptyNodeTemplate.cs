/*
 * Plain mutable holder pairing a style index with a column name and row offset.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Output.Imp
{
    internal class EmptyNodeTemplate
    {
        public uint StyleIndex { get; set; }
        public string ColumnName { get; set; }
        public uint RowOffset { get; set; }
    }
}
