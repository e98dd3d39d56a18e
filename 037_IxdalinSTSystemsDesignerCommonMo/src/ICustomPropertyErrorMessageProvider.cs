/*
 * Builds an error message for a node about a property id.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface ICustomPropertyErrorMessageProvider
    {
        string GetMessage(Node node, string propertyId);
    }
}
