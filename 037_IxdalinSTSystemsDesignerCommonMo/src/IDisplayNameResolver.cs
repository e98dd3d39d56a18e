namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// To provide a display name based on a PropertyDefinition nameId.
    /// </summary>
    public interface IDisplayNameResolver
    {
        /// <summary>
        /// Get the display name for the PropertyDefinition with the given nameId.
        /// </summary>
        /// <param name="nameId">The nameId.</param>
        /// <returns>The display name.</returns>
        string GetDisplayName(string nameId);
    }
}
