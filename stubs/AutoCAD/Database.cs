// Stand-in for the CAD host's drawing database (the CAD program cannot run here): a plain in-memory
// database of block tables, layers, block records, references and attributes with transactions,
// written from the plug-in's calls. Drawing files are read and written in this stand-in's own plain
// text form (see DrawingFile), not in the host's binary format.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using AcException = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite, ForNotify }
    public enum DuplicateRecordCloning { Ignore, Replace }
    public enum AttachmentPoint { BaseLeft, BottomLeft, BottomAlign }
    public enum BlockScaling { Any, Uniform }
    public enum UnitsValue { Undefined, Millimeters = 4 }

    public struct Handle
    {
        public Handle(long value) => Value = value;
        public long Value { get; }
        public override string ToString() => Value.ToString("X");
    }

    public struct ObjectId : IEquatable<ObjectId>
    {
        internal ObjectId(Database database, long handle)
        {
            Database = database;
            HandleValue = handle;
        }

        internal long HandleValue { get; }
        public Database Database { get; }
        public Handle Handle => new Handle(HandleValue);
        public bool IsNull => Database == null;
        public bool IsErased => !IsNull && Database.Find(HandleValue)?.IsErased == true;
        public RXClass ObjectClass => IsNull ? null : RXClass.GetClass(Database.Find(HandleValue).GetType());

        public DBObject GetObject(OpenMode mode)
        {
            var transaction = Database.TransactionManager.TopTransaction
                ?? throw new AcException(ErrorStatus.NoActiveTransactions);
            return transaction.GetObject(this, mode);
        }

        public bool Equals(ObjectId other) => Database == other.Database && HandleValue == other.HandleValue;
        public override bool Equals(object obj) => obj is ObjectId other && Equals(other);
        public override int GetHashCode() => HandleValue.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a.Equals(b);
        public static bool operator !=(ObjectId a, ObjectId b) => !a.Equals(b);
        public override string ToString() => $"({HandleValue})";
    }

    public class ObjectIdCollection : IEnumerable
    {
        readonly List<ObjectId> _ids = new List<ObjectId>();

        public ObjectIdCollection()
        {
        }

        public ObjectIdCollection(ObjectId[] ids) => _ids.AddRange(ids);

        public int Count => _ids.Count;
        public ObjectId this[int index] => _ids[index];
        public int Add(ObjectId id)
        {
            _ids.Add(id);
            return _ids.Count - 1;
        }

        public IEnumerator GetEnumerator() => _ids.GetEnumerator();
    }

    public class IdMapping : IDisposable
    {
        internal Dictionary<ObjectId, ObjectId> Pairs { get; } = new Dictionary<ObjectId, ObjectId>();
        public int Count => Pairs.Count;
        public void Dispose()
        {
        }
    }

    public class ObjectEventArgs : EventArgs
    {
        public ObjectEventArgs(DBObject dbObject) => DBObject = dbObject;
        public DBObject DBObject { get; }
    }

    public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);

    public abstract class DBObject : RXObject, IDisposable
    {
        public Database Database { get; internal set; }
        public ObjectId ObjectId { get; internal set; }
        public ObjectId OwnerId { get; internal set; }
        public bool IsErased { get; private set; }
        public bool IsWriteEnabled { get; internal set; }

        public void UpgradeOpen()
        {
            if (!IsWriteEnabled)
            {
                Database?.TransactionManager.TopTransaction?.OpenForWrite(this);
                IsWriteEnabled = true;
            }
        }

        public void Erase(bool erasing) => IsErased = erasing;

        internal DBObject Snapshot() => (DBObject)MemberwiseClone();

        /// <summary>A copy of this object with no id, for cloning into another block record.</summary>
        internal virtual DBObject CloneUnowned()
        {
            var copy = (DBObject)MemberwiseClone();
            copy.Database = null;
            copy.ObjectId = default;
            copy.OwnerId = default;
            copy.IsWriteEnabled = false;
            return copy;
        }

        public void Dispose()
        {
        }
    }

    public class Entity : DBObject
    {
        public string Layer { get; set; } = "0";
        public Colors.Color Color { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7);
    }

    public class AttributeDefinition : Entity
    {
        public string Tag { get; set; }
        public string TextString { get; set; } = string.Empty;
        public double Height { get; set; }
        public bool Invisible { get; set; }
        public AttachmentPoint Justify { get; set; }
        public Point3d Position { get; set; }
        public bool Preset { get; set; }
        public bool Verifiable { get; set; }
    }

    public class AttributeReference : Entity
    {
        public string Tag { get; set; }
        public string TextString { get; set; } = string.Empty;
        public double Height { get; set; }
        public bool Invisible { get; set; }
        public Point3d Position { get; set; }
        public double Rotation { get; set; }
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max)
        {
            MinPoint = min;
            MaxPoint = max;
        }

        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }
    }

    public class AttributeCollection : IEnumerable
    {
        readonly BlockReference _owner;
        internal List<ObjectId> Ids { get; } = new List<ObjectId>();

        internal AttributeCollection(BlockReference owner) => _owner = owner;

        public int Count => Ids.Count;

        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            var id = _owner.Database.Add(attribute, _owner.ObjectId);
            Ids.Add(id);
            return id;
        }

        public IEnumerator GetEnumerator() => Ids.ToList().GetEnumerator();
    }

    public class BlockReference : Entity
    {
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
            AttributeCollection = new AttributeCollection(this);
        }

        public Point3d Position { get; set; }
        public ObjectId BlockTableRecord { get; }
        public ObjectId DynamicBlockTableRecord => BlockTableRecord;
        public bool IsDynamicBlock => false;
        public AttributeCollection AttributeCollection { get; }
        public string Name => ((BlockTableRecord)Database.Find(BlockTableRecord.HandleValue)).Name;

        /// <summary>A block drawn in this stand-in covers one drawing unit from its insertion point.</summary>
        public Extents3d GeometricExtents => new Extents3d(Position, new Point3d(Position.X + 1, Position.Y + 1, Position.Z));
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public class LayerTableRecord : SymbolTableRecord
    {
        public bool IsLocked { get; set; }
    }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";

        internal List<ObjectId> Entities { get; private set; } = new List<ObjectId>();

        public BlockScaling BlockScaling { get; set; }
        public UnitsValue Units { get; set; }
        public Point3d Origin { get; set; }
        public bool IsDynamicBlock { get; set; }
        public bool IsLayout => Name == ModelSpace || Name == PaperSpace;
        public bool IsAnonymous => !IsLayout && Name != null && Name.StartsWith("*");
        public bool HasAttributeDefinitions => Entities.Any(id => !id.IsErased && Database.Find(id.HandleValue) is AttributeDefinition);

        public ObjectId AppendEntity(Entity entity)
        {
            var id = Database.Add(entity, ObjectId);
            Entities.Add(id);
            return id;
        }

        public ObjectIdCollection GetAnonymousBlockIds() => new ObjectIdCollection();

        public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity)
            => new ObjectIdCollection(Database.Objects.OfType<BlockReference>()
                .Where(r => !r.IsErased && r.BlockTableRecord == ObjectId).Select(r => r.ObjectId).ToArray());

        internal override DBObject CloneUnowned()
        {
            var copy = (BlockTableRecord)base.CloneUnowned();
            copy.Entities = new List<ObjectId>();
            return copy;
        }

        public IEnumerator GetEnumerator() => Entities.Where(id => !id.IsErased).ToList().GetEnumerator();
    }

    public abstract class SymbolTable : DBObject, IEnumerable
    {
        internal List<ObjectId> Records { get; } = new List<ObjectId>();

        SymbolTableRecord Record(string name) => Records.Select(id => (SymbolTableRecord)Database.Find(id.HandleValue))
            .FirstOrDefault(r => !r.IsErased && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));

        public bool Has(string name) => Record(name) != null;

        public ObjectId this[string name] => Record(name)?.ObjectId ?? throw new AcException(ErrorStatus.KeyNotFound);

        public ObjectId Add(SymbolTableRecord record)
        {
            var id = Database.Add(record, ObjectId);
            Records.Add(id);
            return id;
        }

        public IEnumerator GetEnumerator() => Records.Where(id => !id.IsErased).ToList().GetEnumerator();
    }

    public class BlockTable : SymbolTable
    {
    }

    public class LayerTable : SymbolTable
    {
    }

    public class DatabaseSummaryInfo
    {
        internal DatabaseSummaryInfo(IDictionary customProperties) => CustomProperties = new Hashtable(customProperties);
        public IDictionary CustomProperties { get; }
    }

    public class DatabaseSummaryInfoBuilder
    {
        public DatabaseSummaryInfoBuilder(DatabaseSummaryInfo info) => CustomPropertyTable = new Hashtable(info.CustomProperties);
        public IDictionary CustomPropertyTable { get; }
        public DatabaseSummaryInfo ToDatabaseSummaryInfo() => new DatabaseSummaryInfo(CustomPropertyTable);
    }

    public class TransactionManager
    {
        readonly Database _database;
        internal Stack<Transaction> Open { get; } = new Stack<Transaction>();

        internal TransactionManager(Database database) => _database = database;

        public Transaction TopTransaction => Open.Count == 0 ? null : Open.Peek();

        public Transaction StartTransaction()
        {
            var transaction = new Transaction(_database);
            Open.Push(transaction);
            return transaction;
        }
    }

    /// <summary>
    /// Opens objects; objects opened for write are reported as modified on Commit. Disposing without
    /// Commit puts back the values the objects had when they were first opened for write.
    /// </summary>
    public class Transaction : IDisposable
    {
        readonly Database _database;
        readonly Dictionary<DBObject, DBObject> _before = new Dictionary<DBObject, DBObject>();
        bool _done;

        internal Transaction(Database database) => _database = database;

        public DBObject GetObject(ObjectId id, OpenMode mode) => GetObject(id, mode, false);

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            var dbObject = (id.Database ?? _database).Find(id.HandleValue)
                ?? throw new AcException(ErrorStatus.NullObjectId);
            if (dbObject.IsErased && !openErased)
            {
                throw new AcException(ErrorStatus.WasErased);
            }
            if (mode == OpenMode.ForWrite)
            {
                OpenForWrite(dbObject);
            }
            return dbObject;
        }

        internal void OpenForWrite(DBObject dbObject)
        {
            if (dbObject is Entity entity && dbObject.Database.IsLayerLocked(entity.Layer))
            {
                throw new AcException(ErrorStatus.OnLockedLayer);
            }
            if (!_before.ContainsKey(dbObject))
            {
                _before[dbObject] = dbObject.Snapshot();
                dbObject.Database.RaiseOpenedForModify(dbObject);
            }
            dbObject.IsWriteEnabled = true;
        }

        public void AddNewlyCreatedDBObject(DBObject dbObject, bool add)
        {
            if (!add)
            {
                dbObject.Erase(true);
            }
        }

        public void Commit()
        {
            _done = true;
            Close();
            foreach (var dbObject in _before.Keys)
            {
                dbObject.IsWriteEnabled = false;
                dbObject.Database.RaiseModified(dbObject);
            }
        }

        public void Abort()
        {
            _done = true;
            Close();
            foreach (var pair in _before)
            {
                for (var type = pair.Key.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(pair.Key, field.GetValue(pair.Value));
                    }
                }
                pair.Key.IsWriteEnabled = false;
            }
        }

        void Close()
        {
            var open = _database.TransactionManager.Open;
            if (open.Count > 0 && open.Peek() == this)
            {
                open.Pop();
            }
        }

        public void Dispose()
        {
            if (!_done)
            {
                Abort();
            }
        }
    }

    public class Database : IDisposable
    {
        readonly Dictionary<long, DBObject> _objects = new Dictionary<long, DBObject>();
        long _nextHandle = 1;

        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            BlockTableId = Add(new BlockTable(), default);
            LayerTableId = Add(new LayerTable(), default);
            SummaryInfo = new DatabaseSummaryInfo(new Hashtable());
            if (buildDefaultDrawing)
            {
                ((LayerTable)Find(LayerTableId.HandleValue)).Add(new LayerTableRecord { Name = "0" });
                ((BlockTable)Find(BlockTableId.HandleValue)).Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            }
        }

        public TransactionManager TransactionManager { get; }
        public ObjectId BlockTableId { get; }
        public ObjectId LayerTableId { get; }
        public string Filename { get; set; } = string.Empty;
        public DatabaseSummaryInfo SummaryInfo { get; set; }

        public event ObjectEventHandler ObjectModified;
        public event ObjectEventHandler ObjectOpenedForModify;

        internal IEnumerable<DBObject> Objects => _objects.Values.ToList();

        internal DBObject Find(long handle) => _objects.TryGetValue(handle, out var dbObject) ? dbObject : null;

        internal ObjectId Add(DBObject dbObject, ObjectId owner)
        {
            var id = new ObjectId(this, _nextHandle++);
            dbObject.Database = this;
            dbObject.ObjectId = id;
            dbObject.OwnerId = owner;
            _objects[id.HandleValue] = dbObject;
            return id;
        }

        internal bool IsLayerLocked(string layer)
        {
            var layers = (LayerTable)Find(LayerTableId.HandleValue);
            return layers.Has(layer) && ((LayerTableRecord)Find(layers[layer].HandleValue)).IsLocked;
        }

        internal void RaiseOpenedForModify(DBObject dbObject) => ObjectOpenedForModify?.Invoke(this, new ObjectEventArgs(dbObject));
        internal void RaiseModified(DBObject dbObject) => ObjectModified?.Invoke(this, new ObjectEventArgs(dbObject));

        public bool TryGetObjectId(Handle handle, out ObjectId id)
        {
            id = _objects.ContainsKey(handle.Value) ? new ObjectId(this, handle.Value) : default;
            return !id.IsNull;
        }

        public void ReadDwgFile(string fileName, FileShare fileSharing, bool allowCPConversion, string password)
        {
            if (!File.Exists(fileName))
            {
                throw new AcException(ErrorStatus.FileNotFound);
            }
            DrawingFile.Read(this, fileName);
            Filename = fileName;
        }

        public void SaveAs(string fileName) => DrawingFile.Write(this, fileName);

        /// <summary>
        /// Copies the given block records with their entities into the block table of the owner's
        /// database. A record of the same name is replaced or kept as cloning says.
        /// </summary>
        public void WblockCloneObjects(ObjectIdCollection identifiers, ObjectId id, IdMapping mapping, DuplicateRecordCloning cloning, bool deferTranslation)
        {
            var target = id.Database;
            var targetTable = (BlockTable)target.Find(id.HandleValue);
            foreach (ObjectId sourceId in identifiers)
            {
                var source = (BlockTableRecord)Find(sourceId.HandleValue);
                BlockTableRecord record;
                if (targetTable.Has(source.Name))
                {
                    if (cloning == DuplicateRecordCloning.Ignore)
                    {
                        continue;
                    }
                    record = (BlockTableRecord)target.Find(targetTable[source.Name].HandleValue);
                    record.Entities.ForEach(e => target.Find(e.HandleValue).Erase(true));
                    record.Entities.Clear();
                }
                else
                {
                    record = (BlockTableRecord)source.CloneUnowned();
                    targetTable.Add(record);
                }
                foreach (ObjectId entityId in source)
                {
                    record.AppendEntity((Entity)Find(entityId.HandleValue).CloneUnowned());
                }
                mapping.Pairs[sourceId] = record.ObjectId;
            }
        }

        public void Dispose()
        {
        }
    }
}
