/*
 * Exposes the current InfoModel through a read-only property.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IInfoModelProvider
    {
        InfoModel Model { get; }
    }
}
