/*
 * Declares how the combined inrush current offset of an auxiliary consumer's children is obtained.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal interface ITemporaryInrushCurrentHandler
    {
        decimal GetChildrenInrushCurrent(AuxConsumer element);
    }
}
