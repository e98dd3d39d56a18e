/*
 * Declares the model runtime: a root node, an error flag, and transactions that are started,
 * checked or run around an action. Every transaction method takes a name that defaults to the
 * caller's member name through CallerMemberName.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Runtime.CompilerServices;

    public interface IRuntime
    {
        Node Root { get; }

        bool HasErrors { get; }

        IRuntimeTransaction CurrentTransaction { get; }

        IRuntimeTransaction InitializeRoot(Node root);

        IRuntimeTransaction StartTransaction([CallerMemberName] string name = null);

        bool CanStartTransaction([CallerMemberName] string name = null);

        void DoTransactionInCurrent(Action<SearchContext> action, [CallerMemberName] string memberName = null);

        /// <summary>
        /// DoTransaction returns RuntimeChanges and DoTransactionWithResult returns the action's T.
        /// Only these two methods pass the action an IRuntimeHelper, unlike DoTransactionInCurrent,
        /// which passes a SearchContext alone.
        /// </summary>
        RuntimeChanges DoTransaction(Action<IRuntimeHelper, SearchContext> action, [CallerMemberName] string name = null);

        T DoTransactionWithResult<T>(Func<IRuntimeHelper, SearchContext, T> action, [CallerMemberName] string name = null);
        void AddToPipeline(IPipelineCalculator calculator, Node node);

        bool IsUndoOperationInProgress();

        Node CreateCopy(Node node);

        void SatisfyBacklog(SearchContext context);
    }
}
