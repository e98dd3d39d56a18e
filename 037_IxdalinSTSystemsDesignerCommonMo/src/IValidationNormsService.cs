/*
 * Declares registering a flag and norm text for a node, and querying that flag with the norm
 * returned through out.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IValidationNormsService
    {
        bool DisplaysNotAllowedByNorm(Node node, out string norm);
        void RegisterNorm(Node node, bool displaysNotAllowed, string norm);
    }
}
