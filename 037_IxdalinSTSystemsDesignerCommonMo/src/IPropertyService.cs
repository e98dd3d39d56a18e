/*
 * Declares the property API used on nodes: it looks up definitions and descriptors, reads and
 * writes values, enables properties and checks whether they are enabled, and initializes, compares
 * and copies them. Lookups take the node as well as the string id, so a definition may depend on
 * the node.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Collections.Generic;

    public interface IPropertyService
    {
        IEnumerable<PropertyDecriptorDefinition> PropertyDecriptorDefinitions { get; }

        PropertyDefinition GetPropertyDefinition(string property, Node node);

        PropertyDescriptor GetPropertyDescriptor(Node node, string propertyId);

        /// <summary>
        /// This overload returns descriptors and takes interfaces and a selector flag, while the
        /// overload below returns definitions for the node alone.
        /// </summary>
        IEnumerable<PropertyDescriptor> GetProperties(Node node, InterfaceInfo[] interfaceToChild, bool selector);
        
        IEnumerable<PropertyDefinition> GetProperties(Node node);

        bool IsEqual(Node node1, Node node2);

        object GetPropertyValue(Node node, string propertyId);

        void SetPropertyValue(Node node, string propertyId, object newValue);

        void EnableProperty(Node node, string property, bool enable);

        bool IsPropertyEnabled(Node node, string property);

        void InitializeProperties(Node node, bool loading, SearchContext context);

        bool PropertyEquals(Node node, string property, object val);

        /// <summary>
        /// The target comes before the source here, the reverse of IPropertyPersistency.CopyTo.
        /// overrideProperty pairs a string with an object value.
        /// </summary>
        void CopyProperties(Node target, Node source, Tuple<string, object> overrideProperty, SearchContext context);
    }
}
