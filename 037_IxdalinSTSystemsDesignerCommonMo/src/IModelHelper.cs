namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// Queries on the product catalogue and on the node tree: parents, children, scopes, interfaces
    /// and attributes.
    /// </summary>
    public interface IModelHelper
    {
        IEnumerable<ProductInfo> AllProducts { get; }

        /// <summary>
        /// Subset of AllProducts that lies within a scope.
        /// </summary>
        IEnumerable<ProductInfo> ScopedProducts { get; }

        string[] AllCtns { get; }

        /// <summary>
        /// Interface ids that form the tree structure.
        /// </summary>
        int[] TreeInterfaces { get; }

        ProductInfo GetProductById(int productId);

        bool SupportsQuantity(ProductInfo productInfo);

        /// <summary>
        /// The out value is the parent's interface that leads to this node.
        /// </summary>
        Node GetParent(Node node, out InterfaceInfo interfaceToChild);

        Node GetParent(Node node);

        /// <summary>
        /// Like GetParent, but can also return a temporary parent.
        /// </summary>
        Node GetParentOrTemp(Node node);

        ProductInfo FindProduct(string name);

        /// <summary>
        /// Looks up a product by CTN; attributeId selects which attribute decides the main product.
        /// </summary>
        ProductInfo FindMainProductByCtn(string ctn, int attributeId = -1);

        /// <summary>
        /// Returns the scoped <see cref="InterfaceInfo"/> object via <see name="interfaceName"/> name.
        /// </summary>
        /// <param name="node">The concerned node.</param>
        /// <param name="interfaceName">Name of the interface.</param>
        /// <returns>Corresponding interface.</returns>
        InterfaceInfo GetInterfaceByName(Node node, string interfaceName);

        /// <summary>
        /// Returns the <see cref="InterfaceInfo"/> object via <see name="interfaceName"/> name.
        /// </summary>
        /// <param name="interfaceName">Name of the interface.</param>
        /// <returns>Corresponding interface.</returns>
        IEnumerable<InterfaceInfo> GetInterfaceByName(string interfaceName);

        /// <summary>
        /// Id of the named interface; the by-name lookups above return the objects instead.
        /// </summary>
        int GetInterfaceIdByName(string interfaceName);

        /// <summary>
        /// Retrieves the backward interface based on the given <see cref="InterfaceInfo"/>.
        /// </summary>
        /// <param name="i">The given <see cref="InterfaceInfo"/>.</param>
        /// <returns>Resulting backward interface.</returns>
        InterfaceInfo GetBackwardInterface(InterfaceInfo i);

        /// <summary>
        /// Returns a <see cref="List{Node}" /> of <see cref="Node" /> that are scope-parents of the given <see cref="Node" />.
        /// </summary>
        /// <param name="node">The Node.</param>
        /// <returns>A List of Nodes that are scope parents of the given node.</returns>
        List<Node> GetScopedParents(Node node);

        /// <summary>
        /// Returns a <see cref="List{Node}" /> of <see cref="Node" /> that are scope-parents of the given <see cref="Node" />.
        /// Also lists the root node if called on such.
        /// </summary>
        /// <param name="node">The Node.</param>
        /// <returns>A List of Nodes that are scope parents of the given node.</returns>
        List<Node> GetScopedParentsIncludingRoot(Node node);

        /// <summary>
        /// Returns the parent valid at amalgam level.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>Amalgam valid parent element.</returns>
        Node GetScopedParentOrSelf(Node node);

        /// <summary>
        /// Returns a <see cref="List{ProductInfo}" /> of <see cref="ProductInfo" /> that are possible parents of the given <see cref="ProductInfo" />.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <returns>A List of product infos that are possible parents of the product.</returns>
        List<ProductInfo> GetParents(ProductInfo product);

        /// <summary>
        /// Id of the attribute with the given name.
        /// </summary>
        int GetAttributeId(string name);

        /// <summary>
        /// Returns the product's attribute value, or fallback when the product lacks it.
        /// </summary>
        decimal GetAttributeWithFallback(ProductInfo p, int attr, decimal fallback);

        /// <summary>
        /// Children within the node's scope; the WithSelf variant also includes the node itself.
        /// </summary>
        List<Node> GetInScopeChildren(Node node);

        List<Node> GetInScopeChildrenWithSelf(Node node);

        IEnumerable<Node> GetScopedChildren(Node node);

        /// <summary>
        /// All scoped descendants, not only the direct children.
        /// </summary>
        IEnumerable<Node> GetScopedChildrenRecursively(Node node);

        /// <summary>
        /// Scope can be asked for an interface, a node or a product; GetScope names the node's
        /// scope.
        /// </summary>
        bool IsScoped(InterfaceInfo interfaceInfo);

        bool IsScoped(Node node);

        bool IsScoped(ProductInfo product);

        string GetScope(Node node);

        /// <summary>
        /// Gets a list of all direct scoped interfaces from the specified group.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="groupName">Name of the ports group.</param>
        /// <returns>A list of interfaces</returns>
        IEnumerable<InterfaceInfo> GetInterfaceGroup(ProductInfo product, string groupName);

        /// <summary>
        /// Gets a list of all direct scoped interfaces from the specified group.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <param name="interfaceInfo">The interface of the group.</param>
        /// <returns>A list of interfaces</returns>
        IEnumerable<InterfaceInfo> GetInterfaceGroup(ProductInfo product, InterfaceInfo interfaceInfo);

        /// <summary>
        /// Children of root; the overload with depth limits how many levels are visited.
        /// </summary>
        IEnumerable<Node> GetChildren(Node root);

        IEnumerable<Node> GetChildren(Node root, int depth);

        /// <summary>
        /// Gets the next node by going upwards.
        /// </summary>
        /// <param name="node">The current node.</param>
        /// <param name="parent">The parent node.</param>
        /// <returns>The next node.</returns>
        Node GetNextSameLevelNode(Node node, out Node parent);

        /// <summary>
        /// Reads an attribute value converted to T.
        /// </summary>
        T GetObjectValue<T>(AttributeInfo attributes, int attributeId);

        /// <summary>
        /// Secondary and accessory interfaces are treated differently from the main ones.
        /// </summary>
        bool IsSecondaryInterface(InterfaceInfo inter);

        bool IsAccessoryInterface(InterfaceInfo inter);

        /// <summary>
        /// Gets a value indicating whether the node is redundant.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>A value indicating whether the node is redundant.</returns>
        bool IsRedundant(Node node);

        /// <summary>
        /// Gets a value indicating whether the product is redundant.
        /// </summary>
        /// <param name="product">The product.</param>
        /// <returns>A value indicating whether the product is redundant.</returns>
        bool IsRedundant(ProductInfo product);

        /// <summary>
        /// Gets the full path in tree.
        /// </summary>
        /// <param name="node">Gets the full path.</param>
        /// <returns>Full path in tree</returns>
        string GetFullPathInTree(Node node);
    }
}
