namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// Records every committed user transaction as one undo step. Undo replays a step's changes
    /// backwards through the change controller (each change type's undo observers restore it),
    /// redo replays them forwards; both run inside an undo transaction that carries the step's
    /// changes, so the other commit observers (BOM, errors, selection) follow them.
    /// </summary>
    public class UndoRedoManager : IUndoRedoManager, IRuntimeCommitObserver
    {
        private const string UndoTransactionName = "Undo";
        private const string RedoTransactionName = "Redo";

        private readonly IRuntime _runtime;
        private readonly IRuntimeChangeController _changeController;
        private readonly ILogger _logger;

        public UndoRedoManager(IRuntime runtime, IRuntimeChangeController changeController, ILogger logger)
        {
            _runtime = runtime;
            _changeController = changeController;
            _logger = logger;
        }

        public ObservableCollection<UndoRedoRecord> UndoStack { get; } = new ObservableCollection<UndoRedoRecord>();

        public ObservableCollection<UndoRedoRecord> RedoStack { get; } = new ObservableCollection<UndoRedoRecord>();

        public bool IsDirty { get; set; }

        public bool CanUndo => UndoStack.Count != 0;

        public bool CanRedo => RedoStack.Count != 0;

        public void RuntimeChanged(IRuntimeTransaction transaction)
        {
            ArgumentChecker.ThrowIfNullFast(transaction);
            var context = transaction.Context;

            // Loading a project and replaying a step record nothing; a transaction that changed
            // nothing is no step either.
            if (context.UndoOperation || context.Loading || context.Changes.History.Count == 0)
            {
                return;
            }

            UndoStack.Add(new UndoRedoRecord(context.Changes.Name ?? transaction.Name, context.Changes));
            RedoStack.Clear();
            IsDirty = true;
        }

        public void Undo()
        {
            if (!CanUndo)
            {
                return;
            }

            var record = UndoStack[UndoStack.Count - 1];
            if (Replay(record, true, UndoTransactionName))
            {
                UndoStack.RemoveAt(UndoStack.Count - 1);
                RedoStack.Add(record);
            }
        }

        public void Redo()
        {
            if (!CanRedo)
            {
                return;
            }

            var record = RedoStack[RedoStack.Count - 1];
            if (Replay(record, false, RedoTransactionName))
            {
                RedoStack.RemoveAt(RedoStack.Count - 1);
                UndoStack.Add(record);
            }
        }

        private bool Replay(UndoRedoRecord record, bool undo, string name)
        {
            _logger.Info($"{name} '{record.Name}'");
            using (var transaction = _runtime.StartTransaction(name))
            {
                if (transaction == null)
                {
                    return false;
                }

                var context = transaction.Context;
                context.UndoOperation = true;
                context.Changes.Undo = undo;
                var changes = undo ? record.Changes.History.AsEnumerable().Reverse() : record.Changes.History;
                foreach (var change in changes.ToList())
                {
                    context.Changes.Add(change);
                    _changeController.Undo(change, undo, context);
                }
            }

            IsDirty = true;
            return true;
        }
    }
}
