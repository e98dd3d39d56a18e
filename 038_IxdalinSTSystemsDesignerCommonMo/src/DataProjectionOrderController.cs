/*
 * An empty class: its constructor does nothing and it holds no state.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class DataProjectionOrderController
    {
        public DataProjectionOrderController()
        {

        }
    }
}
