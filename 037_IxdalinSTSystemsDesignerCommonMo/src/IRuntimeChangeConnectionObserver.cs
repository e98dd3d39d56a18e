/*
 * Declares a callback that receives a connection change with its search context.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IRuntimeChangeConnectionObserver
    {
        void ConnectionChanged(RuntimeChangeConnection change, SearchContext context);
    }
}
