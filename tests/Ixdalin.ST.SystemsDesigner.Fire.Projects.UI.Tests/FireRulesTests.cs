using System.Linq;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Xunit;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.Tests
{
    /// <summary>
    /// The fire rules as the desktop app joins them: Foundation.Imp, PIM.Imp, Model.Imp,
    /// Projects.Imp and the fire projects' module, the product data from the data storage, one
    /// lifetime scope per project.
    /// </summary>
    public sealed class FireRulesTests : System.IDisposable
    {
        private readonly IContainer _container;
        private readonly ILifetimeScope _scope;

        public FireRulesTests()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            builder.RegisterModule(new Common.PIM.Imp.Module());
            builder.RegisterModule(new Common.Model.Imp.Module());
            builder.RegisterModule(new Common.Projects.Imp.Module());
            builder.RegisterModule(new Module());
            builder.RegisterType<NoClipboard>().As<IClipboardService>();
            builder.RegisterType<ScriptedUser>().AsSelf().As<Common.Projects.IUserInteractionService>().SingleInstance();
            builder.RegisterType<NoPopups>().As<IPopupModelProvider>();
            builder.RegisterType<NoDrawing>().As<IDrawingViewExporter>();
            builder.RegisterType<NoDrawing>().As<IDrawingTemplate>().WithMetadata<OrderedMetadata>(m => m.For(t => t.Order, 1));
            _container = builder.Build();

            var storage = _container.Resolve<IDataStorage>();
            storage.Reset();
            using (var stream = storage["Model.json"])
            {
                _container.Resolve<IStreamSerializer>().Serialize(stream, FireDataSet.Model(), false);
            }

            using (var stream = storage["PIM/PimModel.json"])
            {
                _container.Resolve<IStreamSerializer>().Serialize(stream, FireDataSet.CatalogueItems(), false);
            }

            _scope = _container.BeginLifetimeScope();
            var context = _scope.Resolve<IRuntimeContext>();
            var root = _scope.Resolve<IRuntimeModelSerializer>().Load(new Storage { Nodes = new[] { new NodeStorage { NodeId = 1, ProductId = FireDataSet.SystemId, Count = 1 } } }, context);
            _scope.Resolve<IRuntime>().InitializeRoot(root).Dispose();
        }

        private IRuntime Runtime => _scope.Resolve<IRuntime>();

        public void Dispose()
        {
            _scope.Dispose();
            _container.Dispose();
        }

        /// <summary>Adds a panel of the modular type with one LSN loop module to the system.</summary>
        private Node AddPanelWithLoop()
        {
            var helper = _scope.Resolve<IModelHelper>();
            Node loop = null;
            Runtime.DoTransaction(
                (runtimeHelper, context) =>
                {
                    var panel = runtimeHelper.CreateNewAndConnect(helper.GetProductById(FireDataSet.PanelId), 1, Runtime.Root.ProductInfo.Interfaces[FireDataSet.InterfaceId(FireModelDefinitions.PanelToSystem)], Runtime.Root, context);
                    runtimeHelper.CreateNewAndConnect(helper.GetProductById(FireDataSet.PanelTypeId), 1, panel.ProductInfo.Interfaces[FireDataSet.InterfaceId(FireModelDefinitions.PanelTypesToPanel)], panel, context);
                    loop = runtimeHelper.CreateNewAndConnect(helper.GetProductById(FireDataSet.LoopId), 1, panel.ProductInfo.Interfaces[FireDataSet.InterfaceId(FireModelDefinitions.LineModulesToPanel)], panel, context);
                },
                "AddPanel");
            return loop;
        }

        private void AddDetectors(Node loop, int productId, int count)
        {
            var helper = _scope.Resolve<IModelHelper>();
            Runtime.DoTransaction(
                (runtimeHelper, context) => runtimeHelper.CreateNewAndConnect(helper.GetProductById(productId), count, loop.ProductInfo.Interfaces[FireDataSet.InterfaceId(FireModelDefinitions.LoopElementsToLoop)], loop, context),
                "AddDetectors");
        }

        [Fact]
        public void LsnElementsOfTheLoopFollowTheDetectorsAndTheirMultiplier()
        {
            var loop = AddPanelWithLoop();
            AddDetectors(loop, FireDataSet.DetectorId, 3);
            AddDetectors(loop, FireDataSet.DoubleDetectorId, 1);

            Assert.Equal(5, loop.PropertyBag.GetProperty<int>(FireModelDefinitions.LsnElementsProperty));
            Assert.Equal(254, loop.PropertyBag.GetProperty<int>(FireModelDefinitions.MaxLsnElementsProperty));
        }
    }
}
