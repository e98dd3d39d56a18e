using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Defines environment descriptions provider
    /// </summary>
    public interface IEnvironmentDescriptionProvider
    {
        /// <summary>
        /// Retrieving method for environment description values
        /// </summary>
        /// <returns>Returns environment descriptions.</returns>
        IEnumerable<KeyValuePair<string, string>> RetrieveValues();
    }
}
