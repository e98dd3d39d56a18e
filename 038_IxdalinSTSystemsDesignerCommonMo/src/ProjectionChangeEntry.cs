using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp 
{
    /// <summary>
    /// A projection change entry tracks changes of a projection
    /// </summary>
    internal class ProjectionChangeEntry
    {
        /// <summary>
        /// Add is null while no add or remove has been recorded for the entry.
        /// </summary>
        public bool? Add { get; set; }
        public int AddRemoveCounter { get; set; }
        public int Order { get; set; }
        public bool DeepPropertyChange { get; set; }
        public bool ErrorsChanged { get; set; }
        public HashSet<ProjectionPropertyDefinition> PropertyChanges { get; } = new HashSet<ProjectionPropertyDefinition>();
    }
}
