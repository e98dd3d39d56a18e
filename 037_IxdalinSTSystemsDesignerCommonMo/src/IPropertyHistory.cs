/*
 * Declares generic storage and retrieval of a typed value, keyed by an array of interfaces, a
 * property id and an optional parent node.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IPropertyHistory
    {
        void Add<T>(
            InterfaceInfo[] interfacesInfo,
            string propertyId,
            T value,
            Node parent = null);

        T Get<T>(
            InterfaceInfo[] interfacesInfo,
            string propertyId,
            Node parent = null);
    }
}
