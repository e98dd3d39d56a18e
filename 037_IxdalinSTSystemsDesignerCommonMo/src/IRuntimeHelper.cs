/*
 * Declares the node-tree operations that IRuntime passes to DoTransaction actions. They check and
 * make connections, disconnect nodes, create, add, replace and remove nodes, find available nodes,
 * and initialize loaded nodes. Almost every method takes a SearchContext, which is the context an
 * IRuntime transaction supplies.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Collections.Generic;

    public interface IRuntimeHelper
    {
        bool CanConnect(ProductInfo product, int count, InterfaceInfo interfaceInfo, Node host);

        Node Create(ProductInfo productInfo, int count, SearchContext context, Node temporaryParent);

        Node CreateNewAndConnect(ProductInfo productInfo, int count, InterfaceInfo interfaceInfo, Node node, SearchContext searchContext);

        Node Add(Node node, Node parent, Node nextNode, SearchContext searchContext);

        /// <summary>
        /// replaceInterface is optional and defaults to null. overrideProperty has the same string
        /// and object pair shape as in IPropertyService.CopyProperties.
        /// </summary>
        Node Replace(Node oldNode, ProductInfo product, Tuple<string, object> overrideProperty, SearchContext context, InterfaceInfo replaceInterface = null);

        void Remove(Node node, SearchContext context);

        /// <summary>
        /// There are three FindAvailable overloads. This one returns a single node and takes
        /// respectCapacity, the next returns many nodes for an interface, and the last returns many
        /// nodes with no interface given.
        /// </summary>
        Node FindAvailable(Node node, InterfaceInfo interfaceInfo, SearchContext context, bool respectCapacity);

        IEnumerable<Node> FindAvailable(Node node, InterfaceInfo interfaceInfo, SearchContext context);

        IEnumerable<Node> FindAvailable(Node node, SearchContext context);

        void Connect(Node node, InterfaceInfo interfaceInfo, Node host, SearchContext context, int positionInHost = -1);

        void Disconnect(Node node, InterfaceInfo interfaceInfo, Node host, SearchContext context);

        void InitLoaded(Node node, bool rooted, SearchContext context);
    }
}
