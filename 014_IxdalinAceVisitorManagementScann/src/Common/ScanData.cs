/*
 * Holds one field from a scan: its index, Pr22 FieldId and Status, and its value as an untyped
 * object.
 */
using Pr22.Processing;
using System;

namespace Ixdalin.Ace.VisitorManagement.Scanner.Common
{
    public class ScanData
    {
        public Int32 Index { get; set; }
        public FieldId FieldId { get; set; }
        public object Value { get; set; }
        public Status Status { get; set; }
    }
}
