/*
 * Finds one model collection by its metadata name among the injected lazily created collections,
 * so only the matching collection is created, when its Value is read. The name must match an
 * entry, and if names repeat, the first match is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp
{
    internal class ModelCollectionFactory<T> : IModelCollectionFactory<T>
    {
        private readonly IEnumerable<Lazy<IModelCollection<T>, NamedMetadata>> _modelCollections;

        public ModelCollectionFactory(IEnumerable<Lazy<IModelCollection<T>, NamedMetadata>> modelCollections)
        {
            this._modelCollections = modelCollections;
        }

        public IModelCollection<T> GetCollection(string name)
        {
            return this._modelCollections.FirstOrDefault(lazy => lazy.Metadata.Name == name).Value;
        }
    }
}
