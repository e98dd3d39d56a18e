/*
 * Declares setting the selector state and checking whether a transaction may start. The check has
 * the same signature as IRuntime.CanStartTransaction, so its name defaults to the caller's member
 * name.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Runtime.CompilerServices;

    public interface IStartTransactionHandler
    {
        void SetSelectorState(SelectorState state);

        bool CanStartTransaction([CallerMemberName] string name = null);
    }
}
