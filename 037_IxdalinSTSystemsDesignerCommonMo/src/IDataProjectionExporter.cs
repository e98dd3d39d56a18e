namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// To export the tree to a data projection.
    /// </summary>
    public interface IDataProjectionExporter
    {
        /// <summary>
        /// Export.
        /// </summary>
        void Export();
    }
}
