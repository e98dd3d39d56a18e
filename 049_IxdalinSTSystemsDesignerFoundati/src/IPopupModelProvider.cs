namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Provides a popup model object, so that it can be displayed on the screen.
    /// </summary>
    public interface IPopupModelProvider
    {
        /// <summary>
        /// Creates a popup model with given content.
        /// </summary>
        /// <param name="content">Content</param>
        /// <param name="closable">Indicating whether popup is closable or not</param>
        /// <returns>Returns the created popup.</returns>
        IPopupModel Create(object content, bool closable = false);
    }
}
