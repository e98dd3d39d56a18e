using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Power Node Calculation data class to store Output and Input Power Scheme Current value.
    /// </summary>
    internal class PowerNodeCalculation
    {
        /// <summary>
        /// Gets or sets the output data.
        /// </summary>
        /// <value>
        /// The output data.
        /// </value>
        public PowerSchemeCurrentData OutputData { get; set; }

        /// <summary>
        /// Gets or sets the input data.
        /// </summary>
        /// <value>
        /// The input data.
        /// </value>
        public PowerSchemeCurrentData InputData { get; set; }
    }
}
