namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Interface to expose all the errors
    /// </summary>
    public interface IErrorProvider
    {
        /// <summary>
        /// Gets the ErrorCollection which has the unhandled/handled exceptions.
        /// </summary>
        IModelCollection<ErrorEntry> ErrorsCollection { get; }
    }
}
