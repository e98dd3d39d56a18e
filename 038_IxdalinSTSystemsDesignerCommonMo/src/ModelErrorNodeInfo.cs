using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// Arbitrary data for model error
    /// </summary>
    internal class ModelErrorNodeInfo
    {
        /// <summary>
        /// Starts as null until a list is assigned.
        /// </summary>
        public List<ErrorEntry> Errors { get; set; }
    }
}
