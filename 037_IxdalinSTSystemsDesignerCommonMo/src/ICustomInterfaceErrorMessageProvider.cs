/*
 * Builds an error message for a node about one of its interfaces.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface ICustomInterfaceErrorMessageProvider
    {
        string GetMessage(Node node, InterfaceInfo interfaceInfo);
    }
}
