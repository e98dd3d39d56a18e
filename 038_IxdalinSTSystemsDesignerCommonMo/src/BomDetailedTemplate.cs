/*
 * Defines the detailed bill template, with the SAP number, CTN, SAP material description and
 * quantity columns; all node filtering and metadata come from BaseBomTemplate.
 */
using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
  internal class BomDetailedTemplate : BaseBomTemplate
  {
    public override string DisplayName => Ixdalin.ST.SystemsDesigner.Common.Model.Imp.TextResources.Resources.BomDetailedTemplateName;

    public override string Id => "BomDetailedTemplateName";

    /// <summary>
    /// This is a one-element array holding the default BomExportType value.
    /// </summary>
    public override BomExportType[] ExportTypes => new BomExportType[1];

    protected override string[] SupportedColumns { get; } = new string[4]
    {
      "SAPNumber",
      "CTN",
      "SAPMatDescription",
      "Quantity"
    };
  }
}
