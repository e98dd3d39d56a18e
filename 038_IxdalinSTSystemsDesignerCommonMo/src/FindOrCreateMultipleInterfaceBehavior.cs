/*
 * Fills an interface up to each listed product's multiplicity. It reuses suitable nodes already
 * connected to the node before creating new ones with the node's count, and always returns true.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

internal class FindOrCreateMultipleInterfaceBehavior : IRuntimeInterfaceBehavior
{
  private readonly IRuntimeHelper _runtimeHelper;

  public FindOrCreateMultipleInterfaceBehavior(IRuntimeHelper runtimeHelper) => this._runtimeHelper = runtimeHelper;

  public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
  {
    ArgumentChecker.ThrowIfNullFast(node);
    ArgumentChecker.ThrowIfNullFast(interfaceInfo);
    foreach (ProductInfo product in (IEnumerable<ProductInfo>) interfaceInfo.Products)
    {
      // The multiplicity comes from the product's own interface entry with the same id. For
      // example, multiplicity 3 with one node of that product already connected runs the loop
      // twice, and each pass connects or creates one node.
      int multiplicity = product.Interfaces[interfaceInfo.Id].Multiplicity;
      for (int count = node.Connections[interfaceInfo.Id].Nodes.Where<Node>((Func<Node, bool>) (n => n.ProductInfo == product)).Count<Node>(); count < multiplicity; ++count)
      {
        Node? availableNode = this.FindAvailable(node, interfaceInfo, product);
        if (availableNode != null)
          this._runtimeHelper.Connect(node, interfaceInfo, availableNode, context);
        else
          this._runtimeHelper.CreateNewAndConnect(product, node.Count, interfaceInfo, node, context);
      }
    }
    return true;
  }

  /// <summary>
  /// Searches the nodes connected to node over any connection for one of the wanted product whose
  /// own connection on this interface id is still empty.
  /// </summary>
  private Node? FindAvailable(Node node, InterfaceInfo interfaceInfo, ProductInfo product) => node.Connections.Values.SelectMany<Connection, Node>((Func<Connection, IEnumerable<Node>>) (s => s.Nodes)).ToList<Node>().FirstOrDefault<Node>((Func<Node, bool>) (n => interfaceInfo.Products.Contains(n.ProductInfo) && n.Connections[interfaceInfo.Id].Nodes.Count == 0 && n.ProductInfo == product));
}
