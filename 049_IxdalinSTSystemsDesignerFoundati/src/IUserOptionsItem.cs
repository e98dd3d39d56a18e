namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Defines Options page group entries
    /// </summary>
    public interface IUserOptionsItem
    {
        /// <summary>
        /// Gets display name for the current optionitem
        /// </summary>
        string DisplayName { get; }
        
        /// <summary>
        /// Gets the content model of the current option item 
        /// </summary>
        object ContentModel { get; }
    }
}
