using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
  /// <summary>
  /// This converter converts a extension network extension node in a specific visibility. The visibility
  /// is based on the rank of the extension network node in the list of connected extensions. Every extension
  /// node except the last should the visibility Visible, and the last element should get the visibility Hidden,
  /// so the element is not visible but hat the same space in the UI.
  /// </summary>
  /// <seealso cref="System.Windows.Data.IValueConverter" />
  public class NetworkingExtensionElementPositionVisibility : IValueConverter
  {
    /// <summary>
    /// Converts a value. 
    /// </summary>
    /// <param name="value">The value produced by the binding source.</param>
    /// <param name="targetType">The type of the binding target property.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>
    /// A converted value. If the method returns null, the valid null value is used.  
    /// </returns>
    /// <exception cref="System.ArgumentException">Invalid value</exception>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      ArgumentChecker.ThrowIfNullFast(value);
      if (value is Node node)
      {
        IModelHelper helper = node.RuntimeContext.Helper;
        // Interface ids are looked up on every call, from the node's own runtime context.
        int opcExtensionId = helper.GetInterfaceIdByName(FireModelDefinitions.OpcExtensionsInterface);
        int vaExtensionId = helper.GetInterfaceIdByName(FireModelDefinitions.VaExtensionsInterface);
        int panelRemoteConnectorId = helper.GetInterfaceIdByName(FireModelDefinitions.PanelInterfaceToPanel);
        Node panelNode;
        if (node.Connections.TryGetValue(opcExtensionId, out var opcConnection))
        {
          // The extension's first connected node is taken as the remote side, and the panel is
          // reached through its panel-to-panel connection. First() and the indexer throw if either
          // connection is empty or missing.
          panelNode = opcConnection.Nodes.First().Connections[panelRemoteConnectorId].Nodes.First();
        }
        else if (node.Connections.TryGetValue(vaExtensionId, out Connection vaConnection))
        {
          panelNode = vaConnection.Nodes.First().Connections[panelRemoteConnectorId].Nodes.First();
        }
        else
        {
          // Only nodes attached through an OPC or VA extension interface are valid. Other Node
          // values fail here, while non-Node values fall through to Visible.
          throw new ArgumentException("Invalid value");
        }

        var extensions = NetworkingHelper.GetExtensions(panelNode);
        // IndexOf returns -1 for a node not in the list, so for an empty list (Count - 1 == -1) an
        // absent node is also Hidden. With three extensions, only index 2 is Hidden.
        if (extensions.IndexOf(node) == extensions.Count - 1)
        {
          // Hidden keeps the layout slot, unlike Collapsed, so the other entries keep their
          // positions.
          return System.Windows.Visibility.Hidden;
        }
      }

      return System.Windows.Visibility.Visible;
    }

    /// <summary>
    /// Converts a value. 
    /// </summary>
    /// <param name="value">The value that is produced by the binding target.</param>
    /// <param name="targetType">The type to convert to.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>
    /// A converted value. If the method returns null, the valid null value is used.
    /// </returns>
    /// <exception cref="System.InvalidOperationException">
    /// Explicit conversion is not allowed.
    /// </exception>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new InvalidOperationException();
    }
  }
}
