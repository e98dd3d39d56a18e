namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The changes recorded in one (outermost) runtime transaction, in order.
    /// </summary>
    public class RuntimeChanges
    {
        private readonly Stack<string> _names = new Stack<string>();

        public List<RuntimeChange> History { get; } = new List<RuntimeChange>();

        /// <summary>
        /// Gets the nodes whose empty interfaces could not be satisfied.
        /// </summary>
        public HashSet<Node> Backlog { get; } = new HashSet<Node>();

        /// <summary>
        /// Gets or sets a value indicating whether these changes come from an undo.
        /// </summary>
        public bool Undo { get; set; }

        /// <summary>
        /// Gets the name of the outermost transaction.
        /// </summary>
        public string Name { get; private set; }

        public void Add(RuntimeChange change)
        {
            History.Add(change);
        }

        public void PushName(string name)
        {
            if (_names.Count == 0)
            {
                Name = name;
            }

            _names.Push(name);
        }

        public void PopName()
        {
            if (_names.Count > 0)
            {
                _names.Pop();
            }
        }
    }
}
