using System;
using System.ComponentModel;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// Heading types for the LSN Diagnostic
    /// Headings define hierarchy ordering. We assume single-level unordered lists for headers only, stored in ValueID 
    /// </summary>
    [Serializable]
    public enum LsnDiagnosticHeadingTypes : byte
    {
        /// <summary>
        /// A heading is stored as a ValueID value (see the HEADING value ID). The numbers give
        /// identity only, with no nesting or display order. The Description strings repeat the
        /// member names.
        /// </summary>
        [Description("BasicBoardCurrentErrors")]
        BasicBoardCurrentErrors = 0x00,
        [Description("CurrentErrors")]
        CurrentErrors = 0x01,
        [Description("DiagnosticHistory")]
        DiagnosticHistory = 0x02,
        [Description("ModuleDYNDataHeading")]
        ModuleDYNDataHeading = 0x03,
        [Description("ModuleStatusHeading")]
        ModuleStatusHeading = 0x04,
        [Description("ModuleInformationHeading")]
        ModuleInformationHeading = 0x05,
        [Description("StoredErrors")]
        StoredErrors = 0x06,
        [Description("TagList")]
        TagList = 0x07,
    }
}
