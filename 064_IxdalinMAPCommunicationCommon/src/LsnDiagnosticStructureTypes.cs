using System;

namespace Ixdalin.MAP.Communication.Common
{
    /// <summary>
    /// This enumeration contains all possible structure types for the LSN Diagnostics.
    /// </summary>
    [Serializable]
    public enum LsnDiagnosticStructureTypes : byte
    {
        /// <summary>
        /// Invalid structure type.
        /// </summary>
        Invalid, 
        /// <summary>
        /// This structure type represents a function from which results can be expected.
        /// </summary>
        Function, 
        /// <summary>
        /// This structure type represents a complex value (a value containing a list of other values).
        /// </summary>
        ComplexValue, // value with header (which describes the whole list)
        /// <summary>
        /// This structure type represents a value.
        /// </summary>
        Value, // description and value, only single valueID per element
        /// <summary>
        /// This structure type represents an autodetection element.
        /// </summary>
        AutoDetectionElement, // data payload for listing all autodetection found elements
        /// <summary>
        /// This structure type represents an autodetection stattus.
        /// </summary>
        AutoDetectionStatus, // autodetection status message
        /// <summary>
        /// This is the last enum entry.
        /// </summary>
        Count // last one
    }
}
