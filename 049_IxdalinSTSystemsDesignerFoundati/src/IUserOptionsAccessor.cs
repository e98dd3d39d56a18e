namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Provides access to the user options page.
    /// </summary>
    public interface IUserOptionsAccessor
    {
        /// <summary>
        /// This API will help to popup the options page.
        /// </summary>
        void ShowOptionsPage();
    }
}
