namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// A service to manage norm violations of model elements.
    /// </summary>
    public class ValidationNormsService : IValidationNormsService
    {
        /// <summary>
        /// A collection of nodes to register violations of a norm for.
        /// </summary>
        private readonly Dictionary<Node, string> _nodes;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationNormsService"/> class.
        /// </summary>
        public ValidationNormsService()
        {
            // Keys compare by Node's equality and hash code, so a null node throws in every method
            // here.
            this._nodes = new Dictionary<Node, string>();
        }

        /// <summary>
        /// Determines if the given node is registered to violate a norm.
        /// </summary>
        /// <param name="node">The node to evaluate.</param>
        /// <param name="norm">If the node violates a norm, the norm that is associated with the node; otherwise <c>string.Empty</c>.</param>
        /// <returns><c>true</c> if the node is found; <c>false</c> otherwise.</returns>
        public bool DisplaysNotAllowedByNorm(Node node, out string norm)
        {
            if (this._nodes.ContainsKey(node))
            {
                // A node registered with an empty or null norm still reports true, so callers must
                // test the return value rather than the norm text.
                norm = this._nodes[node];
                return true;
            }

            norm = string.Empty;
            return false;
        }

        /// <summary>
        /// Registers or un-registers the given node to violate a norm.
        /// </summary>
        /// <param name="node">The node to register or un-register for.</param>
        /// <param name="displaysNotAllowed"><c>true</c> to register, <c>false</c> to remove.</param>
        /// <param name="norm">The related letter to the norm.</param>
        public void RegisterNorm(Node node, bool displaysNotAllowed, string norm)
        {
            if (displaysNotAllowed)
            {
                if (!this._nodes.ContainsKey(node))
                {
                    // First registration adds the entry; a later call with true overwrites the
                    // stored norm, so each node keeps only its latest norm and duplicates never
                    // throw.
                    this._nodes.Add(node, norm);
                }
                else
                {
                    this._nodes[node] = norm;
                }
            }
            else
            {
                if (this._nodes.ContainsKey(node))
                {
                    // Clearing a node that was never registered does nothing, so un-registering is
                    // safe to repeat.
                    this._nodes.Remove(node);
                }
            }
        }
    }
}
