/*
 * Holds a settable data projection service reference for the content.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class DataProjectionContent
    {
        public IDataProjectionService Service { get; set; }
    }
}
