/*
 * Tracks the current selection as a RuntimeChangeSelectionState and applies new selections through
 * the selector inside runtime transactions. Each change is recorded with its old and new state, so
 * undo and redo can restore either one. Changes to "IsExpanded" can move the selection: collapsing
 * an ancestor of the selected node selects that ancestor, and expanding an unrelated node selects
 * it. A calculated node never receives the selection; the selection climbs to a non-calculated
 * parent instead. A selection targets either the node itself or, given semicolon-separated
 * interface names, a new node created under it for those interfaces. Replace and MoveSelectionDown
 * move the selection onto a replacement node or a neighbour.
 */
using System;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    internal class SelectionManager : ISelectionManager, IRuntimeChangePropertyObserver, IRuntimeChangeUndoObserver
    {
        private ISelector _selector;
        private IModelHelper _helper;
        private IRuntimeChangeController _changeController;
        private ITaxonomyPropertyService _taxonomyPropertyService;
        private IPropertyService _propertyService;
        private readonly IGivenNameProvider _givenNameProvider;
        private int _isExpandableAttributeId;
        private int _interfaceGroupId;
        /// <summary>
        /// Each change assigns a new state object rather than editing this one, so the
        /// RuntimeChangeSelection records keep their old and new states intact.
        /// </summary>
        private RuntimeChangeSelectionState _state = new RuntimeChangeSelectionState();

        public SelectionManager(ISelector selector, IRuntimeChangeController changeController, IModelHelper helper,
            ITaxonomyPropertyService taxonomyPropertyService, IPropertyService propertyService,
            IGivenNameProvider givenNameProvider)
        {
            _selector = selector;
            _helper = helper;
            _changeController = changeController;
            _taxonomyPropertyService = taxonomyPropertyService;
            _propertyService = propertyService;
            _givenNameProvider = givenNameProvider;
            // Subscribing here means "IsExpanded" changes and selection undo and redo reach this
            // instance from construction on.
            _changeController.SubscribePropertyChanged("IsExpanded", this);
            _changeController.SubscribeUndo(typeof(RuntimeChangeSelection), this);
            // Attribute ids are looked up once and reused by ExpandParents and GetInterfaces.
            _isExpandableAttributeId = _helper.GetAttributeId("IsExpandable");
            _interfaceGroupId = _helper.GetAttributeId("InterfaceGroups");
        }

        public RuntimeChangeSelectionState State { get { return _state; } }

        /// <summary>
        /// parent is the currently selected node. Example: with C selected under B under A,
        /// collapsing A selects A, and expanding an unrelated D selects D. Expanding B, or C
        /// itself, changes nothing. NewValue is cast to bool, so a null value throws.
        /// </summary>
        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            ArgumentChecker.ThrowIfNull(() => change);
            if (change.PropertyId == "IsExpanded")
            {
                var node = change.Node;
                var parent = _state.InputNode;
                var isExpanded = (bool)change.NewValue;
                var isAncestorOfSelection = _helper.GetScopedParents(parent).Contains(node);
                if (isExpanded)
                {
                    if (!isAncestorOfSelection && parent != node)
                        SetSelected(node);
                }
                else if (isAncestorOfSelection)
                    SetSelected(node);
            }
        }

        /// <summary>
        /// undo true restores OldState and false (redo) restores NewState; the selector is told the
        /// change is not a replacement.
        /// </summary>
        public void Undo(RuntimeChange change, bool undo, SearchContext context)
        {
            var selection = (RuntimeChangeSelection)change;
            var selectionState = undo ? selection.OldState : selection.NewState;
            _state = selectionState;
            _selector.SetSelected(selectionState, false);
        }

        /// <summary>
        /// Sets IsExpanded on every scoped parent whose product carries the IsExpandable attribute,
        /// so the selected node becomes visible.
        /// </summary>
        public void ExpandParents(Node node)
        {
            _helper.GetScopedParents(node).Where(p => p.ProductInfo.Attributes.ContainsInt(_isExpandableAttributeId))
                .ForEach(p => p.PropertyBag.SetProperty("IsExpanded", true));
        }

        /// <summary>
        /// Acts only when the replaced node is the current selector node. For a plain selection the
        /// new node takes a name from the old one and is selected with the same placeholder,
        /// flagged as a replacement. For an interface selection a new state keeps the input node,
        /// parent and interfaces but points to the new selector node. That change goes into the
        /// caller's context rather than into a new transaction.
        /// </summary>
        public void Replace(Node oldNode, Node newNode, SearchContext context)
        {
            ArgumentChecker.ThrowIfNullFast(context);
            if (oldNode == _state.SelectorNode)
            {
                if (_state.InterfacesNames == null)
                {
                    _givenNameProvider.GiveName(newNode, oldNode);
                    SetSelected(newNode, null, _state.Placeholder, true);
                }
                else
                {
                    var state = new RuntimeChangeSelectionState
                    {
                        InputNode = _state.InputNode,
                        InterfacesNames = _state.InterfacesNames,
                        Parent = _state.Parent,
                        InterfacesInfo = _state.InterfacesInfo,
                        SelectorNode = newNode
                    };
                    _givenNameProvider.GiveName(state.SelectorNode);
                    _selector.SetSelected(state, true);
                    context.Changes.Add(new RuntimeChangeSelection(_state, state));
                    _state = state;
                }
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for a null node.
        /// </summary>
        public void SetSelected(Node node, string interfacesNames = null, PlaceholderType? placeholderType = default(PlaceholderType?))
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            if (!node.CalculatedNode)
            {
                SetSelected(node, interfacesNames, placeholderType, false);
                return;
            }
            // A calculated node cannot hold the selection, so the walk climbs until a
            // non-calculated parent is found. If GetParentToSelect returns null, nothing is
            // selected.
            var parent = node;
            do
            {
                parent = GetParentToSelect(parent);
            } while (parent != null && parent.CalculatedNode);
            if (parent != null)
                SetSelected(parent, interfacesNames, placeholderType, false);
        }

        /// <summary>
        /// Picks the next sibling on the same tree interface, else the previous one, else the
        /// parent. Siblings whose product has AvoidSelection equal to 1 are skipped. With siblings
        /// [A,B,C], B selects C and C selects B; with only [C], the parent is selected. If the node
        /// itself is filtered out, IndexOf gives -1 and siblings[0] is selected.
        /// </summary>
        public void MoveSelectionDown(Node node)
        {
            ArgumentChecker.ThrowIfNullFast(node);

            var avoidSelectionAttributeId = _helper.GetAttributeId("AvoidSelection");
            var parent = _helper.GetParent(node, out InterfaceInfo interfaceInfo);

            // Without a regular parent, the parent or temp holder is used, and the interface is
            // the first tree interface among the node's own DownInterfaces.
            if (parent == null)
            {
                parent = (Node)_helper.GetParentOrTemp(node);
                interfaceInfo = parent != null ? node.ProductInfo.DownInterfaces.FirstOrDefault(i => i.IsTree) : null;
            }

            if (parent != null && interfaceInfo != null)
            {
                var siblings = parent[interfaceInfo.Model.Name]
                    .Where(n =>
                    {
                        return !(n.ProductInfo.Attributes.TryGet(avoidSelectionAttributeId, out int attributeValue) &&
                                 attributeValue == 1);
                    })
                    .ToList();

                int indexOfNode = siblings.IndexOf(node);
                if (indexOfNode < siblings.Count - 1)
                {
                    SetSelected(siblings[indexOfNode + 1]);
                    return;
                }
                else if (siblings.Count > 1)
                {
                    SetSelected(siblings[indexOfNode - 1]);
                    return;
                }

                parent = GetParentToSelect(node);
                
                if (parent != null)
                {
                    SetSelected(parent);
                }
            }
        }

        /// <summary>
        /// Every condition must hold. The node, interface names and placeholder must differ from
        /// the current state, and the runtime must allow a "SetSelected" transaction. The node must
        /// be rooted, or names given, or nothing selected yet, or the node must differ
        /// property-wise from the current one. Finally BlockSelector must be off on the root,
        /// unless the root itself is selected without names, since &amp;&amp; binds tighter than
        /// ||.
        /// </summary>
        private void SetSelected(Node node, string interfacesNames, PlaceholderType? placeholderType, bool replace)
        {
            if (!(node == _state.InputNode &&
                  _state.InterfacesNames == interfacesNames &&
                  _state.Placeholder == placeholderType))
                if (node.RuntimeContext.Runtime.CanStartTransaction("SetSelected"))
                    if (node.IsRooted || interfacesNames != null || _state.InputNode == null || !node.RuntimeContext.PropertyService.IsEqual(node, _state.InputNode))
                        if (!node.RuntimeContext.Runtime.Root.PropertyBag.GetProperty<bool>("BlockSelector") ||
                            node == node.RuntimeContext.Runtime.Root && interfacesNames == null)
                            node.RuntimeContext.Runtime.DoTransaction(
                                (r, c) =>
                                {
                                    // The old node loses IsSelected; only a plain previous
                                    // selection is offered to TryMergeNode.
                                    if (_state.InputNode != null)
                                    {
                                        _state.InputNode.PropertyBag.SetProperty("IsSelected", null);
                                        if (_state.InterfacesNames == null)
                                            _selector.TryMergeNode(node);
                                    }
                                    BringIntoView(node);
                                    // IsSelected holds the interface names, else the placeholder
                                    // name, else the text "IsSelected".
                                    node.PropertyBag.SetProperty("IsSelected",
                                        interfacesNames ?? placeholderType?.ToString() ?? "IsSelected");
                                    var state = new RuntimeChangeSelectionState
                                    {
                                        InputNode = node,
                                        InterfacesNames = interfacesNames,
                                        Placeholder = placeholderType
                                    };
                                    // A plain selection uses the node as selector node, with its
                                    // tree parent and interfaces. With names such as "A;B", the
                                    // node becomes the parent of both interfaces. A new node of
                                    // the preferred product, count 1, is created under it, named,
                                    // added to the backlog, and the backlog is then satisfied.
                                    if (interfacesNames == null)
                                    {
                                        state.SelectorNode = node;
                                        state.Parent = _helper.GetParent(node);
                                        state.InterfacesInfo = GetInterfaces(node);
                                    }
                                    else
                                    {
                                        state.Parent = node;
                                        state.InterfacesInfo = GetInterfaces(node, interfacesNames.Split(';'));
                                        state.SelectorNode =
                                            r.Create(_taxonomyPropertyService.GetPreffered(state.InterfacesInfo, node), 1, c, node);
                                        _givenNameProvider.GiveName(state.SelectorNode);
                                        c.AddBacklog(state.SelectorNode);
                                        state.SelectorNode.RuntimeContext.Runtime.SatisfyBacklog(c);
                                    }
                                    
                                    // The change is recorded before _state is replaced, so it
                                    // captures the previous state as OldState.
                                    _selector.SetSelected(state, replace);
                                    c.Changes.Add(new RuntimeChangeSelection(_state, state));
                                    _state = state;
                                    ExpandParents(node);
                                }, "SetSelected");
        }

        private InterfaceInfo[] GetInterfaces(Node parent, string[] interfacesNames)
        {
            // Interfaces are sorted by Id, whatever order the names were given in.
            return interfacesNames.Select(name => _helper.GetInterfaceByName(parent, name)).OrderBy(info => info.Id).ToArray();
        }

        /// <summary>
        /// Returns an empty array when the node has no parent. Otherwise it returns the whole
        /// interface group named by the tree interface's InterfaceGroups attribute, sorted by Id,
        /// or just that interface.
        /// </summary>
        private InterfaceInfo[] GetInterfaces(Node node)
        {
            var interfaces = new InterfaceInfo[] { };
            var parent = _helper.GetParent(node, out InterfaceInfo interfaceInfo);
            if (parent != null)
            {
                var interfaceGroupName = string.Empty;
                if (interfaceInfo.Attributes.TryGet(_interfaceGroupId, out interfaceGroupName))
                    interfaces = _helper.GetInterfaceGroup(parent.ProductInfo, interfaceGroupName).OrderBy(info => info.Id).ToArray();
                else interfaces = new InterfaceInfo[] { interfaceInfo };
            }
            return interfaces;
        }

        private void BringIntoView(Node node)
        {
            // Setting NavigateToChild to the node itself is how the node is brought into view.
            node.PropertyBag.SetProperty("NavigateToChild", node);
        }


        /// <summary>
        /// Walks up via GetParentOrTemp and returns the parent of the first node, starting with the
        /// argument, whose first tree down-interface has a ScopedInterface attribute other than
        /// "Hidden". It returns null if the walk runs out of parents.
        /// </summary>
        private Node GetParentToSelect(Node node)
        {
            var scopedInterfaceId = node.RuntimeContext.Helper.GetAttributeId("ScopedInterface");

            while (node != null)
            {
                var parent = (Node)_helper.GetParentOrTemp(node);
                var interfaceEnumerator = node.ProductInfo.DownInterfaces.FirstOrDefault(inter => inter.IsTree);
                node = parent;
                if (interfaceEnumerator == null || !interfaceEnumerator.Attributes.TryGet(scopedInterfaceId, out string scopedInterfaceValue) || scopedInterfaceValue == "Hidden")
                    continue;

                break;
            }
            return node;
        }
    }
}
