// Stand-in for the Xbim IFC toolkit (not served by any registry): the store, transactions and
// enums that the Systems Designer IFC reader and writer call. The model lives in memory and is
// saved to and opened from a plain IFC STEP (ISO 10303-21) text file by StepFile.
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Step21;
using Xbim.IO;

namespace Xbim.Common
{
    /// <summary>
    /// A model transaction: entities created in it are dropped again unless it is committed.
    /// </summary>
    public interface ITransaction : IDisposable
    {
        void Commit();
    }

    /// <summary>
    /// Base of every entity that a store holds: its STEP label and the store it belongs to.
    /// </summary>
    public abstract class PersistEntity
    {
        public int EntityLabel { get; internal set; }

        public Xbim.Ifc.IfcStore Model { get; internal set; }

        /// <summary>
        /// The explicit attributes in schema order, as written to a STEP file (null is $).
        /// </summary>
        internal abstract object[] GetAttributes();

        /// <summary>
        /// Sets the attributes read from a STEP file; references are already entities.
        /// </summary>
        internal abstract void SetAttributes(IList<object> values);
    }
}

namespace Xbim.Common.Step21
{
    public enum XbimSchemaVersion
    {
        Ifc4
    }
}

namespace Xbim.IO
{
    public enum StorageType
    {
        Ifc
    }

    public enum XbimStoreType
    {
        InMemoryModel
    }
}

namespace Xbim.Ifc
{
    /// <summary>
    /// Application data written to the header of saved files.
    /// </summary>
    public class XbimEditorCredentials
    {
        public string ApplicationFullName { get; set; }

        public string ApplicationVersion { get; set; }
    }

    /// <summary>
    /// The entities of one store.
    /// </summary>
    public class IfcInstances
    {
        private readonly IfcStore _store;
        private readonly List<PersistEntity> _entities = new List<PersistEntity>();

        internal IfcInstances(IfcStore store)
        {
            _store = store;
        }

        internal int Count => _entities.Count;

        /// <summary>
        /// Creates an entity in the store; only allowed inside a transaction.
        /// </summary>
        public T New<T>() where T : PersistEntity, new()
        {
            if (_store.CurrentTransaction == null)
            {
                throw new InvalidOperationException("Entities can only be created inside a transaction.");
            }

            var entity = new T();
            Add(entity);
            return entity;
        }

        public T New<T>(Action<T> init) where T : PersistEntity, new()
        {
            var entity = New<T>();
            init?.Invoke(entity);
            return entity;
        }

        public IEnumerable<T> OfType<T>()
        {
            return _entities.OfType<T>();
        }

        internal IEnumerable<PersistEntity> All => _entities;

        internal void Add(PersistEntity entity)
        {
            entity.Model = _store;
            entity.EntityLabel = _entities.Count == 0 ? 1 : _entities[_entities.Count - 1].EntityLabel + 1;
            _entities.Add(entity);
        }

        internal void Truncate(int count)
        {
            _entities.RemoveRange(count, _entities.Count - count);
        }
    }

    /// <summary>
    /// An in-memory IFC model.
    /// </summary>
    public class IfcStore : IDisposable
    {
        private sealed class Transaction : ITransaction
        {
            private readonly IfcStore _store;
            private readonly int _countAtStart;
            private bool _finished;

            public Transaction(IfcStore store)
            {
                _store = store;
                _countAtStart = store.Instances.Count;
            }

            public void Commit()
            {
                _finished = true;
                _store.CurrentTransaction = null;
            }

            public void Dispose()
            {
                if (!_finished)
                {
                    // Not committed: the entities created since the start are dropped.
                    _store.Instances.Truncate(_countAtStart);
                    _finished = true;
                    _store.CurrentTransaction = null;
                }
            }
        }

        private IfcStore(XbimEditorCredentials credentials)
        {
            Credentials = credentials ?? new XbimEditorCredentials();
            Instances = new IfcInstances(this);
        }

        public IfcInstances Instances { get; }

        internal XbimEditorCredentials Credentials { get; }

        internal ITransaction CurrentTransaction { get; private set; }

        public static IfcStore Create(XbimEditorCredentials credentials, XbimSchemaVersion schema, XbimStoreType storeType)
        {
            return new IfcStore(credentials);
        }

        /// <summary>
        /// Reads an IFC STEP file. A file that is not one gives InvalidDataException.
        /// </summary>
        public static IfcStore Open(string path)
        {
            var store = new IfcStore(null);
            StepFile.Read(path, store);
            return store;
        }

        public ITransaction BeginTransaction()
        {
            if (CurrentTransaction != null)
            {
                throw new InvalidOperationException("A transaction is already open.");
            }

            CurrentTransaction = new Transaction(this);
            return CurrentTransaction;
        }

        public void SaveAs(string path, StorageType storageType)
        {
            StepFile.Write(path, this);
        }

        public void Dispose()
        {
            CurrentTransaction = null;
        }
    }
}
