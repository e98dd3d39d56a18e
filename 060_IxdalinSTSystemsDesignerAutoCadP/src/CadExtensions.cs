using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting;
using Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Services.CAD
{
    /// <summary>Defines the <see cref="CadExtensions" />.<br /></summary>
    public static class CadExtensions
    {
        /// <summary>Defines the AttDefClass.<br /></summary>
        private static readonly Autodesk.AutoCAD.Runtime.RXClass AttDefClass = Autodesk.AutoCAD.Runtime.RXObject.GetClass(typeof(Autodesk.AutoCAD.DatabaseServices.AttributeDefinition));

        /// <summary>Defines the AttRefClass.<br /></summary>
        private static readonly Autodesk.AutoCAD.Runtime.RXClass AttRefClass = Autodesk.AutoCAD.Runtime.RXObject.GetClass(typeof(Autodesk.AutoCAD.DatabaseServices.AttributeReference));

        /// <summary>The GetAttributeDefinitions.<br /></summary>
        /// <param name="blockTableRecord">The blockTableRecord<see cref="Autodesk.AutoCAD.DatabaseServices.BlockTableRecord" />.<br /></param>
        /// <returns>The <see cref="IEnumerable{AttributeDefinition}" />.<br /></returns>
        public static IEnumerable<AttributeDefinition> GetAttributeDefinitions(this Autodesk.AutoCAD.DatabaseServices.BlockTableRecord blockTableRecord)
        {
            // The transaction is fetched before the attribute check, so a missing top transaction
            // throws when the sequence is first enumerated, even for blocks without attributes.
            Transaction transaction = blockTableRecord.GetTransaction();
            if (!blockTableRecord.HasAttributeDefinitions) yield break;
            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objId in blockTableRecord)
            {
                // Comparing the RX class avoids opening every entity in the block just to test its
                // type.
                if (objId.ObjectClass != AttDefClass) continue;
                var attributeDef = (AttributeDefinition)transaction.GetObject(objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                yield return attributeDef;
            }
        }

        /// <summary>The GetTransaction.<br /></summary>
        /// <param name="obj">The obj<see cref="Autodesk.AutoCAD.DatabaseServices.DBObject" />.<br /></param>
        /// <returns>The <see cref="Autodesk.AutoCAD.DatabaseServices.Transaction" />.<br /></returns>
        public static Transaction GetTransaction(this Autodesk.AutoCAD.DatabaseServices.DBObject obj)
        {
            // Only the top transaction is used; callers must have started one, and objects opened
            // here live only as long as it does.
            var t = obj.Database.TransactionManager.TopTransaction;
            if (t == null)
            {
                // Failing loudly here beats returning null and having every caller fail later with
                // a null reference.
                throw new Autodesk.AutoCAD.Runtime.Exception(Autodesk.AutoCAD.Runtime.ErrorStatus.NoActiveTransactions);
            }
            return t;
        }

        /// <summary>The GetAttributeDefinitions.<br /></summary>
        /// <param name="blockReference">The blockReference<see cref="Autodesk.AutoCAD.DatabaseServices.BlockReference" />.<br /></param>
        /// <returns>The <see cref="IEnumerable{AttributeDefinition}" />.<br /></returns>
        public static IEnumerable<AttributeDefinition> GetAttributeDefinitions(this Autodesk.AutoCAD.DatabaseServices.BlockReference blockReference)
        {
            Transaction transaction = blockReference.GetTransaction();
            // The dynamic block record is read so that anonymous copies of a dynamic block yield
            // the definitions of the block as authored.
            var blockTableRecord = (BlockTableRecord)blockReference.DynamicBlockTableRecord.GetObject(Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
            if (!blockTableRecord.HasAttributeDefinitions) yield break;
            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objId in blockTableRecord)
            {
                if (objId.ObjectClass != AttDefClass)
                    continue;

                var attributeDef = (AttributeDefinition)transaction.GetObject(objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                yield return attributeDef;
            }
        }

        /// <summary>The GetAttributeReferences.<br /></summary>
        /// <param name="blockReference">The blockReference<see cref="Autodesk.AutoCAD.DatabaseServices.BlockReference" />.<br /></param>
        /// <returns>The <see cref="IEnumerable{AttributeReference}" />.<br /></returns>
        public static IEnumerable<AttributeReference> GetAttributeReferences(this Autodesk.AutoCAD.DatabaseServices.BlockReference blockReference)
        {
            Transaction transaction = blockReference.GetTransaction();
            // A null collection ends the sequence empty rather than throwing.
            if (blockReference.AttributeCollection == null) yield break;
            foreach (Autodesk.AutoCAD.DatabaseServices.ObjectId objId in blockReference.AttributeCollection)
            {
                // Erased ids stay in the collection, so they are skipped before opening; opening
                // them would fail.
                if (objId.IsErased || objId.ObjectClass != AttRefClass) continue;
                var attRef = (AttributeReference)transaction.GetObject(objId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead);
                yield return attRef;
            }
        }

        /// <summary>The GetDynamicBlockName.<br /></summary>
        /// <param name="blockReference">The blockReference<see cref="BlockReference" />.<br /></param>
        /// <returns>The <see cref="string" />.<br /></returns>
        public static string GetDynamicBlockName(this BlockReference blockReference)
        {
            // For a dynamic block the reference's own Name is an anonymous record name, so the
            // name is taken from the dynamic record instead.
            BlockTableRecord dynamicBlockTableRecord = (BlockTableRecord)blockReference.GetTransaction().GetObject(blockReference.DynamicBlockTableRecord, OpenMode.ForRead);
            return dynamicBlockTableRecord.Name;
        }

        /// <summary>The AddCustomProperty.<br /></summary>
        /// <param name="blockAttribute">The blockAttribute<see cref="string" />.<br /></param>
        /// <param name="attributes">The attributes<see cref="List{AttributeReference}" />.<br /></param>
        /// <param name="customProperties">The customProperties<see cref="Dictionary{object, object}" />.<br /></param>
        private static void AddCustomProperty(string blockAttribute, List<AttributeReference> attributes, Dictionary<object, object> customProperties)
        {
            var attribute = GetAttribute(blockAttribute, attributes);
            // Attributes that are absent or empty are left out, so the dictionary holds only keys
            // with a value.
            if (!string.IsNullOrEmpty(attribute))
            {
                customProperties.Add(blockAttribute, attribute);
            }
        }

        /// <summary>The AddCustomProperties.<br /></summary>
        /// <param name="attributes">The attributes<see cref="List{AttributeReference}" />.<br /></param>
        /// <returns>The <see cref="Dictionary{object, object}" />.<br /></returns>
        private static Dictionary<object, object> AddCustomProperties(List<AttributeReference> attributes)
        {
            var customProperties = new Dictionary<object, object>();

            // Each call adds a distinct key, so Dictionary.Add cannot meet a duplicate here.
            AddCustomProperty(BlockAttributes.ProductId, attributes, customProperties);
            AddCustomProperty(BlockAttributes.Product, attributes, customProperties);
            AddCustomProperty(BlockAttributes.OrderingNumber, attributes, customProperties);
            AddCustomProperty(BlockAttributes.Element, attributes, customProperties);
            AddCustomProperty(BlockAttributes.Loop, attributes, customProperties);
            AddCustomProperty(BlockAttributes.Panel, attributes, customProperties);

            return customProperties;
        }

        /// <summary>The GetAttribute.<br /></summary>
        /// <param name="blockAttribute">The blockAttribute<see cref="string" />.<br /></param>
        /// <param name="attributes">The attributes<see cref="List{AttributeReference}" />.<br /></param>
        /// <returns>The <see cref="string" />.<br /></returns>
        private static string GetAttribute(string blockAttribute, List<AttributeReference> attributes)
        {
            // SingleOrDefault throws if a block carries two attributes with the same tag, so tags
            // must be unique per block.
            AttributeReference attelement = attributes.SingleOrDefault(c => c.Tag == blockAttribute);
            return attelement != null ? attelement.TextString : string.Empty;
        }

        /// <summary>The ToDevice.<br /></summary>
        /// <param name="blockReference">The blockReference<see cref="BlockReference" />.<br /></param>
        /// <param name="attributes">The attributes<see cref="List{AttributeReference}" />.<br /></param>
        /// <param name="objectId">The objectId<see cref="ObjectId" />.<br /></param>
        /// <returns>The <see cref="DeviceModel" />.<br /></returns>
        public static DeviceModel ToDevice(this BlockReference blockReference, List<AttributeReference> attributes, ObjectId objectId)
        {
            var customProperties = AddCustomProperties(attributes);

            // A missing or non-numeric product id becomes 0, for example "" or "A12" both give 0.
            var productId = int.TryParse(GetAttribute(BlockAttributes.ProductId, attributes), out var id) ? id : 0;
            var loop = GetAttribute(BlockAttributes.Loop, attributes);
            var panel = GetAttribute(BlockAttributes.Panel, attributes);
            // The record is keyed by the handle value, which stays stable across sessions, unlike
            // the ObjectId.
            var device = new DeviceModel(objectId.Handle.Value, productId, customProperties)
            {
                Name = blockReference.IsDynamicBlock ? blockReference.GetDynamicBlockName() : blockReference.Name,
                Product = GetAttribute(BlockAttributes.Product, attributes),
            };
            // Panel and loop are passed as raw strings, possibly empty when the block lacks them.
            device.EnrichDevice(panel, loop);
            return device;
        }

        /// <summary>The GetObjectIdFromDb.<br /></summary>
        /// <param name="db">The db<see cref="Database" />.<br /></param>
        /// <param name="longId">The longId<see cref="long" />.<br /></param>
        /// <returns>The <see cref="ObjectId" />.<br /></returns>
        public static ObjectId GetObjectIdFromDb(this Database db, long longId)
        {
            var handle = new Handle(longId);
            ObjectId id;
            // The TryGetObjectId result is ignored; an unknown handle gives ObjectId.Null, which
            // callers must check.
            db.TryGetObjectId(handle, out id);
            return id;
        }

        /// <summary>The IsReadOnlyAtrribute.<br /></summary>
        /// <param name="attributeName">The attributeName<see cref="string" />.<br /></param>
        /// <returns>The <see cref="bool" />.<br /></returns>
        public static bool IsReadOnlyAtrribute(this string attributeName)
        {
            // Any tag that begins with the description prefix counts as read-only, so numbered
            // description tags are covered too. A null name throws at StartsWith.
            return attributeName == BlockAttributes.ProductId || attributeName == BlockAttributes.OrderingNumber || attributeName == BlockAttributes.Product || attributeName.StartsWith(BlockAttributes.Description);
        }

        /// <summary>The IsFireBlock.<br /></summary>
        /// <param name="attributeReferences">The attributeReferences<see cref="List{AttributeReference}" />.<br /></param>
        /// <returns>The <see cref="bool" />.<br /></returns>
        public static bool IsFireBlock(this List<AttributeReference> attributeReferences)
        {
            var blockReferenceAttributes = attributeReferences.Select(a => a.Tag);
            // A block is a fire block only if every required tag is present; extra tags do not
            // matter, and an empty required set would accept any block.
            return BlockAttributes.AttributesToDefineSSDBlock.All(c => blockReferenceAttributes.Contains(c));
        }
    }
}
