namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The static values provider
    /// </summary>
    public interface IStaticValuesProvider
    {
        /// <summary>
        /// Gets the possible values.
        /// </summary>
        IEnumerable<PossibleValue> PossibleValues { get; }
    }
}
