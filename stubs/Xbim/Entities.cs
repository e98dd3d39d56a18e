// Stand-in for the Xbim IFC4 entity classes (not served by any registry): the few IFC4 entities
// that the Systems Designer IFC reader and writer use, with their attributes in IFC4 schema order
// and the inverse relations computed from the store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.Kernel;
using Xbim.Ifc4.MeasureResource;
using Xbim.Ifc4.ProductExtension;
using Xbim.Ifc4.PropertyResource;
using Xbim.Ifc4.QuantityResource;

namespace Xbim.Ifc4.Interfaces
{
    public interface IIfcObjectDefinition
    {
        string Name { get; }

        IEnumerable<IfcRelAggregates> IsDecomposedBy { get; }

        IEnumerable<IfcRelDefinesByProperties> IsDefinedBy { get; }
    }

    public interface IIfcProject : IIfcObjectDefinition
    {
    }

    public interface IIfcDistributionElement : IIfcObjectDefinition
    {
    }
}

namespace Xbim.Ifc4.Kernel
{
    public abstract class IfcRoot : PersistEntity
    {
        public string GlobalId { get; set; } = Guid.NewGuid().ToString("N");

        public string Name { get; set; }

        public string Description { get; set; }

        internal static string AsString(IList<object> values, int index)
        {
            return index < values.Count ? values[index] as string : null;
        }

        internal static List<T> AsList<T>(IList<object> values, int index)
        {
            return index < values.Count && values[index] is IEnumerable<object> list ? list.OfType<T>().ToList() : new List<T>();
        }

        internal void SetRoot(IList<object> values)
        {
            GlobalId = AsString(values, 0);
            Name = AsString(values, 2);
            Description = AsString(values, 3);
        }
    }

    public abstract class IfcObjectDefinition : IfcRoot, IIfcObjectDefinition
    {
        /// <summary>
        /// The aggregations whose relating object is this one.
        /// </summary>
        public IEnumerable<IfcRelAggregates> IsDecomposedBy =>
            Model == null ? Enumerable.Empty<IfcRelAggregates>() : Model.Instances.OfType<IfcRelAggregates>().Where(r => r.RelatingObject == this);

        /// <summary>
        /// The property and quantity relations that name this object.
        /// </summary>
        public IEnumerable<IfcRelDefinesByProperties> IsDefinedBy =>
            Model == null ? Enumerable.Empty<IfcRelDefinesByProperties>() : Model.Instances.OfType<IfcRelDefinesByProperties>().Where(r => r.RelatedObjects.Contains(this));
    }

    public abstract class IfcObject : IfcObjectDefinition
    {
        public string ObjectType { get; set; }

        /// <summary>
        /// Adds the quantity to the element quantity set of that name, creating the set and its
        /// relation to this object when there is none yet.
        /// </summary>
        public void AddQuantity(string propertySetName, IfcPhysicalQuantity quantity)
        {
            var quantitySet = IsDefinedBy.Select(r => r.RelatingPropertyDefinition).OfType<IfcElementQuantity>().FirstOrDefault(q => q.Name == propertySetName);
            if (quantitySet == null)
            {
                quantitySet = Model.Instances.New<IfcElementQuantity>(q => q.Name = propertySetName);
                Model.Instances.New<IfcRelDefinesByProperties>(r =>
                {
                    r.RelatedObjects.Add(this);
                    r.RelatingPropertyDefinition = quantitySet;
                });
            }

            quantitySet.Quantities.Add(quantity);
        }
    }

    public class IfcProject : IfcObjectDefinition, IIfcProject
    {
        public string LongName { get; set; }

        internal override object[] GetAttributes() => new object[] { GlobalId, null, Name, Description, null, LongName, null, null, null };

        internal override void SetAttributes(IList<object> values)
        {
            SetRoot(values);
            LongName = AsString(values, 5);
        }
    }

    public class IfcRelAggregates : IfcRoot
    {
        public IfcObjectDefinition RelatingObject { get; set; }

        public List<IfcObjectDefinition> RelatedObjects { get; } = new List<IfcObjectDefinition>();

        internal override object[] GetAttributes() => new object[] { GlobalId, null, Name, Description, RelatingObject, RelatedObjects };

        internal override void SetAttributes(IList<object> values)
        {
            SetRoot(values);
            RelatingObject = values.Count > 4 ? values[4] as IfcObjectDefinition : null;
            RelatedObjects.AddRange(AsList<IfcObjectDefinition>(values, 5));
        }
    }

    public class IfcRelDefinesByProperties : IfcRoot
    {
        public List<IfcObjectDefinition> RelatedObjects { get; } = new List<IfcObjectDefinition>();

