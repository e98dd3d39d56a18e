namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// An error or warning found on a node by a model rule (source), optionally for one property.
    /// Two entries are equal when node, source, property, message, type and action match.
    /// </summary>
    public class ErrorEntry
    {
        public ErrorEntry(Node node, string sourceId, string propertyId, string message, ErrorTypes type, object view, DistributionActionTypes action)
        {
            Node = node;
            SourceId = sourceId;
            PropertyId = propertyId;
            Message = message;
            Type = type;
            View = view;
            Action = action;
        }

        public Node Node { get; }

        /// <summary>
        /// Gets the model entity the error is navigated to.
        /// </summary>
        public object Entity => Node;

        public string SourceId { get; }

        public string PropertyId { get; }

        public string Message { get; }

        public ErrorTypes Type { get; }

        public object View { get; }

        public DistributionActionTypes Action { get; }

        public bool IsError => Type.HasFlag(ErrorTypes.BasicError);

        public override bool Equals(object obj)
        {
            return obj is ErrorEntry other
                   && ReferenceEquals(Node, other.Node)
                   && SourceId == other.SourceId
                   && PropertyId == other.PropertyId
                   && Message == other.Message
                   && Type == other.Type
                   && Action == other.Action;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((SourceId?.GetHashCode() ?? 0) * 397) ^ (PropertyId?.GetHashCode() ?? 0) ^ (Message?.GetHashCode() ?? 0);
            }
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
