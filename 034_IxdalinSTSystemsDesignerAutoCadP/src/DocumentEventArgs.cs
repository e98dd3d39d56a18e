using System;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    /// <summary>
    /// Represents the document EventArgs
    /// </summary>
    public class DocumentEventArgs : EventArgs
    {
        /// <summary>
        /// Document and FilePath are separate values, so a document can be reported before it has a
        /// path on disk.
        /// </summary>
        public string Document { get; set; }
        public string FilePath { get; set; }
    }
}
