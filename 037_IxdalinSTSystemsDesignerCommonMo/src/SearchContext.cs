namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The state of one runtime transaction: the changes made, the nodes still to satisfy
    /// (backlog) and the calculations to run when the transaction commits (pipeline).
    /// </summary>
    public class SearchContext
    {
        public RuntimeChanges Changes { get; } = new RuntimeChanges();

        public HashSet<Node> Backlog { get; } = new HashSet<Node>();

        public List<Tuple<IPipelineCalculator, Node>> Pipeline { get; } = new List<Tuple<IPipelineCalculator, Node>>();

        public bool PipelineInProgress { get; set; }

        public bool Loading { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the transaction replays an undo or redo.
        /// </summary>
        public bool UndoOperation { get; set; }

        /// <summary>
        /// Gets or sets the positions (by interface id) at which new nodes are inserted in their host.
        /// </summary>
        public IReadOnlyDictionary<int, int> PreferredPositions { get; set; }

        public void AddBacklog(Node node)
        {
            Backlog.Add(node);
        }

        public void AddBacklog(IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                Backlog.Add(node);
            }
        }

        /// <summary>
        /// Queues a calculation once per calculator and node.
        /// </summary>
        public void AddPipeline(IPipelineCalculator calculator, Node node)
        {
            if (!Pipeline.Exists(p => p.Item1 == calculator && p.Item2 == node))
            {
                Pipeline.Add(Tuple.Create(calculator, node));
            }
        }
    }
}
