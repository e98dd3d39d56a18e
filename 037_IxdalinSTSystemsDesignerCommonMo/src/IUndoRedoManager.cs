/*
 * Declares undo and redo stacks as ObservableCollections, so bound views get change notifications
 * as records are added or removed. It also declares a settable dirty flag and CanUndo and CanRedo
 * checks.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.ObjectModel;

    public interface IUndoRedoManager
    {
        ObservableCollection<UndoRedoRecord> UndoStack { get; }

        ObservableCollection<UndoRedoRecord> RedoStack { get; }

        bool IsDirty { get; set; }

        bool CanUndo { get; }

        bool CanRedo { get; }

        void Undo();

        void Redo();
    }
}
