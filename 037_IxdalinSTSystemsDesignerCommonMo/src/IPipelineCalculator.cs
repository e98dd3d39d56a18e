namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// To execute the pipeline calculation to adjust properties that define the capacity of the tree to match the load by it's children.
    /// </summary>
    public interface IPipelineCalculator
    {
        /// <summary>
        /// Do the calculation.
        /// </summary>
        /// <param name="node">The node for which the pipeline calculation shall be done.</param>
        /// <param name="context">Context to indicate if call is normal tree work or during reload.</param>
        void Calculate(Node node, SearchContext context);
    }
}
