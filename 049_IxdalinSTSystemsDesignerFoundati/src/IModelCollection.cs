using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Foundation
{
    /// <summary>
    /// Interface to provide a model collection
    /// Similar to ObservableCollection
    /// But, there are certain additional functions that can be added.
    /// </summary>
    /// <typeparam name="T">parametied type</typeparam>
    public interface IModelCollection<T> : IList<T>
    {
        /// <summary>
        /// Interface method to move items in the collection
        /// </summary>
        /// <param name="oldIndex">old index</param>
        /// <param name="newIndex">new index</param>
        void Move(int oldIndex, int newIndex);
    }
}
