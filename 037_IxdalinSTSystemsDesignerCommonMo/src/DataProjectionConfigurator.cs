/*
 * Holds a settable data projection service reference for the configurator.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class DataProjectionConfigurator
    {
        public IDataProjectionService Service { get; set; }
    }
}
