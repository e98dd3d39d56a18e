namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// To provide error messages.
    /// </summary>
    public interface IErrorMessageProvider
    {
        /// <summary>
        /// Get an incon message.
        /// </summary>
        /// <param name="interfaceInfo">The interface.</param>
        /// <param name="propertyId">Id of the property causing the inconsistency.</param>
        /// <returns>The message.</returns>
        string GetMessage(InterfaceInfo interfaceInfo, string propertyId);

        /// <summary>
        /// Get an incon message for a node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="interfaceInfo">The interface.</param>
        /// <returns>The message.</returns>
        string GetMessage(Node node, InterfaceInfo interfaceInfo);

        /// <summary>
        /// Get an incon message for a node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="propertyId">Id of the property causing the inconsistency.</param>
        /// <returns>The message.</returns>
        string GetMessage(Node node, string propertyId);
    }
}
