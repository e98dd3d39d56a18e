/*
 * Creates Undo and Redo commands over the undo/redo manager. Each logs a user action before acting
 * and reports its availability from CanUndo or CanRedo.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class ModelCommands : IModelCommands
    {
        public ModelCommands(IUndoRedoManager undoStack, ILogger logger)
        {
            this.Undo = new ModelCommand(() =>
            {
                logger.UserAction("Undo");
                undoStack.Undo();
            }, () => undoStack.CanUndo);
            // Any change to the undo stack re-raises the Undo command's availability event so
            // listeners query CanUndo again. The handler reads the Undo property when the event
            // fires.
            undoStack.UndoStack.CollectionChanged += (s, e) => this.Undo.RaiseCanExecuteChanged();

            this.Redo = new ModelCommand(() =>
            {
                logger.UserAction("Redo");
                undoStack.Redo();
            }, () => undoStack.CanRedo);
            undoStack.RedoStack.CollectionChanged += (s, e) => this.Redo.RaiseCanExecuteChanged();
        }

        public IModelCommand Undo { get; set; }

        public IModelCommand Redo { get; set; }
    }
}
