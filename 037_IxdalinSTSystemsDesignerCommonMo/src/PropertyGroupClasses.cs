namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The classes of property groups; a group id starts with the name of its class.
    /// </summary>
    public static class PropertyGroupClasses
    {
        public const string Accessories = "Accessories";

        public const string Specific = "Specific";

        public const string General = "General";

        /// <summary>
        /// The classes in the order they are matched against a group id.
        /// </summary>
        public static readonly IReadOnlyList<string> Sequence = new[] { Accessories, Specific, General };
    }
}
