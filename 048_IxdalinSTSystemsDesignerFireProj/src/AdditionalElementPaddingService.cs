/*
 * Keeps the padding lists of additional-element heads in step with the lines they sit on, reacting
 * to connection changes on three line-client interfaces. A head is a node whose product has an up
 * interface with the "AdditionalLineElement" behavior, and every connected head is tracked in a
 * set. When a head connects or disconnects outside loading, the remote node's sister lines are
 * reordered and the padding list of every head on them is rebuilt. Any other connection change
 * only adds or removes that node in one head's padding list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class AdditionalElementPaddingService : IRuntimeService, IRuntimeChangeConnectionObserver
	{
		private readonly string _modelBehaviorName;
		/// <summary>
		/// Heads currently connected. Only ConnectionChanged adds or removes entries, and the other
		/// methods read this set to tell heads and main nodes apart.
		/// </summary>
		private readonly HashSet<Node> _additionalHeads;
		private readonly IModelHelper _modelHelper;
		private readonly IRuntimeHelper _runtimeHelper;

		private readonly AdditionalElementHelper _additionalElementHelper;

		private readonly int _additionalElementAttributeId;
		public AdditionalElementPaddingService(IModelHelper modelHelper, IRuntimeHelper runtimeHelper, IRuntimeChangeController runtimeChangeController, AdditionalElementHelper additionalElementHelper)
		{
			this._additionalHeads = new HashSet<Node>();
			this._modelHelper = modelHelper;
			this._runtimeHelper = runtimeHelper;
			this._additionalElementHelper = additionalElementHelper;
			// Strips the suffix to get "AdditionalLineElement", the behavior name an up interface
			// must carry for its node to count as a head.
			this._modelBehaviorName = "AdditionalLineElementInterfaceBehavior".Replace("InterfaceBehavior", string.Empty);
			this._additionalElementAttributeId = this._modelHelper.GetAttributeId(FireModelDefinitions.AdditionalElementAttribute);
			int clientInterfaceId = this._modelHelper.GetInterfaceIdByName(FireModelDefinitions.CZMPrimaryLineClients);
			int fzpPrimaryLineInterfaceId = this._modelHelper.GetInterfaceIdByName(FireModelDefinitions.Interface4CONPrimaryLineClients);
			int serverLineInterfaceId = this._modelHelper.GetInterfaceIdByName(FireModelDefinitions.I2M1InputLineClientsInterface);
			runtimeChangeController.SubscribeConnectionChanged(clientInterfaceId, this);
			runtimeChangeController.SubscribeConnectionChanged(fzpPrimaryLineInterfaceId, this);
			runtimeChangeController.SubscribeConnectionChanged(serverLineInterfaceId, this);
		}
		public void ConnectionChanged(RuntimeChangeConnection change, SearchContext context)
		{
			ArgumentChecker.ThrowIfNullFast(change);
			if (change.Node.ProductInfo.UpInterfaces.Any(i => i.Model.Behavior == this._modelBehaviorName))
			{
				if (change.Connect)
				{
					this._additionalHeads.Add(change.Node);
				}
				else
				{
					this._additionalHeads.Remove(change.Node);
				}
				// During loading only the head set changes; reordering and padding recalculation
				// are skipped.
				if (!change.Loading)
				{
					var lineInterface = change.Node.ProductInfo.DownInterfaces.FirstOrDefault(i => i.IsTree);
					// Sister lines come from the remote node, so every line with the same product
					// on that module slot is reordered, not only the one that changed.
					var components_v3 = this._additionalElementHelper.GetSisterLines(change.RemoteNode);
					components_v3.ForEach(q =>
					{
						RearrangeLine(q, lineInterface, context);
					});
					components_v3.ForEach(n => n.Connections[lineInterface.Model.Id].Nodes.Where(h => this._additionalHeads.Contains(h)).ForEach(h => this.RecalculatePaddings(h)));
				}
			}
			else if (this._additionalHeads.Count > 0)
			{
				if (change.Connect)
				{
					// The neighbours are the nodes on the parent's first tree connection that is
					// not down-directed, in their connected order.
					var neighbours = this._modelHelper.GetParentOrTemp(change.Node).Connections.Values.FirstOrDefault(c => !c.InterfaceInfo.IsDownDirection && c.InterfaceInfo.IsTree).Nodes;
					// Picks the first neighbour after the new node that is marked as a
					// separate-line additional element; earlier neighbours are ignored.
					var firstAfter = neighbours.FirstOrDefault(n => n.ProductInfo.Attributes.ContainsString(this._additionalElementAttributeId) && n.PropertyBag.IsPropertyEnabled(FireModelDefinitions.AdditionalElement) && n.PropertyBag.GetProperty(FireModelDefinitions.AdditionalElement) as string == FireModelDefinitions.SeparateLineValue && neighbours.IndexOf(n) > neighbours.IndexOf(change.Node));
					var head = firstAfter != null ? this._additionalHeads.FirstOrDefault(h => h.PropertyBag.GetProperty(FireModelDefinitions.AdditionalElementMainNode) as Node == firstAfter) : null;
					if (head != null)
					{
						// The stored list is copied and the copy is set, so the property bag
						// receives a new list instance instead of a mutated one.
						var elements = new List<Node>(head.PropertyBag.GetProperty<List<Node>>(FireModelDefinitions.ElementsPaddingProperty));
						elements.Add(change.Node);
						head.PropertyBag.SetProperty(FireModelDefinitions.ElementsPaddingProperty, elements);
					}
				}
				else
				{
					var head = this._additionalHeads.FirstOrDefault(h => h.PropertyBag.GetProperty<List<Node>>(FireModelDefinitions.ElementsPaddingProperty).Contains(change.Node));
					if (head != null)
					{
						var elements = new List<Node>(head.PropertyBag.GetProperty<List<Node>>(FireModelDefinitions.ElementsPaddingProperty));
						elements.Remove(change.Node);
						head.PropertyBag.SetProperty(FireModelDefinitions.ElementsPaddingProperty, elements);
					}
				}
			}
		}
		/// <summary>
		/// Scans the line with i as the last handled position. For each head found, it takes the
		/// node right after i, disconnects it and reconnects it at the head's index captured before
		/// the moves, inside one transaction per node, and repeats this until the head directly
		/// follows i. A main node is left in place and becomes the new i. When no marked node
		/// remains, i becomes lines.Count and the loop ends.
		/// </summary>
		private void RearrangeLine(Node line, InterfaceInfo interfaceInfo, SearchContext context)
		{
			var lines = line.Connections[interfaceInfo.Model.Id].Nodes;
			Node next;
			for (int i = -1; i < lines.Count; i = next != null ? lines.IndexOf(next) : lines.Count)
			{
				next = lines.Skip(i + 1).FirstOrDefault(n => this._additionalHeads.Contains(n) || this.HasAdditionalElement(n));
				if (next != null && !this.HasAdditionalElement(next))
				{
					var nextIndex = lines.IndexOf(next);
					while (lines.IndexOf(next) - i > 1)
					{
						var node = lines.ElementAt(i + 1);
						node.RuntimeContext.Runtime.DoTransaction((r, c) =>
						{
							this._runtimeHelper.Disconnect(node, interfaceInfo, line, context);
							this._runtimeHelper.Connect(node, interfaceInfo, line, context, nextIndex);
						}, "RearrangeLine");
					}
				}
			}
		}
		/// <summary>
		/// Sets the element's padding list to the nodes between its main node and the nearest
		/// earlier node on the main line that links back to this element's line, leaving out main
		/// nodes. For example, with the main node at index 5 and the linking node at 2,
		/// Skip(3).Take(2) yields indices 3 and 4. With no linking node, firstIndex is -1 and
		/// indices 0 to 4 are taken.
		/// </summary>
		private void RecalculatePaddings(Node additionalElement)
		{
			var mainNode = additionalElement.PropertyBag.GetProperty(FireModelDefinitions.AdditionalElementMainNode) as Node;
			var lineInterface = additionalElement.ProductInfo.DownInterfaces.FirstOrDefault(i => i.IsTree);
			if (mainNode != null)
			{
				var currentLine = this._modelHelper.GetParentOrTemp(additionalElement);
				var mainLine = this._modelHelper.GetParentOrTemp(mainNode);
				var mainIndex = mainLine.Connections[lineInterface.Model.Id].Nodes.IndexOf(mainNode);
				var previous = mainLine.Connections[lineInterface.Model.Id].Nodes.Take(mainIndex).LastOrDefault(n =>
				(this._additionalHeads.Contains(n) && n.PropertyBag.GetProperty<Node>(FireModelDefinitions.AdditionalElementMainNode) != null && this._modelHelper.GetParentOrTemp(n.PropertyBag.GetProperty<Node>(FireModelDefinitions.AdditionalElementMainNode)) == currentLine) ||
				(this.HasAdditionalElement(n) && n.PropertyBag.GetProperty<Node>(FireModelDefinitions.AdditionalElementNode) != null && this._modelHelper.GetParentOrTemp(n.PropertyBag.GetProperty<Node>(FireModelDefinitions.AdditionalElementNode)) == currentLine));
				int firstIndex = previous != null ? mainLine.Connections[lineInterface.Model.Id].Nodes.IndexOf(previous) : -1;
				var sties = mainLine.Connections[lineInterface.Model.Id].Nodes.Skip(firstIndex + 1).Take(mainIndex - firstIndex - 1).Where(n => !this.HasAdditionalElement(n));

				additionalElement.PropertyBag.SetProperty(FireModelDefinitions.ElementsPaddingProperty, new List<Node>(sties));
			}
		}
		/// <summary>
		/// True only for a node with the additional element attribute that some tracked head names
		/// as its main node.
		/// </summary>
		private bool HasAdditionalElement(Node node)
		{
			return node.ProductInfo.Attributes.ContainsString(this._additionalElementAttributeId) && this._additionalHeads.Any(h => h.PropertyBag.GetProperty(FireModelDefinitions.AdditionalElementMainNode) as Node == node);
		}
	}
}
