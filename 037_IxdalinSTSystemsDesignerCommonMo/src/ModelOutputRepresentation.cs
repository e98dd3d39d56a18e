using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// A Output representation of the Model
    /// </summary>
    public class ModelOutputRepresentation
    {
        /// <summary>
        /// Initializes via a given runtime context
        /// </summary>
        /// <param name="runtimeContext">The runtime context.</param>
        public ModelOutputRepresentation(IRuntimeContext runtimeContext)
        {
            // The context is stored without a null check, and its setter is private, so this
            // object never swaps the context it was built with.
            RuntimeContext = runtimeContext;
        }

        public IRuntimeContext RuntimeContext { get; private set; }
    }
}
