namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Copies a node to the clipboard and restores it later as a new node.
    /// </summary>
    public interface IClipboardService
    {
        /// <summary>
        /// Take the data as a serializable snapshot off the node.
        /// </summary>
        /// <param name="node">The node.</param>
        void SetData(Node node);
        
        /// <summary>
        /// Check if the clipboard contains a node that can be connected via the interface.
        /// </summary>
        /// <param name="interfaceName">Name of the interface.</param>
        /// <returns>
        /// <c>true</c> if the clipboard contains a node that can be connected via the given interface, else <c>false</c>.
        /// </returns>
        bool Contains(string interfaceName);

        /// <summary>
        /// Restore the node form the clip board (runtime connection status shall not be restored).
        /// </summary>
        /// <param name="runtimeContext">The runtime context for the node.</param>
        /// <returns>Restored node.</returns>
        Node GetData(IRuntimeContext runtimeContext);
    }
}
