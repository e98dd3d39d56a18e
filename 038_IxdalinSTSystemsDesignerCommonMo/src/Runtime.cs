using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// The runtime.
    /// </summary>
    internal class Runtime : IRuntime
    {
        /// <summary>
        /// The current root node.
        /// </summary>
        public Node Root { get; private set; }

        /// <summary>
        /// Gets the current transaction.
        /// </summary>
        public IRuntimeTransaction CurrentTransaction
        {
            get
            {
                if (_transactions.Count != 0)
                {
                    return _transactions.Peek();
                }

                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current model has errors.
        /// </summary>
        public bool HasErrors => _helper.GetChildren(Root).Any(s => s.Errors.HasErrors);

        private Stack<RuntimeTransaction> _transactions = new Stack<RuntimeTransaction>();
        private IModelHelper _helper;
        private IRuntimeHelper _runtimeHelper;
        private IRuntimeModelSerializer _modelSerializer;
        private IRuntimeCommitController _commitController;
        private Lazy<RuntimeInitializer> _initializer;
        private Lazy<IStartTransactionHandler> _startTransactionHandler;

        public Runtime(
            IModelHelper helper,
            IRuntimeHelper runtimeHelper,
            IRuntimeModelSerializer modelSerializer,
            IRuntimeCommitController commitController,
            Lazy<RuntimeInitializer> initializer,
            Lazy<IStartTransactionHandler> startTransactionHandler)
        {
            _helper = helper;
            _runtimeHelper = runtimeHelper;
            _commitController = commitController;
            _modelSerializer = modelSerializer;
            _initializer = initializer;
            _startTransactionHandler = startTransactionHandler;
        }

        public IRuntimeTransaction InitializeRoot(Node root)
        {
            // The transaction stays open and is returned so the caller ends the load by disposing
            // it; it may be null when starting is refused.
            var transaction = this.StartTransaction();
            if (transaction == null)
            {
                return null;
            }

            this.Root = root;
            transaction.Context.Loading = true;
            // Reading Value forces the lazily created initializer to be built before loaded nodes
            // are initialized.
            var lazyInitizliazerIsLoaded = _initializer.Value;
            _runtimeHelper.InitLoaded(root, true, transaction.Context);

            return transaction;
        }

        public bool IsUndoOperationInProgress()
        {
            return _transactions.Count != 0 && _transactions.Peek().Context.UndoOperation;
        }

        /// <summary>
        /// Starts a runtime transaction.
        /// </summary>
        /// <param name="name">The name of the transaction.</param>
        /// <returns>The transaction object.</returns>
        public IRuntimeTransaction StartTransaction([CallerMemberName] string name = null)
        {
            // A refused outermost transaction returns null, so callers must check the result.
            if (!CanStartTransaction(name))
            {
                return null;
            }

            var transaction = new RuntimeTransaction(name, this);

            if (_transactions.Count == 0)
            {
                // Only the outermost transaction creates a context; nested ones share it so all
                // changes collect in one place.
                transaction.Context = new SearchContext();
            }
            else
            {
                var lastTransation = _transactions.Peek();
                transaction.Context = lastTransation.Context;
                if (lastTransation.Context.UndoOperation)
                {
                    // Nesting during an undo throws, since changes made then would be recorded
                    // into the undo itself.
                    throw new InvalidOperationException("no transaction allowed during undo operation");
                }
            }

            transaction.Context.Changes.PushName(name);
            _transactions.Push(transaction);
            return transaction;
        }

        /// <summary>
        /// Commits the specified transaction.
        /// </summary>
        /// <param name="transaction">The transaction to commit.</param>
        public void CommitTransaction(RuntimeTransaction transaction)
        {
            // Backlog and pipeline work and commit notification happen only when the outermost
            // transaction commits.
            var last = _transactions.Count == 1;

            if (!transaction.Context.UndoOperation)
            {
                if (last)
                {
                    // satisfy all remaining nodes before all pipeline actions will be processed
                    // pipeline actions could then build up a new backlog
                    SatisfyBacklog(transaction.Context);

                    // Each pipeline calculation may add to the backlog and to the pipeline, so the
                    // loop runs until both are empty, first in first out.
                    while (transaction.Context.Pipeline.Count > 0)
                    {
                        var pipeline = transaction.Context.Pipeline[0];
                        transaction.Context.Pipeline.RemoveAt(0);
                        ExecutePipeline(pipeline.Item1, pipeline.Item2);
                        SatisfyBacklog(transaction.Context);
                    }
                }
            }


            // notify the change controller about changes
            if (last)
            {
                _commitController.RuntimeChanged(transaction);
            }

            // The stack is popped after notification so observers still see this as the current
            // transaction.
            _transactions.Pop();
            transaction.Context.Changes.PopName();
        }

        /// <summary>
        /// Creates a copy of the specified node.
        /// </summary>
        public Node CreateCopy(Node node)
        {
            ArgumentChecker.ThrowIfNull(() => node);

            // The copy is made by a serialize-deserialize round trip in the original's runtime
            // context.
            var data = _modelSerializer.SerializeNode(node);
            return _modelSerializer.DeserializeNode(data, node.RuntimeContext);
        }

        /// <summary>
        /// Does a transaction in the current already opened transaction.
        /// </summary>
        /// <param name="action">The action to do in transaction.</param>
        public void DoTransactionInCurrent(Action<SearchContext> action, [CallerMemberName] string memberName = null)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            var existingTransaction = CurrentTransaction;
            if (existingTransaction != null)
            {
                // Runs inside the open transaction with no nested transaction, so nothing commits
                // here.
                action(existingTransaction.Context);
            }
            else
            {
                using (var transaction = StartTransaction(memberName))
                {
                    if (transaction != null)
                    {
                        action(transaction.Context);
                    }
                }
            }
        }

        /// <summary>
        /// Does a new runtime transaction.
        /// </summary>
        /// <param name="action">The action to do in the transaction.</param>
        /// <returns>The changes during transaction.</returns>
        public RuntimeChanges DoTransaction(Action<IRuntimeHelper, SearchContext> action, [CallerMemberName] string memberName = null)
        {
            ArgumentChecker.ThrowIfNullFast(action);
            using (var transaction = this.StartTransaction(memberName))
            {
                if (transaction != null)
                {
                    action(_runtimeHelper, transaction.Context);
                    // The changes are returned before dispose commits, so pipeline results are
                    // added to the same collection afterwards.
                    return transaction.Context.Changes;
                }
            }

            return null;
        }

        /// <summary>
        ///  Does a new runtime transaction.
        /// </summary>
        /// <typeparam name="T">The return type of the action.</typeparam>
        /// <param name="action">The action to do in the transaction.</param>
        /// <returns>The result returned by the action.</returns>
        public T DoTransactionWithResult<T>(Func<IRuntimeHelper, SearchContext, T> action, [CallerMemberName] string memberName = null)
        {
            ArgumentChecker.ThrowIfNull(() => action);
            using (var transaction = StartTransaction(memberName))
            {
                // A refused start yields the default value without running the action.
                if (transaction == null)
                {
                    return default(T);
                }

                return action(_runtimeHelper, transaction.Context);
            }
        }

        /// <summary>
        /// Adds an calculation that would be executed after the changes for the
        /// transaction has been delivered.
        /// </summary>
        /// <param name="calculator">The calculator.</param>
        /// <param name="node">The node to calculate.</param>
        public void AddToPipeline(IPipelineCalculator calculator, Node node)
        {
            // With no open transaction the calculation runs at once in its own transaction.
            if (_transactions.Count == 0)
            {
                // execute directly
                this.ExecutePipeline(calculator, node);
                return;
            }

            _transactions.Peek().Context.AddPipeline(calculator, node);
        }

        /// <summary>
        /// Satisfies the backlog.
        /// </summary>
        /// <param name="context">The context.</param>
        public void SatisfyBacklog(SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(context);
            while (context.Backlog.Count != 0)
            {
                // Satisfying a node may add new nodes to the backlog, so the loop reads the live
                // set until it is empty.
                var next = context.Backlog.First();
                context.Backlog.Remove(next);

                foreach (var target in from s in next.ProductInfo.DownInterfaces
                                       where next.Connections[s.Id].Nodes.Count == 0
                                       select new { next, s })
                {
                    // Only empty down interfaces are tried; nodes that cannot be satisfied are
                    // recorded as open backlog in the changes.
                    if (!target.s.Behavior.SatisfyBacklog(target.next, target.s, context))
                    {
                        context.Changes.Backlog.Add(target.next);
                    }
                }
            }
        }

        public bool CanStartTransaction(string name)
        {
            // Nested transactions are always allowed; only the outermost start is checked by the
            // handler.
            return _transactions.Count != 0 || _startTransactionHandler.Value.CanStartTransaction(name);
        }

        private void ExecutePipeline(IPipelineCalculator calculator, Node node)
        {
            using (var transaction = (RuntimeTransaction)this.StartTransaction(calculator.GetType().Name))
            {
                // The calculation runs in a nested transaction when one is open, so its changes
                // join the outer commit.
                if (transaction != null)
                {
                    transaction.Pipeline = true;
                    transaction.Context.PipelineInProgress = true;
                    calculator.Calculate(node, transaction.Context);
                }
            }
        }
    }
}
