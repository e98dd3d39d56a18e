/*
 * Carries a drawing service reference that callers set and read.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class DrawingContent
    {
        public IDrawingService Service { get; set; }
    }
}
