/*
 * Flags I2M1 output-line clients that carry the per-I2M1 limit interface when they share the line
 * with clients that do not. Each connection change on the output-line clients interface re-reads
 * every node on the remote line's clients connection. It clears the error on each limited device
 * and registers it again while any unrestricted device is present, naming the line's parent by
 * category. On disconnect, the departing node's message is also cleared.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  public class FireProtectionEquipPerI2m1LimitInterfaceBehavior : 
    IRuntimeService,
    IRuntimeInterfaceBehavior,
    IRuntimeChangeConnectionObserver
  {
    private readonly IRuntimeHelper _runtimeHelper;
    private readonly IModelErrorRegister _modelErrorRegister;
    private readonly IModelHelper _modelHelper;
    private readonly IProductNameHander _productNameHandler;
    private readonly int _outputLineClientsInterfaceId;
    private readonly int _fireEquipPerI2m1LimitInterfaceId;
    /// <summary>
    /// The class name serves as the error id, so each device holds at most one such message and
    /// Unregister removes it.
    /// </summary>
    private readonly string _errorId = nameof (FireProtectionEquipPerI2m1LimitInterfaceBehavior);

    public FireProtectionEquipPerI2m1LimitInterfaceBehavior(
      IRuntimeHelper runtimeHelper,
      IModelErrorRegister modelErrorRegister,
      IModelHelper modelHelper,
      IRuntimeChangeController runtimeChangeController,
      IProductNameHander productNameHandler)
    {
      ArgumentChecker.ThrowIfNullFast(modelHelper);
      ArgumentChecker.ThrowIfNullFast(runtimeChangeController);
      this._runtimeHelper = runtimeHelper;
      this._modelErrorRegister = modelErrorRegister;
      this._modelHelper = modelHelper;
      this._productNameHandler = productNameHandler;
      this._outputLineClientsInterfaceId = this._modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1OutputLineClientsInterface);
      this._fireEquipPerI2m1LimitInterfaceId = this._modelHelper.GetInterfaceIdByName(FireModelDefinitions.FireEquipPerI2m1LimitInterface);
      runtimeChangeController.SubscribeConnectionChanged(this._outputLineClientsInterfaceId, (IRuntimeChangeConnectionObserver) this);
    }

    /// <summary>
    /// Rooted nodes are connected to their model parent rather than the runtime root.
    /// </summary>
    public bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(node);
      ArgumentChecker.ThrowIfNullFast(context);
      ArgumentChecker.ThrowIfNullFast(interfaceInfo);
      if (node.IsRooted)
      {
        Node parent = this._modelHelper.GetParent(node);
        this._runtimeHelper.Connect(node, interfaceInfo, parent, context, -1);
      }
      return true;
    }

    public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(change);
      ArgumentChecker.ThrowIfNullFast(context);
      Node remoteNode = change.RemoteNode;
      this.CheckLimits(change.Node, remoteNode, change.Connect);
    }

    private void CheckLimits(Node node, Node i2m1OutputLine, bool connect)
    {
      // If the line has no clients connection, the default pair's Value is null and no errors are
      // refreshed.
      Connection connection = i2m1OutputLine.Connections.FirstOrDefault<KeyValuePair<int, Connection>>((Func<KeyValuePair<int, Connection>, bool>) (c => c.Key == this._outputLineClientsInterfaceId)).Value;
      List<Node> nodes = connection == null ? (List<Node>) null : connection.Nodes.ToList<Node>();
      // The output line's parent is the I2M1 whose category name appears in the message.
      Node parent = this._modelHelper.GetParent(i2m1OutputLine);
      this.RefreshErrors(nodes, parent);
      // A disconnected node may no longer be among the line's clients, so its message is cleared
      // explicitly.
      if (!connect)
        this.UnRegisterMessage(node);
    }

    private void RefreshErrors(List<Node> nodes, Node i2m1)
    {
      if (nodes == null)
        return;
      // For example, two limited devices and one unrestricted device give both limited devices the
      // error; if all clients are limited, every error is cleared. Unrestricted devices never
      // receive the message.
      List<Node> limitedDevices = nodes.Where<Node>((Func<Node, bool>) (n => n.Connections.ContainsKey(this._fireEquipPerI2m1LimitInterfaceId))).ToList<Node>();
      List<Node> unrestrictedDevices = nodes.Where<Node>((Func<Node, bool>) (n => !n.Connections.ContainsKey(this._fireEquipPerI2m1LimitInterfaceId))).ToList<Node>();
      foreach (Node device in limitedDevices)
      {
        this.UnRegisterMessage(device);
        if (unrestrictedDevices.Count != 0)
          this.RegisterMessage(i2m1, device);
      }
    }

    private void RegisterMessage(Node i2m1, Node device)
    {
      string nameByAspects = this._productNameHandler.GetNameByAspects(i2m1, new string[1]
      {
        "Category"
      });
      string formattedIndexText = string.Format(Resources.DevicesCannotBeMixed, nameByAspects);
      this._modelErrorRegister.Register(device, (string) null, this._errorId, formattedIndexText, ErrorTypes.Error | ErrorTypes.Design, (INavigationalView) null);
    }

    private void UnRegisterMessage(Node device) => this._modelErrorRegister.Unregister(device, this._errorId);
  }
}
