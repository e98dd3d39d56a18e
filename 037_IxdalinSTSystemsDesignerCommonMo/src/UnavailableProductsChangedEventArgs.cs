/*
 * Event data for a change in unavailable products; it carries the affected node, the availability
 * filter rule and whether the change came from an undo. All three values are fixed at construction
 * and exposed read-only through readonly fields.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;

    public class UnavailableProductsChangedEventArgs : EventArgs
    {
        private readonly Node _node;

        private readonly bool _calledFromUndo;

        private readonly IAvailabilityFilterRule _rule;

        public UnavailableProductsChangedEventArgs(Node node, bool calledFromUndo, IAvailabilityFilterRule rule)
        {
            _node = node;
            _rule = rule;
            _calledFromUndo = calledFromUndo;
        }

        public Node Node
        {
            get
            {
                return this._node;
            }
        }

        public IAvailabilityFilterRule Rule
        {
            get
            {
                return this._rule;
            }
        }

        public bool CalledFromUndo
        {
            get
            {
                return this._calledFromUndo;
            }
        }
    }
}
