/*
 * Supplies the shared behavior of bill-of-materials templates. Derived classes give a display
 * name, an id, export types and a column list. The base turns these into export metadata and
 * column filtering, and it decides which nodes enter the bill. A node is kept only when it is
 * rooted and has a taxonomy. It must also have no filled down connection of behavior "Kit", no
 * filled up connection of behavior "AdditionalLineElement", and no ignore attribute set to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
  internal abstract class BaseBomTemplate : IBomTemplate
  {
    public abstract string DisplayName { get; }

    public abstract string Id { get; }

    public abstract BomExportType[] ExportTypes { get; }

    /// <summary>
    /// This is built anew on each read, and each supported column is wrapped as a placeholder; for
    /// example, "CTN" becomes "[CTN_Values]".
    /// </summary>
    public virtual BomExportMetadata ExportMetadata => new BomExportMetadata()
    {
      Types = this.ExportTypes,
      TemplateId = this.Id,
      TargetPlaceholders = this.SupportedColumns.Select<string, string>((Func<string, string>) (c => "[" + c + "_Values]")).ToArray<string>()
    };

    public virtual BomType Type => BomType.TopLevelContainer;

    public virtual bool SupportsGrouping => true;

    protected abstract string[] SupportedColumns { get; }

    public virtual bool SupportsMultipleExportFormats => false;

    public virtual bool SupportsDocumentExport => false;

    public virtual bool Filter(Node node)
    {
      // The checks short-circuit in order, so null or unrooted nodes never reach the taxonomy,
      // connection or attribute lookups.
      return node != null && node.IsRooted && node.ProductInfo.Taxonomy != null && !this.IsKitNode(node) && !this.IsAdditionalNode(node) && !BaseBomTemplate.IgnoreDeviceInBom(node);
    }

    public bool FilterColumn(string columnId) => ((IEnumerable<string>) this.SupportedColumns).Contains<string>(columnId);

    public override string ToString() => this.DisplayName;

    private bool IsKitNode(Node node)
    {
      // Only connections that hold at least one node count, so an empty kit interface does not
      // exclude the node.
      return node.Connections.Values.FirstOrDefault<Connection>((Func<Connection, bool>) (s => s.Nodes.Count > 0 && s.InterfaceInfo.IsDownDirection && s.InterfaceInfo.Model.Behavior == "Kit")) != null;
    }

    private bool IsAdditionalNode(Node node)
    {
      return node.Connections.Values.FirstOrDefault<Connection>((Func<Connection, bool>) (s => s.Nodes.Count > 0 && !s.InterfaceInfo.IsDownDirection && s.InterfaceInfo.Model.Behavior == "AdditionalLineElement")) != null;
    }

    private static bool IgnoreDeviceInBom(Node node)
    {
      int attributeId = node.RuntimeContext.Helper.GetAttributeId(ModelDefinitions.IgnoreBomViewAttribute);
      // A missing attribute, or any value other than 1, keeps the device in the bill.
      return node.ProductInfo.Attributes.TryGet(attributeId, out int value) && value == 1;
    }
  }
}
