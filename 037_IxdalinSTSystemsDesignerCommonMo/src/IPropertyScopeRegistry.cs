/*
 * Declares retrieval of a scope provider chosen only by a type argument, with no parameters.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IPropertyScopeRegistry
    {
        IPropertyScopeProvider GetScope<T>();
    }
}
