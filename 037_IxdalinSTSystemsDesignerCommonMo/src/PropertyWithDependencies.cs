namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// A stored option value with the serialized values of the options it depends on.
    /// </summary>
    public class PropertyWithDependencies
    {
        public object Value { get; set; }

        public Dictionary<string, string> Dependencies { get; set; } = new Dictionary<string, string>();
    }
}
