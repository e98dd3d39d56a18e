/*
 * Defines the documents template, with the columns CTN, product description and "Documents", and
 * reports support for document export and for multiple export formats. Its export metadata drops
 * the "Documents" column placeholder and appends one placeholder for each kind of document link.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
  internal class BomDocumentsTemplate : BaseBomTemplate
  {
    private string[] DocumentsTargetPlaceholders { get; } = new string[8]
    {
      "DataSheetUrl",
      "InstallationManualUrl",
      "InstallationNoteUrl",
      "QuickInstallationGuideUrl",
      "OperationManualUrl",
      "QuickUserGuideUrl",
      "BrochureUrl",
      "BimFileUrl"
    };

    public override string DisplayName => Ixdalin.ST.SystemsDesigner.Common.Model.Imp.TextResources.Resources.BomDocumentsTemplateName;

    public override string Id => "BomDocumentsTemplateName";

    /// <summary>
    /// There are two entries: the CSV and Excel flags combined, then the default enum value.
    /// </summary>
    public override BomExportType[] ExportTypes => new BomExportType[2]
    {
      BomExportType.CSV | BomExportType.Excel,
      default(BomExportType)
    };

    public override bool SupportsMultipleExportFormats => true;

    public override BomExportMetadata ExportMetadata
    {
      get
      {
        // Each document kind becomes a placeholder; for example, "DataSheetUrl" gives
        // "[DataSheetUrl_Values]".
        string[] array = ((IEnumerable<string>) this.DocumentsTargetPlaceholders).Select<string, string>((Func<string, string>) (c => "[" + c + "_Values]")).ToArray<string>();
        // With the current columns, the placeholders are "[CTN_Values]" and
        // "[ProductDescription_Values]", followed by the eight document placeholders, for ten in
        // all.
        return new BomExportMetadata()
        {
          Types = this.ExportTypes,
          TemplateId = this.Id,
          TargetPlaceholders = ((IEnumerable<string>) this.SupportedColumns).Where<string>((Func<string, bool>) (c => c != "Documents")).Select<string, string>((Func<string, string>) (c => "[" + c + "_Values]")).Concat<string>((IEnumerable<string>) array).ToArray<string>()
        };
      }
    }

    public override bool SupportsDocumentExport => true;

    protected override string[] SupportedColumns { get; } = new string[3]
    {
      "CTN",
      "ProductDescription",
      "Documents"
    };
  }
}
