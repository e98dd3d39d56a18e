/*
 * Stages per-node model errors during a runtime transaction and, at commit, compares them with
 * each node's committed error list to update the error registry and the node. Register,
 * RegisterOrNot and Unregister only edit the pending copies in _errors. NodeChanged nets node
 * additions and removals until RuntimeChanged runs. RuntimeChanged clears pending errors of
 * net-removed nodes and, unless it is an undo, calls CommitErrors, which records every added or
 * removed error as a RuntimeChangeError. Undo replays those records against the registry and the
 * node's list.
 */
using Ixdalin.ST.SystemsDesigner.Foundation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
  internal class ModelErrorRegister : IModelErrorRegister, IRuntimeChangeUndoObserver, IRuntimeCommitObserver, IRuntimeChangeNodeObserver, IDisposable
  {
    /// <summary>
    /// Pending error list per node, seeded from the node's committed list the first time the node
    /// is touched; emptied after each commit.
    /// </summary>
    private readonly Dictionary<Node, ModelErrorNodeInfo> _errors = new Dictionary<Node, ModelErrorNodeInfo>();
    /// <summary>
    /// Views keyed by product id, filled only for products that carry the RegisterErrorInView
    /// attribute.
    /// </summary>
    private readonly Dictionary<int, INavigationalView> _cache = new Dictionary<int, INavigationalView>();
    /// <summary>
    /// Net count of add (+1) and remove (-1) node changes since the last RuntimeChanged; a negative
    /// value means the node ended up removed.
    /// </summary>
    private Dictionary<Node, int> _nodeChanges = new Dictionary<Node, int>();
    private readonly INavigationService _navigationService;
    private readonly IErrorRegistry _errorRegistry;
    private readonly IRuntime _runtime;
    private readonly IModelHelper _helper;
    private readonly Lazy<IEnumerable<INavigationalView>> _views;
    private bool _disposed;
    private readonly int _errorInViewId;

    public ModelErrorRegister(
      INavigationService navigationService,
      IErrorRegistry errors,
      IRuntime runtime,
      IModelHelper helper,
      IRuntimeChangeController changeController,
      Lazy<IEnumerable<INavigationalView>> views)
    {
      this._navigationService = navigationService;
      this._errorRegistry = errors;
      this._helper = helper;
      this._runtime = runtime;
      this._views = views;
      this._errorInViewId = this._helper.GetAttributeId("RegisterErrorInView");
      // Undo is called for recorded RuntimeChangeError entries, and NodeChanged for node changes
      // of each scoped product.
      changeController.SubscribeUndo(typeof (RuntimeChangeError), (IRuntimeChangeUndoObserver) this);
      LinqExtensions.ForEach<ProductInfo>((IEnumerable<ProductInfo>) this._helper.ScopedProducts, (Action<ProductInfo>) (r => changeController.SubscribeNodeChanged(r.Id, (IRuntimeChangeNodeObserver) this)));
    }

    public void RegisterOrNot(
      bool condition,
      Node node,
      string property,
      string sourceId,
      Func<string> message,
      INavigationalView view = null,
      DistributionActionTypes action = DistributionActionTypes.None)
    {
      // Prior errors of this source are always dropped first, so a false condition just clears
      // them; the message factory runs only when the condition holds.
      this.Unregister(node, sourceId);
      if (!condition)
        return;
      ArgumentChecker.ThrowIfNullFast(message);
      this.Register(node, property, sourceId, message(), ErrorTypes.Warning | ErrorTypes.Error, view, action);
    }

    public void UnregisterUnrootedNode(Node node)
    {
      ArgumentChecker.ThrowIfNullFast(node);
      if (node.IsRooted)
        return;
      // Tells the registry to forget errors of the nodes the helper returns for this node; the
      // node error lists themselves stay unchanged.
      this.UnregisterAll(node);
    }

    public void Register(
      Node node,
      string propertyId,
      string sourceId,
      string message,
      ErrorTypes type = ErrorTypes.Warning | ErrorTypes.Error,
      INavigationalView view = null,
      DistributionActionTypes action = DistributionActionTypes.None)
    {
      ArgumentChecker.ThrowIfNullFast(sourceId);
      if (view == null)
        view = this.GetNavigationalView(node);
      ModelErrorNodeInfo pending;
      // Seeding from the committed list makes pending equal committed at first, so the commit diff
      // reports only real changes.
      if (!this._errors.TryGetValue(node, out pending))
      {
        ArgumentChecker.ThrowIfNullFast(node);
        ModelErrorNodeInfo created = new ModelErrorNodeInfo();
        created.Errors = new List<ErrorEntry>((IEnumerable<ErrorEntry>) node.Errors.ErrorsList);
        pending = created;
        this._errors[node] = pending;
      }
      ErrorEntry newError = new ErrorEntry(node, sourceId, propertyId, message, type, (object) view, action);
      // An entry equal (by Equals) to one already pending is ignored, so registering twice has no
      // effect.
      if (((IEnumerable<ErrorEntry>) pending.Errors).Any<ErrorEntry>((Func<ErrorEntry, bool>) (s => s.Equals((object) newError))))
        return;
      pending.Errors.Add(newError);
    }

    public void RegisterErrorForceView(
      Node node,
      string propertyId,
      string sourceId,
      string message,
      string viewName = null)
    {
      INavigationalView view = null;
      ArgumentChecker.ThrowIfNullFast(sourceId);
      if (!string.IsNullOrEmpty(viewName))
        view = this._views.Value.First<INavigationalView>((Func<INavigationalView, bool>) (s => s.GetType().Name == viewName));
      this.Register(node, propertyId, sourceId, message, ErrorTypes.Warning | ErrorTypes.Error, view);
    }

    public void Undo(RuntimeChange change, bool undo, SearchContext context)
    {
      RuntimeChangeError runtimeChangeError = (RuntimeChangeError) change;
      // Add == undo covers undoing an addition (Add=true, undo=true) or redoing a removal
      // (Add=false, undo=false); both remove the error.
      if (runtimeChangeError.Add == undo)
      {
        this._errorRegistry.Unregister((object) runtimeChangeError.Error);
        runtimeChangeError.Node.Errors.ErrorsList.Remove(runtimeChangeError.Error);
      }
      else if (this.DoRegister(runtimeChangeError.Node, runtimeChangeError.Error))
        runtimeChangeError.Node.Errors.ErrorsList.Add(runtimeChangeError.Error);
      runtimeChangeError.Node.Errors.RaiseErrorsChanged();
    }

    public void Unregister(Node node, string sourceId)
    {
      ModelErrorNodeInfo errorNodeInfo;
      if (this._errors.TryGetValue(node, out errorNodeInfo))
      {
        if (sourceId == null)
        {
          // A null sourceId drops every pending error of the node.
          errorNodeInfo.Errors.Clear();
        }
        else
        {
          // Nothing pending means nothing to filter.
          if (errorNodeInfo.Errors.Count <= 0)
            return;
          List<ErrorEntry> list = ((IEnumerable<ErrorEntry>) errorNodeInfo.Errors).Where<ErrorEntry>((Func<ErrorEntry, bool>) (s => s.SourceId != sourceId)).ToList<ErrorEntry>();
          errorNodeInfo.Errors = list;
        }
      }
      else
      {
        ArgumentChecker.ThrowIfNullFast(node);
        // An untouched node with no committed errors gets no pending entry, since there is nothing
        // to remove.
        if (node.Errors.ErrorsList.Count <= 0)
          return;
        ModelErrorNodeInfo created = new ModelErrorNodeInfo();
        // The pending copy starts as the committed list minus this source's errors, or empty for a
        // null source.
        created.Errors = sourceId == null ? new List<ErrorEntry>() : ((IEnumerable<ErrorEntry>) node.Errors.ErrorsList).Where<ErrorEntry>((Func<ErrorEntry, bool>) (s => s.SourceId != sourceId)).ToList<ErrorEntry>();
        errorNodeInfo = created;
        this._errors[node] = errorNodeInfo;
      }
    }

    public void NodeChanged(RuntimeChangeNode change, SearchContext context)
    {
      ArgumentChecker.ThrowIfNullFast(change);
      // Example: an add then a remove of the same node nets 0; a lone remove nets -1.
      int netAdds = change.Add ? 1 : -1;
      if (this._nodeChanges.ContainsKey(change.Node))
        netAdds += this._nodeChanges[change.Node];
      this._nodeChanges[change.Node] = netAdds;
    }

    public void RuntimeChanged(IRuntimeTransaction transaction)
    {
      ArgumentChecker.ThrowIfNullFast(transaction);
      foreach (KeyValuePair<Node, int> nodeChange in this._nodeChanges)
      {
        if (nodeChange.Value < 0)
          this.Unregister(nodeChange.Key, (string) null);
      }
      this._nodeChanges.Clear();
      // During an undo the error changes arrive as replayed RuntimeChangeError entries through
      // Undo, so nothing is committed here.
      if (transaction.Context.UndoOperation)
        return;
      this.CommitErrors(transaction.Context.Changes);
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
      if (this._disposed)
        return;
      // Only an explicit Dispose unregisters, and only when the runtime has a root.
      if (disposing && this._runtime.Root != null)
        this.UnregisterAll(this._runtime.Root);
      this._disposed = true;
    }

    private void UnregisterAll(Node root) => LinqExtensions.ForEach<Node>(this._helper.GetChildren(root), (Action<Node>) (s => s.Errors.ErrorsList.ForEach((Action<ErrorEntry>) (r => this._errorRegistry.Unregister((object) r)))));

    private void CommitErrors(RuntimeChanges changes)
    {
      Dictionary<Node, int> changedNodes = new Dictionary<Node, int>();
      // Nets the node changes recorded in this transaction's history, in the same way NodeChanged
      // does.
      LinqExtensions.ForEach<RuntimeChangeNode>(changes.History.OfType<RuntimeChangeNode>(), (Action<RuntimeChangeNode>) (c =>
      {
        int netAdds = c.Add ? 1 : -1;
        if (changedNodes.ContainsKey(c.Node))
          netAdds += changedNodes[c.Node];
        changedNodes[c.Node] = netAdds;
      }));
      HashSet<Node> delNodeHs = new HashSet<Node>(changedNodes.Where<KeyValuePair<Node, int>>((Func<KeyValuePair<Node, int>, bool>) (m => m.Value < 0)).Select<KeyValuePair<Node, int>, Node>((Func<KeyValuePair<Node, int>, Node>) (m => m.Key)));
      foreach (KeyValuePair<Node, ModelErrorNodeInfo> pendingEntry in this._errors)
      {
        Node node = pendingEntry.Key;
        // Deleted nodes are handled after this loop; their pending errors are ignored.
        if (!delNodeHs.Contains(node))
        {
          List<ErrorEntry> initial = node.Errors.ErrorsList;
          List<ErrorEntry> final = pendingEntry.Value.Errors;
          // toRemove holds committed errors that are no longer pending (to remove); toAdd holds
          // pending errors not yet committed (to add). Both compare with Equals.
          List<ErrorEntry> toRemove = ((IEnumerable<ErrorEntry>) initial).Where<ErrorEntry>((Func<ErrorEntry, bool>) (s => !((IEnumerable<ErrorEntry>) final).Any<ErrorEntry>((Func<ErrorEntry, bool>) (r => r.Equals((object) s))))).ToList<ErrorEntry>();
          List<ErrorEntry> toAdd = ((IEnumerable<ErrorEntry>) final).Where<ErrorEntry>((Func<ErrorEntry, bool>) (s => !((IEnumerable<ErrorEntry>) initial).Any<ErrorEntry>((Func<ErrorEntry, bool>) (r => r.Equals((object) s))))).ToList<ErrorEntry>();
          if (toAdd.Count != 0 || toRemove.Count != 0)
          {
            toRemove.ForEach((Action<ErrorEntry>) (s =>
            {
              this._errorRegistry.Unregister((object) s);
              changes.Add((RuntimeChange) new RuntimeChangeError(node, false, s));
            }));
            toAdd.ForEach((Action<ErrorEntry>) (s =>
            {
              // An error the registry did not accept is dropped from the final list but still
              // recorded as an addition.
              if (!this.DoRegister(node, s))
                final.Remove(s);
              changes.Add((RuntimeChange) new RuntimeChangeError(node, true, s));
            }));
            // The node's list is replaced by the pending list, and listeners are notified only
            // when something differed.
            node.Errors.ErrorsList.Clear();
            node.Errors.ErrorsList.AddRange((IEnumerable<ErrorEntry>) final);
            node.Errors.RaiseErrorsChanged();
          }
        }
      }
      // Every committed error of a deleted node is unregistered and recorded as a removal before
      // the list is cleared.
      foreach (Node del in delNodeHs)
      {
        del.Errors.ErrorsList.ForEach((Action<ErrorEntry>) (s =>
        {
          this._errorRegistry.Unregister((object) s);
          changes.Add((RuntimeChange) new RuntimeChangeError(del, false, s));
        }));
        del.Errors.Clear();
      }
      // Pending state is reset so the next transaction seeds afresh from committed lists.
      this._errors.Clear();
    }

    private bool DoRegister(Node node, ErrorEntry s)
    {
      bool registered = false;
      ModelErrorContext modelErrorContext = new ModelErrorContext();
      modelErrorContext.NavigateAction = (Action) (() => this.Navigate(node, s.Entity));
      // registered becomes true only if the registry invokes this callback before Register
      // returns.
      modelErrorContext.ErrorRegisteredAction = (Action) (() => registered = true);
      modelErrorContext.ErrorRemovedAction = (Action) (() =>
      {
        // When the registry drops the error, it is also removed from the node and listeners are
        // notified.
        node.Errors.ErrorsList.Remove(s);
        node.Errors.RaiseErrorsChanged();
      });
      this._errorRegistry.Register((object) s, s.Message, (object) null, s.Type, (IErrorContext) modelErrorContext, nameof (DoRegister));
      return registered;
    }

    private INavigationalView GetNavigationalView(Node node)
    {
      INavigationalView view;
      // Products without the attribute are never cached and fall back to the first view on each
      // call.
      if (this._cache.TryGetValue(node.ProductInfo.Id, out view))
        return view;
      string definedView;
      if (node.ProductInfo.Attributes.TryGet<string>(this._errorInViewId, out definedView))
      {
        // First throws if no view's type name matches the attribute value.
        view = this._views.Value.First<INavigationalView>((Func<INavigationalView, bool>) (s => s.GetType().Name == definedView));
        this._cache[node.ProductInfo.Id] = view;
      }
      else
        view = this._views.Value.First<INavigationalView>();
      return view;
    }

    private void Navigate(Node node, object entity)
    {
      // Errors of nodes no longer in the tree do not navigate.
      if (!node.IsRooted)
        return;
      this._navigationService.Navigate(entity);
      // Selects the node's scoped parent, or the node itself when the helper returns null.
      Node toSelect = node.RuntimeContext.Helper.GetScopedParentOrSelf(node) ?? node;
      node.RuntimeContext.SelectionManager.SetSelected(toSelect, (string) null);
    }
  }
}
