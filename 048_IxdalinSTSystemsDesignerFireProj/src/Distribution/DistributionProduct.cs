/*
 * Holds one product's requested quantity, the quantity currently being tried and the nodes placed
 * for it. It also carries the search state that the distribution error handling adjusts between
 * runs.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.Distribution
{
    public class DistributionProduct
    {
        private List<Node> _addedNodes;

        public DistributionProduct(int product, int secondary, List<int> parents, int quantity)
        {
            MainProduct = product;
            SecondaryProduct = secondary;
            PossibleParents = parents;
            ExpectedQuantity = quantity;
            // Both start equal; UserExpectedQuantity stays as the requested floor while
            // ExpectedQuantity is the value that gets adjusted.
            UserExpectedQuantity = quantity;

            _addedNodes = new List<Node>();
            Properties = new Dictionary<string, object>();

            AddedQuantity = 0;
            Delta = 0;
        }

        /// <summary>
        /// Without this constructor MultiplicityOnParent stays 0, which turns off parent syncing
        /// and the quantity limit in the error handling.
        /// </summary>
        public DistributionProduct(int product,
                                   int secondary,
                                   List<int> parents,
                                   int quantity,
                                   int multiplicityOnParent) : this(product,
                                                                    secondary,
                                                                    parents,
                                                                    quantity)
        {
            MultiplicityOnParent = multiplicityOnParent;
        }

        public int MainProduct { get; set; }

        public int SecondaryProduct { get; set; }

        public List<int> PossibleParents { get; }

        public DistributionProduct Parent { get; set; }

        public int ExpectedQuantity { get; set; }

        public int UserExpectedQuantity { get; set; }

        public int AddedQuantity { get; private set; }

        public int MultiplicityOnParent { get; set; }

        public Dictionary<string, object> Properties { get; }

        public int LsnElementsCount { get; set; }

        public PowerSchemeCurrentData CurrentConsumption { get; set; }

        /// <summary>
        /// MinimumPossibleQuantity, MaximumImpossibleQuantity and Delta start at zero and carry the
        /// search bounds and step size across calls.
        /// </summary>
        public int MinimumPossibleQuantity { get; set; }

        public int MaximumImpossibleQuantity { get; set; }

        public int Delta { get; set; }

        /// <summary>
        /// Clears only the added nodes and their count; quantities and search state are kept.
        /// </summary>
        public void Reset()
        {
            _addedNodes = new List<Node>();
            AddedQuantity = 0;
        }

        public void AddNode(Node node)
        {
            _addedNodes.Add(node);
            AddedQuantity += node.Count;
        }

        public List<Node> GetNodes()
        {
            // Returns a new list, so callers cannot change the stored nodes through it.
            return _addedNodes.ToList();
        }
    }
}
