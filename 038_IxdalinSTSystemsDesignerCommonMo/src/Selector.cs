namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// The selector panel's model. <see cref="ISelectionManager"/> hands it each new selection:
    /// an existing node is edited in place (<see cref="SelectorState.Edit"/>); a selection of
    /// interfaces brings a new, not yet connected node of the preferred product
    /// (<see cref="SelectorState.Add"/>) that <see cref="AddCurrent"/> connects to the parent.
    /// Changes made since <see cref="InitializeTransactionChanges"/> can be kept
    /// (<see cref="SaveChanges"/>) or rolled back (<see cref="UndoChanges"/>).
    /// </summary>
    public class Selector : ISelector, IRuntimeCommitObserver
    {
        private const string CountProperty = "Count";

        private readonly IRuntime _runtime;
        private readonly IModelHelper _helper;
        private readonly IRuntimeHelper _runtimeHelper;
        private readonly IInfoService _infoService;
        private readonly IPropertyService _propertyService;
        private readonly IUndoRedoManager _undoRedoManager;
        private readonly IStartTransactionHandler _startTransactionHandler;
        private readonly Lazy<ISelectionManager> _selectionManager;
        private readonly IEnumerable<IPageShortcutHandler> _pageShortcutHandlers;
        private readonly IEnumerable<IGeneralSettingsModel> _generalSettings;
        private RuntimeChangeSelectionState _selection;
        private int _changesStart;

        public Selector(
            IRuntime runtime,
            IModelHelper helper,
            IRuntimeHelper runtimeHelper,
            IInfoService infoService,
            IPropertyService propertyService,
            IUndoRedoManager undoRedoManager,
            IStartTransactionHandler startTransactionHandler,
            Lazy<ISelectionManager> selectionManager,
            IEnumerable<IPageShortcutHandler> pageShortcutHandlers,
            IEnumerable<IGeneralSettingsModel> generalSettings)
        {
            _runtime = runtime;
            _helper = helper;
            _runtimeHelper = runtimeHelper;
            _infoService = infoService;
            _propertyService = propertyService;
            _undoRedoManager = undoRedoManager;
            _startTransactionHandler = startTransactionHandler;
            _selectionManager = selectionManager;
            _pageShortcutHandlers = pageShortcutHandlers;
            _generalSettings = generalSettings;
        }

        public event EventHandler CanSaveChanged;

        public string SelectedView { get; set; }

        public SelectorState State { get; private set; } = SelectorState.None;

        public NodeInfo NodeInfo { get; private set; }

        public Node SelectedNode => _selection?.SelectorNode;

        public bool? IsFirstTimeAddMode { get; set; }

        public IPageShortcutHandler PageShortcutHandler => _pageShortcutHandlers.FirstOrDefault();

        public IGeneralSettingsModel GeneralSettings => _generalSettings.FirstOrDefault();

        public void SetSelected(RuntimeChangeSelectionState state, bool replace)
        {
            _selection = state;
            var newState = state?.SelectorNode == null
                ? SelectorState.None
                : state.InterfacesNames != null ? SelectorState.Add : SelectorState.Edit;
            if (newState == SelectorState.Add && State != SelectorState.Add && IsFirstTimeAddMode == null)
            {
                IsFirstTimeAddMode = true;
            }
            else if (newState != SelectorState.Add && IsFirstTimeAddMode == true)
            {
                IsFirstTimeAddMode = false;
            }

            State = newState;
            _startTransactionHandler.SetSelectorState(newState);
            if (!replace)
            {
                InitializeTransactionChanges();
            }

            Rebuild();
        }

        public void AddCurrent()
        {
            if (State != SelectorState.Add)
            {
                return;
            }

            var node = _selection.SelectorNode;
            var parent = _selection.Parent;
            // the node connects through its own side of one of the selected host interfaces
            var interfaceInfo = _selection.InterfacesInfo
                .Where(i => node.ProductInfo.Interfaces.ContainsKey(i.Id))
                .Select(i => node.ProductInfo.Interfaces[i.Id])
                .FirstOrDefault(i => _runtimeHelper.CanConnect(node.ProductInfo, node.Count, i, parent));
            if (interfaceInfo == null)
            {
                return;
            }

            _runtime.DoTransaction((helper, context) => helper.Connect(node, interfaceInfo, parent, context), nameof(AddCurrent));
            _selectionManager.Value.SetSelected(node);
        }

        public void SaveChanges()
        {
            if (State == SelectorState.Add)
            {
                AddCurrent();
            }

            InitializeTransactionChanges();
            RaiseCanSaveChanged();
        }

        public bool CanSave()
        {
            return State == SelectorState.Add || _undoRedoManager.UndoStack.Count > _changesStart;
        }

        public void UndoChanges()
        {
            while (_undoRedoManager.UndoStack.Count > _changesStart && _undoRedoManager.CanUndo)
            {
                _undoRedoManager.Undo();
            }

            RaiseCanSaveChanged();
        }

        /// <summary>
        /// When the selection leaves an edited node that now equals a sibling of the same product
        /// on the same parent, the two are merged: the sibling takes over the count.
        /// </summary>
        public void TryMergeNode(Node selectedNode)
        {
            var previous = _selection?.SelectorNode;
            if (previous == null || previous == selectedNode || !previous.IsRooted)
            {
                return;
            }

            var parent = _helper.GetParent(previous, out var interfaceInfo);
            if (parent == null || !_helper.SupportsQuantity(previous.ProductInfo))
            {
                return;
            }

            var sibling = parent.Connections[interfaceInfo.Id].Nodes
                .FirstOrDefault(n => n != previous && n.ProductInfo == previous.ProductInfo && _propertyService.IsEqual(n, previous));
            if (sibling == null)
            {
                return;
            }

            _runtime.DoTransactionInCurrent(
                context =>
                {
                    var count = sibling.Count + previous.Count;
                    _runtimeHelper.Remove(previous, context);
                    sibling.PropertyBag.SetProperty(CountProperty, count);
                },
                nameof(TryMergeNode));
        }

        public void InitializeTransactionChanges()
        {
            _changesStart = _undoRedoManager.UndoStack.Count;
        }

        public void Rebuild()
        {
            NodeInfo = SelectedNode == null ? null : _infoService.GetInfo(SelectedNode);
            RaiseCanSaveChanged();
        }

        public void RuntimeChanged(IRuntimeTransaction transaction)
        {
            ArgumentChecker.ThrowIfNullFast(transaction);
            if (State == SelectorState.Edit && SelectedNode != null && !SelectedNode.IsRooted)
            {
                SetSelected(null, false);
                return;
            }

            if (transaction.Context.Changes.History.Count != 0)
            {
                Rebuild();
            }
        }

        private void RaiseCanSaveChanged()
        {
            CanSaveChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
