using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Tests
{
    public class NodeRulesTests
    {
        private static ProductInfo Product(int id, string name, params (int id, string name, bool down)[] interfaces)
        {
            var attributes = new AttributeInfo(new Dictionary<int, string> { { 1, "Loop" } }, new Dictionary<int, int> { { 2, 1 } }, new Dictionary<int, double>());
            var product = new ProductInfo(new Product { Id = id, Name = name }, attributes, null);
            var infos = new Dictionary<int, InterfaceInfo>();
            foreach (var i in interfaces)
            {
                infos[i.id] = new InterfaceInfo(i.id, attributes, new Interface { Id = i.id, Name = i.name, Type = InterfaceTypes.Tree }, i.down, -1, new List<ProductInfo> { product });
            }

            product.Interfaces = infos;
            return product;
        }

        [Fact]
        public void ANodeHasOneConnectionPerInterfaceOfItsProductFoundAlsoByName()
        {
            var panel = new Node(Product(1, "Panel", (10, "PanelToSystem", true), (11, "LoopToPanel", false)), 1, null, 5);

            Assert.Equal(new[] { 10, 11 }, panel.Connections.Keys);
            Assert.All(panel.Connections.Values, c => Assert.Empty(c.Nodes));

            var loop = new Node(Product(2, "Loop", (11, "LoopToPanel", true)), 1, null, 6);
            panel.Connections[11].Nodes.Add(loop);

            Assert.Same(loop, Assert.Single(panel["LoopToPanel"]));
        }

        [Fact]
        public void OnlyErrorsOfErrorSeverityCountAsErrorsAndEqualEntriesAreOne()
        {
            var node = new Node(Product(1, "Panel"), 1, null, 5);
            var warning = new ErrorEntry(node, "Limit", "Count", "too many", ErrorTypes.Warning, null, DistributionActionTypes.None);
            node.Errors.ErrorsList.Add(warning);

            Assert.False(node.Errors.HasErrors);
            Assert.True(node.Errors.HasPropertyErrors("Count"));
            Assert.False(node.Errors.HasPropertyErrors("GivenName"));

            node.Errors.ErrorsList.Add(new ErrorEntry(node, "Power", null, "no power", ErrorTypes.Warning | ErrorTypes.Error, null, DistributionActionTypes.None));

            Assert.True(node.Errors.HasErrors);
            Assert.Equal(warning, new ErrorEntry(node, "Limit", "Count", "too many", ErrorTypes.Warning, "view", DistributionActionTypes.None));
            Assert.NotEqual(warning, new ErrorEntry(node, "Limit", "Count", "too many", ErrorTypes.Warning, null, DistributionActionTypes.NavigateToSource));
        }

        [Fact]
        public void ACalculationIsQueuedOncePerNodeAndTheOutermostTransactionNamesTheChanges()
        {
            var context = new SearchContext();
            var node = new Node(Product(1, "Panel"), 1, null, 5);
            var other = new Node(Product(1, "Panel"), 1, null, 6);
            var calculator = new Calculator();

            context.AddPipeline(calculator, node);
            context.AddPipeline(calculator, node);
            context.AddPipeline(calculator, other);
            context.AddBacklog(new[] { node, other, node });
            context.Changes.PushName("Replace");
            context.Changes.PushName("SetValue");
            context.Changes.PopName();

            Assert.Equal(2, context.Pipeline.Count);
            Assert.Equal(2, context.Backlog.Count);
            Assert.Equal("Replace", context.Changes.Name);
        }

        [Fact]
        public void AnAttributeIsReadFromTheStoreOfTheAskedType()
        {
            var attributes = new AttributeInfo(new Dictionary<int, string> { { 1, "Loop" } }, new Dictionary<int, int> { { 2, 1 } }, new Dictionary<int, double>());

            Assert.True(attributes.TryGet<string>(1, out var text));
            Assert.Equal("Loop", text);
            Assert.True(attributes.TryGet<bool>(2, out var flag));
            Assert.True(flag);
            Assert.False(attributes.TryGet<int>(1, out var number));
            Assert.Equal(0, number);
        }

        private class Calculator : IPipelineCalculator
        {
            public void Calculate(Node node, SearchContext context)
            {
            }
        }
    }
}
