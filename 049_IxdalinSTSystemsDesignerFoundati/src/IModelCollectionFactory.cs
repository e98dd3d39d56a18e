namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Interface for implementing the Model collection factory implementation.
    /// </summary>
    public interface IModelCollectionFactory<T>
    {
        /// <summary>
        /// Creates a model collection of given type and assigns.
        /// </summary>
        /// <param name="name">Name of the given collection</param>
        /// <returns>Returns modelled collection.</returns>
        IModelCollection<T> GetCollection(string name);
    }
}
