namespace Ixdalin.VALVOZA.Providers
{
    /// <summary>
    /// Provides access to resources in a project.
    /// </summary>
    internal interface IResourcesProvider
    {
        /// <summary>
        /// Returns a string based on a specified resource name.
        /// </summary>
        /// <param name="name">Resource name.</param>
        /// <param name="args">The arguments.</param>
        string ResourceByName(string name, params object[] args);
    }
}
