/*
 * Declares a way to get error message text for a node, keyed by interface info or by property id.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface ICustomErrorMessageProvider
    {
        string GetMessage(Node node, InterfaceInfo interfaceInfo);

        string GetMessage(Node node, string propertyId);
    }
}