        public IfcPropertySetDefinition RelatingPropertyDefinition { get; set; }

        internal override object[] GetAttributes() => new object[] { GlobalId, null, Name, Description, RelatedObjects, RelatingPropertyDefinition };

        internal override void SetAttributes(IList<object> values)
        {
            SetRoot(values);
            RelatedObjects.AddRange(AsList<IfcObjectDefinition>(values, 4));
            RelatingPropertyDefinition = values.Count > 5 ? values[5] as IfcPropertySetDefinition : null;
        }
    }

    public abstract class IfcPropertySetDefinition : IfcRoot
    {
    }

    public class IfcPropertySet : IfcPropertySetDefinition
    {
        public List<IfcProperty> HasProperties { get; } = new List<IfcProperty>();

        internal override object[] GetAttributes() => new object[] { GlobalId, null, Name, Description, HasProperties };

        internal override void SetAttributes(IList<object> values)
        {
            SetRoot(values);
            HasProperties.AddRange(AsList<IfcProperty>(values, 4));
        }
    }
}

namespace Xbim.Ifc4.ProductExtension
{
    public abstract class IfcElement : IfcObject
    {
        public string Tag { get; set; }

        internal override object[] GetAttributes() => new object[] { GlobalId, null, Name, Description, ObjectType, null, null, Tag };

        internal override void SetAttributes(IList<object> values)
        {
            SetRoot(values);
            ObjectType = AsString(values, 4);
            Tag = AsString(values, 7);
        }
    }

    public abstract class IfcSystem : IfcObject
    {
        internal override object[] GetAttributes() => new object[] { GlobalId, null, Name, Description, ObjectType };

        internal override void SetAttributes(IList<object> values)
        {
            SetRoot(values);
            ObjectType = AsString(values, 4);
        }
    }

    public class IfcElementQuantity : IfcPropertySetDefinition
    {
        public string MethodOfMeasurement { get; set; }

        public List<IfcPhysicalQuantity> Quantities { get; } = new List<IfcPhysicalQuantity>();

        internal override object[] GetAttributes() => new object[] { GlobalId, null, Name, Description, MethodOfMeasurement, Quantities };

        internal override void SetAttributes(IList<object> values)
        {
            SetRoot(values);
            MethodOfMeasurement = AsString(values, 4);
            Quantities.AddRange(AsList<IfcPhysicalQuantity>(values, 5));
        }
    }
}

namespace Xbim.Ifc4.SharedBldgServiceElements
{
    public class IfcDistributionElement : IfcElement, IIfcDistributionElement
    {
    }

    public class IfcDistributionControlElement : IfcDistributionElement
    {
    }

    public class IfcDistributionSystem : IfcSystem
    {
        internal override object[] GetAttributes() => new object[] { GlobalId, null, Name, Description, ObjectType, null, null };
    }
}

namespace Xbim.Ifc4.PropertyResource
{
    public abstract class IfcProperty : PersistEntity
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }

    public class IfcPropertySingleValue : IfcProperty
    {
        public IfcValue NominalValue { get; set; }

        internal override object[] GetAttributes() => new object[] { Name, Description, NominalValue, null };

        internal override void SetAttributes(IList<object> values)
        {
            Name = IfcRoot.AsString(values, 0);
            Description = IfcRoot.AsString(values, 1);
            NominalValue = values.Count > 2 ? values[2] as IfcValue : null;
        }
    }
}

namespace Xbim.Ifc4.MeasureResource
{
    /// <summary>
    /// A typed value of a property.
    /// </summary>
    public abstract class IfcValue
    {
        public abstract object Value { get; }

        public override string ToString() => Convert.ToString(Value, CultureInfo.InvariantCulture);
    }

    public class IfcText : IfcValue
    {
        private readonly string _value;

        public IfcText(string value)
        {
            _value = value;
        }

        public override object Value => _value;
    }
}

namespace Xbim.Ifc4.QuantityResource
{
    public abstract class IfcPhysicalQuantity : PersistEntity
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }

    public class IfcQuantityCount : IfcPhysicalQuantity
    {
        public double CountValue { get; set; }

        public string Formula { get; set; }

        internal override object[] GetAttributes() => new object[] { Name, Description, null, CountValue, Formula };

        internal override void SetAttributes(IList<object> values)
        {
            Name = IfcRoot.AsString(values, 0);
            Description = IfcRoot.AsString(values, 1);
            CountValue = values.Count > 3 && values[3] is double count ? count : 0;
            Formula = IfcRoot.AsString(values, 4);
        }
    }
}
