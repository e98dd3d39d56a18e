namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// To provide category icon data depending on the category name.
    /// </summary>
    public interface ICategoryIconDataProvider
    {
        /// <summary>
        /// Returns the icon data for the specified category.
        /// </summary>
        /// <param name="name">The name of the category.</param>
        /// <returns>The data representing an icon.</returns>
        byte[] GetIcon(string name);
    }
}
