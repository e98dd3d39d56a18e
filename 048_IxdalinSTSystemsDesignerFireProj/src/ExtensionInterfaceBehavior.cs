using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  /// <summary>
  /// The interface behavior implementation for the <see cref="FireModelDefinitions.OpcExtensionsInterface"/> interface.
  /// It checks the connection count of the <see cref="FireModelDefinitions.OpcExtensionsInterface"/> and <see cref="FireModelDefinitions.VaExtensionsInterface"/> interfaces.
  /// It creates a new empty node and connect it if there's no connection.
  /// </summary>
  /// <seealso cref="IRuntimeInterfaceBehavior" />
  public class ExtensionInterfaceBehavior : IRuntimeInterfaceBehavior
  {
    #region private fields

    private readonly IRuntime _runtime;
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly int _opcExtensionInterfaceId;
    private readonly int _vaExtensionInterfaceId;

    #endregion

    #region constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="ExtensionInterfaceBehavior" /> class.
    /// </summary>
    /// <param name="runtime">The runtime.</param>
    /// <param name="runtimeHelper">The runtime helper.</param>
    /// <param name="modelHelper">The model helper.</param>
    public ExtensionInterfaceBehavior(IRuntime runtime, IRuntimeHelper runtimeHelper, IModelHelper modelHelper)
    {
      ArgumentChecker.ThrowIfNullFast(modelHelper);

      _runtime = runtime;
      _runtimeHelper = runtimeHelper;
      _opcExtensionInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.OpcExtensionsInterface);
      _vaExtensionInterfaceId = modelHelper.GetInterfaceIdByName(FireModelDefinitions.VaExtensionsInterface);
    }

    #endregion

    #region public methods

    /// <summary>
    /// This method is called to search backlog on node and its connections of the FireModelDefinitions.OpcExtensionsInterface and FireModelDefinitions.VaExtensionsInterface interfaces.
    /// </summary>
    /// <param name="node">The node on which the search is being performed.</param>
    /// <param name="interfaceInfo">The <see cref="InterfaceInfo" /> on which the search is being performed.</param>
    /// <param name="context">The search context.</param>
    /// <returns>
    /// Returns true, if search could be performed successfully otherwise, false.
    /// </returns>
    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(node);
      ArgumentChecker.ThrowIfNullFast(context);
      // Unrooted nodes are not part of the project tree, so nothing is created for them. Returning
      // true still reports the search as satisfied.
      if (!node.IsRooted)
      {
        return true;
      }

      // The mode is read from the project root once, so both created extensions receive the same
      // property value.
      var networkModeProperty = _runtime.Root.PropertyBag.GetProperty(FireModelDefinitions.NetworkModeProperty);
      // Both creations and their property writes run in one transaction, so they are grouped as a
      // single change.
      using (_runtime.StartTransaction("SynchronizeTechnologyOrModeTransaction"))
      {
        // A slot is filled only when the product defines the interface and the connection exists
        // with no nodes. A connected slot is left alone, so repeated calls add at most one node
        // per interface.
        if (node.ProductInfo.Interfaces.TryGetValue(_opcExtensionInterfaceId, out var opcInterfaceInfo)
            && node.Connections.TryGetValue(_opcExtensionInterfaceId, out var opcConnection) && opcConnection.Nodes.Count == 0)
        {
          // The first allowed product is used, with a count of 1. Products must not be empty, or
          // First() throws.
          var createdNode = _runtimeHelper.CreateNewAndConnect(opcInterfaceInfo.Products.First(), 1, opcInterfaceInfo, node, context);
          createdNode.PropertyBag.SetProperty(FireModelDefinitions.NetworkModeProperty, networkModeProperty);
        }

        // The VA check is independent of the OPC one, so a panel exposing both interfaces gets one
        // node on each.
        if (node.ProductInfo.Interfaces.TryGetValue(_vaExtensionInterfaceId, out var vaInterfaceInfo)
            && node.Connections.TryGetValue(_vaExtensionInterfaceId, out var vaConnection) && vaConnection.Nodes.Count == 0)
        {
          var createdNode = _runtimeHelper.CreateNewAndConnect(vaInterfaceInfo.Products.First(), 1, vaInterfaceInfo, node, context);
          createdNode.PropertyBag.SetProperty(FireModelDefinitions.NetworkModeProperty, networkModeProperty);
        }
      }

      return true;
    }

    #endregion
  }
}
