/*
 * Links newly added nodes into kits. The constructor subscribes to node changes for every product
 * that has an interface whose Behavior is a prefix of the class name. NodeChanged handles
 * additions only: it first fills the new node's up-direction kit interface with available nodes,
 * then, if the node has down-direction kit interfaces and no kit link yet, connects it into one
 * available kit that still has room. SatisfyBacklog does nothing and reports success, so all the
 * work happens on node addition.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp;

public class KitInterfaceBehavior : IRuntimeInterfaceBehavior, IRuntimeChangeNodeObserver
{
  private IRuntimeHelper _runtimeHelper;

  public KitInterfaceBehavior(
    IRuntimeHelper runtimeHelper,
    IModelHelper helper,
    IRuntimeChangeController changeController)
  {
    ArgumentChecker.ThrowIfNull<IModelHelper>((() => helper));
    this._runtimeHelper = runtimeHelper;
    string name = "KitInterfaceBehavior";
    IEnumerable<ProductInfo> allProducts = helper.AllProducts;
    ((IEnumerable<ProductInfo>) ((IEnumerable<ProductInfo>) allProducts.Where<ProductInfo>((Func<ProductInfo, bool>) (s => s.Interfaces.Any<KeyValuePair<int, InterfaceInfo>>((Func<KeyValuePair<int, InterfaceInfo>, bool>) (r => r.Value.Model.Behavior != null && name.StartsWith(r.Value.Model.Behavior)))))).ToList<ProductInfo>()).ForEach<ProductInfo>((Action<ProductInfo>) (s => changeController.SubscribeNodeChanged(s.Id, (IRuntimeChangeNodeObserver) this)));
  }

  public void NodeChanged(RuntimeChangeNode change, SearchContext context)
  {
    ArgumentChecker.ThrowIfNullFast(change);
    if (!change.Add)
      return;
    Node node = change.Node;
    // Kit interfaces are recognised here by their Behavior being this class, not by the name
    // prefix used in the constructor.
    List<InterfaceInfo> list = ((IEnumerable<InterfaceInfo>) node.ProductInfo.Interfaces.Values).Where<InterfaceInfo>((Func<InterfaceInfo, bool>) (s => s.Behavior is KitInterfaceBehavior)).ToList<InterfaceInfo>();
    if (list.Count <= 0)
      return;
    InterfaceInfo? first = list.FirstOrDefault<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => !i.IsDownDirection));
    if (first != null)
      this.InitializeKitStorage(node, first, context);
    List<InterfaceInfo> kitInterfaces = list.Where<InterfaceInfo>((Func<InterfaceInfo, bool>) (i => i.IsDownDirection)).ToList<InterfaceInfo>();
    if (kitInterfaces.Count <= 0 || this.IsAlreadyKitMarked(node))
      return;
    this.MarkAsKit(node, (IEnumerable<InterfaceInfo>) kitInterfaces, context);
  }

  public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context) => true;

  private void MarkAsKit(
    Node newNode,
    IEnumerable<InterfaceInfo> kitInterfaces,
    SearchContext context)
  {
    // These are the products that any down kit interface can hold; candidates of other products
    // are skipped.
    HashSet<ProductInfo> storableProducts = new HashSet<ProductInfo>(kitInterfaces.SelectMany<InterfaceInfo, ProductInfo>((Func<InterfaceInfo, IEnumerable<ProductInfo>>) (s => (IEnumerable<ProductInfo>) s.Products)));
    using (IEnumerator<Node> enumerator = this._runtimeHelper.FindAvailable(newNode, context).GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        Node node = enumerator.Current;
        if (storableProducts.Contains(node.ProductInfo))
        {
          InterfaceInfo kitInterface = kitInterfaces.First<InterfaceInfo>((Func<InterfaceInfo, bool>) (s => s.Products.Contains(node.ProductInfo)));
          ProductInfo pi = newNode.ProductInfo;
          int multiplicity = kitInterface.Multiplicity;
          // A candidate takes newNode only while it holds fewer nodes of newNode's product than
          // the interface multiplicity. The loop stops after the first connection, so a node joins
          // at most one kit per addition.
          if (node.Connections[kitInterface.Id].Nodes.Where<Node>((Func<Node, bool>) (s => s.ProductInfo == pi)).Count<Node>() < multiplicity)
          {
            this._runtimeHelper.Connect(newNode, kitInterface, node, context);
            break;
          }
        }
      }
    }
  }

  private void InitializeKitStorage(Node newNode, InterfaceInfo first, SearchContext context)
  {
    Connection connection = newNode.Connections[first.Id];
    foreach (Node node in this._runtimeHelper.FindAvailable(newNode, first, context))
    {
      if (!this.IsAlreadyKitMarked(node))
      {
        ProductInfo pi = node.ProductInfo;
        // Each candidate's limit is its own product's multiplicity on this interface id, compared
        // with how many nodes of that product newNode already holds. Candidates already linked
        // into a kit are skipped.
        int multiplicity = pi.Interfaces[first.Id].Multiplicity;
        if (connection.Nodes.Where<Node>((Func<Node, bool>) (s => s.ProductInfo == pi)).Count<Node>() < multiplicity)
        {
          this._runtimeHelper.Connect(node, pi.Interfaces[first.Id], newNode, context);
        }
      }
    }
  }

  /// <summary>
  /// A node counts as kit-marked when any non-empty down-direction connection uses a
  /// KitInterfaceBehavior interface.
  /// </summary>
  private bool IsAlreadyKitMarked(Node node) => node.Connections.Values.FirstOrDefault<Connection>((Func<Connection, bool>) (s => s.Nodes.Count > 0 && s.InterfaceInfo.IsDownDirection && s.InterfaceInfo.Behavior is KitInterfaceBehavior)) != null;
}
