/*
 * Holds one product of a distribution tree: its product numbers, the nodes created for it, links
 * to parent and child products, and the quantities used by the distribution error handler.
 * ExpectedQuantity starts equal to the user's quantity and is then moved by the handler, while
 * Delta, MinimumPossibleQuantity and MaximumImpossibleQuantity keep the state of that search
 * between calls. Parent and child links are set together by AddParent and read back by
 * GetDescendants.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    public class DistributionProduct
    {
        /// <summary>
        /// Nodes created for this product; it is replaced rather than cleared by Reset, and callers
        /// only get copies.
        /// </summary>
        private List<Node> _addedNodes;

        public DistributionProduct(int product, int secondary, List<int> parents, int quantity)
        {
            this.MainProduct = product;
            this.SecondaryProduct = secondary;
            this.PossibleParents = parents;
            this.ExpectedQuantity = quantity;
            this.UserExpectedQuantity = quantity;
            this._addedNodes = new List<Node>();
            this.Properties = new Dictionary<string, object>();
            // A zero Delta makes the first increase step 1 when no working quantity is known yet.
            this.Delta = 0;
            this.Lines = new List<int>();
            this.HasLinesInterfaces = new List<int>();
            this.Parents = new List<DistributionProduct>();
            this.Children = new List<DistributionProduct>();
            this.Name = string.Empty;
            this.Id = System.Guid.Empty;
            this.ParentId = System.Guid.Empty;
        }

        public DistributionProduct(int product, int secondary, List<int> parents, int quantity, int multiplicityOnParent)
            : this(product, secondary, parents, quantity)
        {
            this.MultiplicityOnParent = multiplicityOnParent;
        }

        public int MainProduct { get; set; }
        public int SecondaryProduct { get; set; }
        public int RemoteIndicator { get; set; }
        public int GroupId { get; set; }
        public int ExpectedQuantity { get; set; }
        public int UserExpectedQuantity { get; set; }
        public int MinimumPossibleQuantity { get; set; }
        public int MaximumImpossibleQuantity { get; set; }
        public int Delta { get; set; }
        public int MultiplicityOnParent { get; set; }
        public PowerSchemeCurrentData CurrentConsumption { get; set; }
        public List<DistributionProduct> Parents { get; }
        public List<int> PossibleParents { get; }
        public List<int> Lines { get; }
        public List<int> HasLinesInterfaces { get; }
        public List<DistributionProduct> Children { get; private set; }
        public Dictionary<string, object> Properties { get; }
        public string Name { get; set; }
        public System.Guid Id { get; set; }
        public System.Guid ParentId { get; set; }
        public bool WasCreatedByDistribution { get; set; }

        /// <summary>
        /// A product counts as existing before distribution when it has a non-empty Name; such
        /// products are not resized by the handler.
        /// </summary>
        public bool ExistsBeforeDistribution => !string.IsNullOrEmpty(this.Name);

        /// <summary>
        /// Only the node lists are cleared, recursively through children; quantities, Delta and
        /// links are kept.
        /// </summary>
        public void Reset()
        {
            this._addedNodes = new List<Node>();
            this.Children.ForEach(c => c.Reset());
        }

        public void AddNode(Node node)
        {
            this._addedNodes.Add(node);
        }

        public List<Node> GetNodes()
        {
            // Returns a copy, so callers cannot change the product's node list through it.
            return this._addedNodes.ToList();
        }

        /// <summary>
        /// Links both ways: this product is added to each parent's Children, so one call keeps both
        /// sides of the tree consistent.
        /// </summary>
        public void AddParent(params DistributionProduct[] parents)
        {
            this.Parents.AddRange(parents);
            foreach (var parent in parents)
            {
                parent.Children.Add(this);
            }
        }

        /// <summary>
        /// Retrieves all the descendants of the current instance using a breadth-first traversal.
        /// </summary>
        /// <returns>
        /// A collection of <see cref="DistributionProduct"/> objects representing the descendants
        /// of the current instance. The collection is sorted by the level of descendants, with
        /// the descendants of the current instance first, followed by the descendants of its
        /// children, and so on.
        /// </returns>
        public IEnumerable<DistributionProduct> GetDescendants()
        {
            // The processed set makes a product with several parents appear once; the sequence is
            // lazy and built on each enumeration.
            var processed = new HashSet<DistributionProduct>();
            var queue = new Queue<DistributionProduct>(this.Children);
            while (queue.Count > 0)
            {
                var product = queue.Dequeue();
                if (!processed.Contains(product))
                {
                    processed.Add(product);
                    yield return product;
                    product.Children.ForEach(p => queue.Enqueue(p));
                }
            }
        }
    }
}
