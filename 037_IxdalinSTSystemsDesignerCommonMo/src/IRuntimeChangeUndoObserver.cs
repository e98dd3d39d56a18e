/*
 * Declares a callback that receives a change, a bool undo flag and a search context.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IRuntimeChangeUndoObserver
    {
        void Undo(RuntimeChange change, bool undo, SearchContext context);
    }
}
