namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// One step on the undo or redo stack: the changes of one committed transaction.
    /// </summary>
    public class UndoRedoRecord
    {
        public UndoRedoRecord(string name, RuntimeChanges changes)
        {
            Name = name;
            Changes = changes;
        }

        public string Name { get; }

        public RuntimeChanges Changes { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
