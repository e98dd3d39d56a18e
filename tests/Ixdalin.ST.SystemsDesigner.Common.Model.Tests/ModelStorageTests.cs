using System.IO;
using System.Linq;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Tests
{
    public class ModelStorageTests
    {
        [Fact]
        public void AStoredModelReloadsWithItsConnectionsAndPropertyValues()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            using (var container = builder.Build())
            {
                var streamSerializer = container.Resolve<IStreamSerializer>();
                var persistency = new DefaultPropertyPersistency(container.Resolve<ISerializer>());
                var countDefinition = new PropertyDefinition("LoopCount", typeof(int), null, null);
                var storage = new Storage
                {
                    Nodes = new[]
                    {
                        new NodeStorage
                        {
                            NodeId = 1,
                            ProductId = 7,
                            Count = 1,
                            Connections = new[] { new ConnectionStorage { InterfaceId = 3, Nodes = new[] { 2 } } },
                            PropertyBagStorage = new PropertyBagStorage
                            {
                                Properties = new[]
                                {
                                    // the runtime writes each value as the raw text of its persistency
                                    new PropertyBagStorageProperty { PropertyId = "LoopCount", Value = new JRaw(container.Resolve<ISerializer>().Serialize(typeof(int), 4, false)) },
                                    new PropertyBagStorageProperty { PropertyId = "GivenName", Value = null }
                                }
                            }
                        },
                        new NodeStorage { NodeId = 2, ProductId = 8, Count = 3 }
                    }
                };

                Storage loaded;
                using (var stream = new MemoryStream())
                {
                    streamSerializer.Serialize(stream, storage, false);
                    stream.Position = 0;
                    loaded = streamSerializer.Deserialize<Storage>(stream);
                }

                Assert.Equal(new[] { 1, 2 }, loaded.Nodes.Select(n => n.NodeId));
                Assert.Equal(3, loaded.Nodes[1].Count);
                Assert.Equal(new[] { 2 }, loaded.Nodes[0].Connections.Single(c => c.InterfaceId == 3).Nodes);
                var properties = loaded.Nodes[0].PropertyBagStorage.Properties;
                // storage validators compare the stored values as text
                Assert.Equal("4", properties[0].Value);
                Assert.Null(properties[1].Value);
                Assert.Equal(4, persistency.Deserialize(null, countDefinition, properties[0].Value.ToString()));
                Assert.Empty(loaded.Nodes[1].Errors);
            }
        }
    }
}
