/*
 * Declares a taxonomy-based property source: a descriptor list, property and definition lookup,
 * and getting and setting values for a node, product and interface. It also chooses a preferred
 * product, satisfies backlog and adds products to a taxonomy selection.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    public interface ITaxonomyPropertyService
    {
        /// <summary>
        /// The getter returns the List itself as typed, so callers can modify its contents.
        /// </summary>
        List<PropertyDecriptorDefinition> Descriptors { get; }

        /// <summary>
        /// Receives an IRuntimeInterfaceBehavior and an IRuntimeHelper alongside the node,
        /// interface and context, and returns a bool.
        /// </summary>
        bool SatisfyBacklog(Node node, InterfaceInfo interfaceInfo, IRuntimeInterfaceBehavior behavior, IRuntimeHelper helper, SearchContext context);

        ProductInfo GetPreffered(InterfaceInfo[] interfacesInfo, Node parent);

        /// <summary>
        /// interfacesInfo is optional and defaults to null.
        /// </summary>
        IEnumerable<PropertyDecriptorDefinition> GetProperties(
            Node node,
            bool selector,
            InterfaceInfo[] interfacesInfo = null);

        /// <summary>
        /// Follows the Try pattern: the bool reports success and the definition comes back through
        /// the out parameter.
        /// </summary>
        bool TryGetPropertyDefinition(string property, Node node, out PropertyDefinition propertyDefinition);

        object GetValue(Node node, ProductInfo productInfo, InterfaceInfo interfaceInfo, PropertyDefinition propertyDefinition);

        bool SetValue(Node node, ProductInfo productInfo, InterfaceInfo interfaceInfo, PropertyDefinition propertyDefinition, object newValue);

        void AddToTaxonomySelection(Node node, ProductInfo productToAdd);
    }
}
