/*
 * Links a node to an alternate root. It reads the interface's AlternateConnectionRoot attribute as
 * an interface name, finds the node already connected through that root, and makes sure a node of
 * the parent's product exists beneath it. When none exists, it creates one instance of the
 * interface's first product under the parent, through that product's first tree down interface,
 * and then connects the node to it. The constructor resolves the attribute id once and every call
 * reuses it.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

internal class AlternateConnectionInterfaceBehavior : IRuntimeInterfaceBehavior
{
  private readonly int _alternateConnectionRootAttributeId;
  private IModelHelper _modelHelper;
  private IRuntimeHelper _runtimeHelper;

  public AlternateConnectionInterfaceBehavior(
    IModelHelper modelHelper,
    IRuntimeHelper runtimeHelper)
  {
    this._modelHelper = modelHelper;
    this._runtimeHelper = runtimeHelper;
    this._alternateConnectionRootAttributeId = modelHelper.GetAttributeId("AlternateConnectionRoot");
  }

  public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
  {
    ArgumentChecker.ThrowIfNullFast(node);
    ArgumentChecker.ThrowIfNullFast(interfaceInfo);
    // First throws when the attribute's name matches no interface.
    InterfaceInfo alternateRoot = this._modelHelper.GetInterfaceByName(interfaceInfo.Attributes[this._alternateConnectionRootAttributeId]).First<InterfaceInfo>();
    Node alternateRootNode = node.Connections[((Entity) alternateRoot.Model).Id].Nodes.FirstOrDefault<Node>();
    InterfaceInfo interfaceBetween;
    Node parent = this._modelHelper.GetParent(node, out interfaceBetween);
    // Returns false without changing anything when the node has no parent or nothing is connected
    // on the alternate root connection.
    if (parent == null || alternateRootNode == null)
      return false;
    if (!this.GetAllChildren(alternateRootNode).Any<Node>((Func<Node, bool>) (c => c.ProductInfo == parent.ProductInfo)))
    {
      ProductInfo product = interfaceInfo.Products.First<ProductInfo>();
      Node created = this._runtimeHelper.CreateNewAndConnect(product, 1, product.DownInterfaces.First<InterfaceInfo>((Func<InterfaceInfo, bool>) (inter => inter.IsTree)), parent, context);
      this._runtimeHelper.Connect(node, interfaceInfo, created, context);
    }
    return true;
  }

  private IEnumerable<Node> GetAllChildren(Node node)
  {
    List<Node> list = new List<Node>();
    IEnumerable<Node> children = this._modelHelper.GetChildren(node);
    list.AddRange(children);
    // Besides the direct children, each child's neighbours over connections that are not
    // down-direction are added, and Distinct drops nodes reached both ways.
    list.AddRange(children.SelectMany<Node, Node>((Func<Node, IEnumerable<Node>>) (c => c.Connections.Values.Where<Connection>((Func<Connection, bool>) (con => !con.InterfaceInfo.IsDownDirection)).SelectMany<Connection, Node>((Func<Connection, IEnumerable<Node>>) (con => con.Nodes)))));
    return list.Distinct<Node>();
  }
}
