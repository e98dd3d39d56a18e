/*
 * Holds a settable drawing service reference, null until assigned.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class DrawingConfigurator
    {
        public IDrawingService Service { get; set; }
    }
}
