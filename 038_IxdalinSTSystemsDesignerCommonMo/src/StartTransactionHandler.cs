namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System.Collections.Generic;

    /// <summary>
    /// Decides whether an outermost runtime transaction may start. While the selector is adding a
    /// product (its node is not yet part of the model), the project-level operations that would
    /// lose or store a half-added product (save, close) wait; the model itself stays editable.
    /// </summary>
    public class StartTransactionHandler : IStartTransactionHandler
    {
        private static readonly HashSet<string> BlockedWhileAdding = new HashSet<string> { "Save", "Close" };

        private SelectorState _selectorState = SelectorState.None;

        public void SetSelectorState(SelectorState state)
        {
            _selectorState = state;
        }

        public bool CanStartTransaction(string name = null)
        {
            return _selectorState != SelectorState.Add || name == null || !BlockedWhileAdding.Contains(name);
        }
    }
}
