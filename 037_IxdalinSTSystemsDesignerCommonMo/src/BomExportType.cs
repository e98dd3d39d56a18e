namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;

    /// <summary>
    /// The file formats a BOM template can be exported to.
    /// </summary>
    [Flags]
    public enum BomExportType
    {
        None = 0,
        CSV = 1,
        Excel = 2,
        RtfFile = 4
    }
}
