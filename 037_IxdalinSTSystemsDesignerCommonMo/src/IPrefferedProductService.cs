/*
 * Stores a typed property value for a set of interfaces and an optional parent, and returns a
 * preferred product for a parent.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IPrefferedProductService
    {
        void StoreProperty<T>(InterfaceInfo[] interfacesInfo, string propertyId, T value, Node parent = null);

        ProductInfo GetPreffered(Node parent, InterfaceInfo[] interfacesInfo);
    }
}
