using System.Linq;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.Projects;
using Ixdalin.ST.SystemsDesigner.Common.UI;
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
        private readonly Project _project;
        private readonly ILifetimeScopeHandler _scope;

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

            // a new fire project, as the desktop's "New project" command creates it
            _container.Resolve<ICreateProjectCommand>().Execute(null);
            _project = _container.Resolve<IProjectService>().OpenedProjects.Single();
            _scope = _project.LifetimeScopeHandler;
        }

        private IRuntime Runtime => _scope.Resolve<IRuntime>();

        public void Dispose()
        {
            _container.Dispose();
        }

        /// <summary>Adds a panel of the modular type with one LSN loop module to the system.</summary>
        private Node AddPanelWithLoop(string panelType = null)
        {
            var helper = _scope.Resolve<IModelHelper>();
            Node loop = null;
            Runtime.DoTransaction(
                (runtimeHelper, context) =>
                {
                    var panel = runtimeHelper.CreateNewAndConnect(helper.GetProductById(FireDataSet.PanelId), 1, Runtime.Root.ProductInfo.Interfaces[FireDataSet.InterfaceId(FireModelDefinitions.PanelToSystem)], Runtime.Root, context);
                    // the panel type the user chose for the new panel
                    panel.PropertyBag.SetProperty(FireModelDefinitions.PanelTypeProperty, panelType ?? FireModelDefinitions.ModularFirePanelPreconfiguredValue);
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

        [Fact]
        public void TheLsnModuleCarriesTheCurrentsOfItsDetectorsToThePanel()
        {
            var loop = AddPanelWithLoop();
            AddDetectors(loop, FireDataSet.DetectorId, 3);
            var panel = _scope.Resolve<IModelHelper>().GetParent(loop);

            Assert.Equal(1.5m, loop.PropertyBag.GetProperty<decimal>(FireModelDefinitions.StandbyCurrentProperty));
            Assert.Equal(6m, loop.PropertyBag.GetProperty<decimal>(FireModelDefinitions.AlarmCurrentProperty));
            Assert.Equal(1600m, loop.PropertyBag.GetProperty<decimal>(FireModelDefinitions.MaxCableLengthProperty));
            Assert.DoesNotContain(loop.Errors.ErrorsList, e => Equals(e.SourceId, "LsnPowerHandler"));
            foreach (var node in new[] { loop, panel })
            {
                var current = node.PropertyBag.GetProperty<PowerSchemeCurrentData>(FireModelDefinitions.PowerNodeCalculationProperty);
                Assert.Equal(1.5m, current.PrimaryLine.Standby);
                Assert.Equal(6m, current.PrimaryLine.Alarm);
            }
        }

        [Fact]
        public void ExtensionsOfAnAvenarCompactPanelNeedItsPremiumLicence()
        {
            var panel = _scope.Resolve<IModelHelper>().GetParent(AddPanelWithLoop(FireModelDefinitions.AvenarCompactFirePanelValue));
            var helper = _scope.Resolve<IModelHelper>();
            Runtime.DoTransaction(
                (runtimeHelper, context) => runtimeHelper.CreateNewAndConnect(helper.GetProductById(FireDataSet.ExtensionId), 1, panel.ProductInfo.Interfaces[FireDataSet.InterfaceId("PremiumExtensionsInterface")], panel, context),
                "AddExtension");
            Assert.True(panel.PropertyBag.GetProperty<bool>(FireModelDefinitions.PremiumLicenseProperty));

            Runtime.DoTransaction((runtimeHelper, context) => panel.PropertyBag.SetProperty(FireModelDefinitions.PremiumLicenseProperty, false), "Standard");
            Assert.Contains(panel.Errors.ErrorsList, e => Equals(e.SourceId, "PremiumExtensionsInterfaceBehavior"));

            Runtime.DoTransaction((runtimeHelper, context) => panel.PropertyBag.SetProperty(FireModelDefinitions.PremiumLicenseProperty, true), "Premium");
            Assert.DoesNotContain(panel.Errors.ErrorsList, e => Equals(e.SourceId, "PremiumExtensionsInterfaceBehavior"));
        }

        [Fact]
        public void FpaAndAvenarPanelsInOneSystemOnTheLatestAvenarFirmwareAreAWarning()
        {
            var helper = _scope.Resolve<IModelHelper>();
            AddPanelWithLoop(FireModelDefinitions.ModularFirePanelPreconfiguredValue);
            var avenar = helper.GetParent(AddPanelWithLoop(FireModelDefinitions.AvenarModularFirePanelValue));

            Assert.Contains(Runtime.Root.Errors.ErrorsList, e => Equals(e.SourceId, FireModelDefinitions.FirmwareVersionAvenar));

            Runtime.DoTransaction((runtimeHelper, context) => runtimeHelper.Remove(avenar, context), "RemovePanel");
            Assert.DoesNotContain(Runtime.Root.Errors.ErrorsList, e => Equals(e.SourceId, FireModelDefinitions.FirmwareVersionAvenar));
        }

        [Fact]
        public void ThePowerDissipationOfTheDetectorsAndTheLoopModuleAddsUpTowardsTheSystem()
        {
            var loop = AddPanelWithLoop();
            AddDetectors(loop, FireDataSet.DetectorId, 4);
            var panel = _scope.Resolve<IModelHelper>().GetParent(loop);

            Assert.Equal(1m, loop.PropertyBag.GetProperty<decimal>(FireModelDefinitions.PowerLossCurrentProperty));
            Assert.Equal(6m, panel.PropertyBag.GetProperty<decimal>(FireModelDefinitions.PowerLossCurrentProperty));
            Assert.Equal(6m, Runtime.Root.PropertyBag.GetProperty<decimal>(FireModelDefinitions.PowerLossCurrentProperty));
        }

        [Fact]
        public void TwoPanelsAreNetworkedAndALoopPanelCannotJoinTheNetwork()
        {
            var helper = _scope.Resolve<IModelHelper>();
            var modular = helper.GetParent(AddPanelWithLoop());
            Assert.False(modular.PropertyBag.GetProperty<bool>(FireModelDefinitions.NetworkingModeProperty));

            var loopPanel = helper.GetParent(AddPanelWithLoop(FireModelDefinitions.LoopPanelTypeValue));

            Assert.True(modular.PropertyBag.GetProperty<bool>(FireModelDefinitions.NetworkingModeProperty));
            Assert.False(loopPanel.PropertyBag.GetProperty<bool>(FireModelDefinitions.NetworkingModeProperty));
            Assert.Equal(2, Runtime.Root.PropertyBag.GetProperty<int>(FireModelDefinitions.NetworkingNodesCountProperty));
            Assert.Contains(loopPanel.Errors.ErrorsList, e => Equals(e.SourceId, "NetworkingService"));
            Assert.DoesNotContain(modular.Errors.ErrorsList, e => Equals(e.SourceId, "NetworkingService"));
        }

        [Fact]
        public void AnLsnLoopBeyondItsAlarmCurrentIsAnErrorOfTheLoop()
        {
            var loop = AddPanelWithLoop();
            AddDetectors(loop, FireDataSet.DetectorId, 120);

            Assert.Equal(240m, loop.PropertyBag.GetProperty<decimal>(FireModelDefinitions.AlarmCurrentProperty));
            // the message names the alarm current and the loop's limit
            Assert.Contains(loop.Errors.ErrorsList, e => Equals(e.SourceId, "LsnPowerHandler") && e.Message.Contains("240") && e.Message.Contains("200"));
        }

        [Fact]
        public void ThePanelGetsTheBatteriesItsStandbyAndAlarmTimesNeed()
        {
            var loop = AddPanelWithLoop();
            AddDetectors(loop, FireDataSet.DetectorId, 200);
            var panel = _scope.Resolve<IModelHelper>().GetParent(loop);

            Runtime.DoTransaction(
                (runtimeHelper, context) =>
                {
                    panel.PropertyBag.SetProperty(FireModelDefinitions.StandbyTimeProperty, 72);
                    panel.PropertyBag.SetProperty(FireModelDefinitions.AlarmTimeProperty, 30);
                    panel.PropertyBag.SetProperty(FireModelDefinitions.InstallationTypeProperty, FireModelDefinitions.WallInstallationTypeValue);
                },
                "Installation");

            // 200 detectors: 100 mA standby for 72 h and 400 mA alarm for 30 min, with the loop module not yet on a rail counted
            // once more: 14.8 Ah from 7 Ah batteries -> 3 batteries, on 2 battery controllers
            Assert.Equal(14800m, panel.PropertyBag.GetProperty<decimal>(FireModelDefinitions.TotalBatteryBackupCapacityProperty));
            Assert.Equal(2, panel.PropertyBag.GetProperty<int>(FireModelDefinitions.BatteryControllersCountProperty));
            Assert.Equal(6, panel.PropertyBag.GetProperty<int>(FireModelDefinitions.BatteriesCountProperty));
            var controllers = panel.Connections[FireDataSet.InterfaceId(FireModelDefinitions.PanelToBcm)].Nodes;
            Assert.Equal(2, controllers.Count);
            Assert.Equal(3, controllers.Sum(c => c.Connections[FireDataSet.InterfaceId(FireModelDefinitions.BcmToBatteryPair)].Nodes.Sum(p => p.Count)));
            Assert.Equal(2, panel.Connections[FireDataSet.InterfaceId(FireModelDefinitions.HousingsToPanel)].Nodes.Count);
        }

        [Fact]
        public void APanelWithMoreThan512DetectorsIsMadeRedundant()
        {
            var helper = _scope.Resolve<IModelHelper>();
            var loop = AddPanelWithLoop();
            var panel = helper.GetParent(loop);
            AddDetectors(loop, FireDataSet.DetectorId, 200);
            Assert.Equal(FireModelDefinitions.RedundancyNoneValue, panel.PropertyBag.GetProperty<string>(FireModelDefinitions.RedundantPanelProperty));

            Runtime.DoTransaction(
                (runtimeHelper, context) =>
                {
                    var secondLoop = runtimeHelper.CreateNewAndConnect(helper.GetProductById(FireDataSet.LoopId), 1, panel.ProductInfo.Interfaces[FireDataSet.InterfaceId(FireModelDefinitions.LineModulesToPanel)], panel, context);
                    runtimeHelper.CreateNewAndConnect(helper.GetProductById(FireDataSet.DetectorId), 320, secondLoop.ProductInfo.Interfaces[FireDataSet.InterfaceId(FireModelDefinitions.LoopElementsToLoop)], secondLoop, context);
                },
                "SecondLoop");

            Assert.Equal(520, panel.PropertyBag.GetProperty<int>(FireModelDefinitions.SumDetectorsCallPointsProperty));
            Assert.Equal(FireModelDefinitions.RedundancyViaPanelValue, panel.PropertyBag.GetProperty<string>(FireModelDefinitions.RedundantPanelProperty));
            Assert.True(panel.PropertyBag.GetProperty<bool>(FireModelDefinitions.AutomaticRedundantPanelProperty));
        }

        [Fact]
        public void SoundersOnTheLsnAuxiliaryOutputAddTheirAuxCurrentsAndInrushOnTheLoop()
        {
            var loop = AddPanelWithLoop();
            AddDetectors(loop, FireDataSet.SounderId, 3);
            var sounders = loop.Connections[FireDataSet.InterfaceId(FireModelDefinitions.LoopElementsToLoop)].Nodes.Single();
            Runtime.DoTransaction((runtimeHelper, context) => sounders.PropertyBag.SetProperty(FireModelDefinitions.ZonePredefinedProperty, FireModelDefinitions.AuxInputAux1), "Zone");

            Assert.Equal(30m, loop.PropertyBag.GetProperty<decimal>(FireModelDefinitions.Aux1StandbyCurrentProperty));
            Assert.Equal(120m, loop.PropertyBag.GetProperty<decimal>(FireModelDefinitions.Aux1AlarmCurrentProperty));
            Assert.Equal(300m, loop.PropertyBag.GetProperty<decimal>(FireModelDefinitions.Aux1InrushCurrentProperty));
            Assert.Equal(0m, loop.PropertyBag.GetProperty<decimal>(FireModelDefinitions.Aux2AlarmCurrentProperty));
            Assert.DoesNotContain(loop.Errors.ErrorsList, e => Equals(e.SourceId, "LsnPowerHandler"));

            // six sounders switching on together draw 600 mA, more than the output's 500 mA
            AddDetectors(loop, FireDataSet.SounderId, 3);
            var moreSounders = loop.Connections[FireDataSet.InterfaceId(FireModelDefinitions.LoopElementsToLoop)].Nodes.Last();
            Runtime.DoTransaction((runtimeHelper, context) => moreSounders.PropertyBag.SetProperty(FireModelDefinitions.ZonePredefinedProperty, FireModelDefinitions.AuxInputAux1), "Zone");

            Assert.Equal(600m, loop.PropertyBag.GetProperty<decimal>(FireModelDefinitions.Aux1InrushCurrentProperty));
            Assert.Contains(loop.Errors.ErrorsList, e => Equals(e.SourceId, "LsnPowerHandler") && e.PropertyId == FireModelDefinitions.Aux1InrushCurrentProperty);
        }

        [Fact]
        public void FlashersOnFppAuxiliaryPowerGetAnFppPowerSupplyWithItsLoopModuleOutputAndBatteries()
        {
            var loop = AddPanelWithLoop();
            var panel = _scope.Resolve<IModelHelper>().GetParent(loop);
            Runtime.DoTransaction(
                (runtimeHelper, context) =>
                {
                    panel.PropertyBag.SetProperty(FireModelDefinitions.StandbyTimeProperty, 72);
                    panel.PropertyBag.SetProperty(FireModelDefinitions.AlarmTimeProperty, 30);
                },
                "Times");
            var helper = _scope.Resolve<IModelHelper>();
            Node flashers = null;
            Runtime.DoTransaction(
                (runtimeHelper, context) =>
                {
                    flashers = runtimeHelper.CreateNewAndConnect(helper.GetProductById(FireDataSet.FlasherId), 4, loop.ProductInfo.Interfaces[FireDataSet.InterfaceId(FireModelDefinitions.LoopElementsToLoop)], loop, context);
                    // the flashers' aux power source (the FPP, the only one they accept) and the zone the user gives them
                    flashers.PropertyBag.SetProperty(FireModelDefinitions.ZoneUserDefinedProperty, "Staircase");
                },
                "Flashers");

            var fpp = panel.Connections[FireDataSet.InterfaceId(FireModelDefinitions.FppToPanelInterface)].Nodes.Single();
            Assert.Equal(FireDataSet.FppId, fpp.ProductInfo.Id);
            var transmissionInterface = fpp.Connections[FireDataSet.InterfaceId(FireModelDefinitions.FppTIModuleToFppInterface)].Nodes.Single();
            Assert.Same(loop, transmissionInterface.Connections[FireDataSet.InterfaceId(FireModelDefinitions.FppTIModuleToLoopInterface)].Nodes.Single());
            var output = fpp.Connections[FireDataSet.InterfaceId(FireModelDefinitions.FppAuxOutputToFppInterface)].Nodes.Single();
            Assert.NotNull(output.PropertyBag.GetProperty(FireModelDefinitions.AuxAssignments));
            Assert.Equal(FireDataSet.BatteryPairId, fpp.Connections[FireDataSet.InterfaceId(FireModelDefinitions.BatteryPairToHousing)].Nodes.Single().ProductInfo.Id);
            Assert.Equal(72, fpp.PropertyBag.GetProperty<int>(FireModelDefinitions.StandbyTimeProperty));
        }

        [Fact]
        public void LsnElementsBeyondTheLoopLimitAreAnErrorOfTheLoop()
        {
            var loop = AddPanelWithLoop();
            AddDetectors(loop, FireDataSet.DetectorId, 255);

            Assert.Contains(loop.Errors.ErrorsList, e => Equals(e.SourceId, "LsnElementsCalculator"));
        }

        [Fact]
        public void DetectionPointsOfThePanelAddUpAndItsMaximumIsChecked()
        {
            var loop = AddPanelWithLoop();
            var panel = _scope.Resolve<IModelHelper>().GetParent(loop);
            AddDetectors(loop, FireDataSet.DetectorId, 3);
            AddDetectors(loop, FireDataSet.DoubleDetectorId, 1);

            Assert.Equal(5, panel.PropertyBag.GetProperty<int>(FireModelDefinitions.DetectionPointsProperty));
            Assert.Equal(512, panel.PropertyBag.GetProperty<int>(FireModelDefinitions.MaxDetectionPointsProperty));
            Assert.DoesNotContain(panel.Errors.ErrorsList, e => Equals(e.SourceId, "DetectionPointsCalculator"));

            Runtime.DoTransaction((helper, context) => panel.PropertyBag.SetProperty(FireModelDefinitions.DetectionPointsForFutureProperty, 600), "Future");

            Assert.Contains(panel.Errors.ErrorsList, e => Equals(e.SourceId, "DetectionPointsCalculator"));
        }

        [Fact]
        public void ASavedFireProjectOpensAgainWithItsPanelLoopAndDetectors()
        {
            var loop = AddPanelWithLoop();
            AddDetectors(loop, FireDataSet.DetectorId, 3);
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fire-" + System.Guid.NewGuid().ToString("N") + ".ssdproj");
            try
            {
                _container.Resolve<ScriptedUser>().ChosenPath = path;
                Assert.True(_project.DomainProjectHandler.IsDirty);
                Assert.True(_container.Resolve<IProjectService>().Save(_project, false));
                Assert.False(_project.DomainProjectHandler.IsDirty);

                var loaded = Open(path);

                var system = loaded.LifetimeScopeHandler.Resolve<IRuntime>().Root;
                var helper = loaded.LifetimeScopeHandler.Resolve<IModelHelper>();
                Assert.Equal(FireDataSet.SystemId, system.ProductInfo.Id);
                var loadedLoop = helper.GetChildren(system).Single(n => n.ProductInfo.Id == FireDataSet.LoopId);
                Assert.Equal(3, loadedLoop.Connections[FireDataSet.InterfaceId(FireModelDefinitions.LoopElementsToLoop)].Nodes.Single().Count);
                Assert.False(loaded.DomainProjectHandler.IsDirty);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void AProjectOfVersion41WithABooleanPanelRedundancyIsUpgradedWhenOpened()
        {
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fire-" + System.Guid.NewGuid().ToString("N") + ".ssdproj");
            try
            {
                var oldFile = new OldFireProjectFile(_container.Resolve<IStreamSerializer>(), "4.1", new Storage
                {
                    Nodes = new[]
                    {
                        new NodeStorage
                        {
                            NodeId = 1, ProductId = FireDataSet.SystemId, Count = 1,
                            PropertyBagStorage = new PropertyBagStorage { Properties = new[] { Stored("ProjectCountry", "\"Germany\"") } },
                            Connections = new[] { new ConnectionStorage { InterfaceId = FireDataSet.InterfaceId(FireModelDefinitions.PanelToSystem), Nodes = new[] { 2 } } } },
                        new NodeStorage
                        {
                            NodeId = 2, ProductId = FireDataSet.PanelId, Count = 1,
                            Connections = new[] { new ConnectionStorage { InterfaceId = FireDataSet.InterfaceId(FireModelDefinitions.PanelToSystem), Nodes = new[] { 1 } } },
                            PropertyBagStorage = new PropertyBagStorage { Properties = new[] { Stored(FireModelDefinitions.PanelTypeProperty, "\"ModularFirePanel\""), Stored(FireModelDefinitions.RedundantPanelProperty, "true") } },
                        },
                    },
                });
                Assert.True(_container.Resolve<IProjectFileHandler>().Save(path, oldFile));

                var loaded = Open(path);

                var panel = loaded.LifetimeScopeHandler.Resolve<IRuntime>().Root.Connections[FireDataSet.InterfaceId(FireModelDefinitions.PanelToSystem)].Nodes.Single();
                Assert.Equal(FireModelDefinitions.RedundancyViaPanelValue, panel.PropertyBag.GetProperty<string>(FireModelDefinitions.RedundantPanelProperty));
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void AQuickStartWorkbookIsDistributedOverPanelsAndLoops()
        {
            var imported = ImportQuickStart(2, 1, 80);

            Assert.Empty(_container.Resolve<IErrorProvider>().ErrorsCollection.Select(e => e.Message));
            var helper = imported.LifetimeScopeHandler.Resolve<IModelHelper>();
            var loops = helper.GetChildren(imported.LifetimeScopeHandler.Resolve<IRuntime>().Root).Where(n => n.ProductInfo.Id == FireDataSet.LoopId).ToList();
            Assert.Equal(2, loops.Count);
            Assert.Equal(new[] { 40, 40 }, loops.Select(l => l.Connections[FireDataSet.InterfaceId(FireModelDefinitions.LoopElementsToLoop)].Nodes.Sum(n => n.Count)).ToArray());
            var panel = helper.GetParent(loops[0]);
            Assert.Same(panel, helper.GetParent(loops[1]));
            Assert.Equal(FireModelDefinitions.WallInstallationTypeValue, panel.PropertyBag.GetProperty<string>(FireModelDefinitions.InstallationTypeProperty));
            Assert.Equal("Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.dll", imported.DomainProjectHandler.Header.Handler);
        }

        [Theory]
        [InlineData(9, 80, 9, 2)] // a panel holds 8 loops
        [InlineData(1, 600, 3, 1)] // a loop holds 254 elements
        public void AQuickStartWorkbookGetsAsManyLoopsAndPanelsAsItsDevicesAndLoopsNeed(int minimumLoops, int detectors, int loops, int panels)
        {
            var imported = ImportQuickStart(minimumLoops, 1, detectors);

            var nodes = imported.LifetimeScopeHandler.Resolve<IModelHelper>().GetChildren(imported.LifetimeScopeHandler.Resolve<IRuntime>().Root).ToList();
            Assert.Equal(loops, nodes.Count(n => n.ProductInfo.Id == FireDataSet.LoopId));
            Assert.Equal(panels, nodes.Count(n => n.ProductInfo.Id == FireDataSet.PanelId));
        }

        /// <summary>
        /// Writes a quick-start workbook asking for the given minimum loops and panels and holding the given quantity of
        /// detectors, and imports it.
        /// </summary>
        private Project ImportQuickStart(int minimumLoops, int minimumPanels, int detectors)
        {
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fire-" + System.Guid.NewGuid().ToString("N") + ".xlsx");
            try
            {
                QuickStartWorkbook.Write(path, new System.Collections.Generic.Dictionary<string, object[][]>
                {
                    ["Parameters"] = new[]
                    {
                        new object[] { "Project country / region", "Installation type", "Loops (minimum)", "Panels (minimum)", "Loop cable length (minimum, meters)" },
                        new object[] { "Default", FireModelDefinitions.WallInstallationTypeValue, minimumLoops, minimumPanels, 0 },
                    },
                    ["Devices"] = new[]
                    {
                        new object[] { "Category", "Quantity", "Main CTN" },
                        new object[] { "Detectors", detectors, "DETECTOR" },
                    },
                    ["About"] = new[] { new object[] { "Version" }, new object[] { "2.4" } },
                });
                return _container.Resolve<System.Collections.Generic.IEnumerable<IProjectImportHandler>>().Single(h => h.CanHandle(path)).Handle(path);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void AnIfcProjectOfUnassignedDevicesIsDistributedOverPanelsAndLoops()
        {
            var imported = ImportIfcOfUnassignedDetectors(80);

            Assert.NotNull(imported);
            var helper = imported.LifetimeScopeHandler.Resolve<IModelHelper>();
            var detectors = helper.GetChildren(imported.LifetimeScopeHandler.Resolve<IRuntime>().Root).Where(n => n.ProductInfo.Id == FireDataSet.DetectorId);
            Assert.Equal(80, detectors.Sum(n => n.Count));
            Assert.Equal("Hotel", imported.Descriptor.Name);
            Assert.Equal("Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.dll", imported.DomainProjectHandler.Header.Handler);
        }

        [Fact]
        public void AnIfcDeviceQuantityBeyondTheRangeIsRefusedWithTheQuantityAndTheLimit()
        {
            Assert.Null(ImportIfcOfUnassignedDetectors(40000));

            var message = _container.Resolve<IErrorProvider>().ErrorsCollection.Single().Message;
            Assert.StartsWith(_scope.Resolve<ILocalizationService>().GetValue("FileImportFailed"), message);
            Assert.Contains("40000", message);
            Assert.Contains("32768", message);
        }

        /// <summary>
        /// Writes an IFC project "Hotel" whose system holds the given quantity of unassigned detectors and imports it.
        /// </summary>
        private Project ImportIfcOfUnassignedDetectors(int quantity)
        {
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fire-" + System.Guid.NewGuid().ToString("N") + ".ifc");
            try
            {
                var drawing = new Foundation.IO.IFC.Model.Project { Name = "Hotel" };
                drawing.System.Name = "Fire detection";
                drawing.System.Unassigned.Add(new Foundation.IO.IFC.Model.Device(new System.Collections.Generic.Dictionary<object, object>
                {
                    [Foundation.IO.IFC.Model.IfcCustomAttributes.ProductId] = FireDataSet.DetectorId.ToString(),
                    [Foundation.IO.IFC.Model.IfcCustomAttributes.Product] = "DETECTOR",
                }) { Name = "Detector", Quantity = quantity });
                _container.Resolve<Foundation.IO.IFC.IIFCWriter>().SaveProject(path, drawing);
                return _container.Resolve<System.Collections.Generic.IEnumerable<IProjectImportHandler>>().Single(h => h.CanHandle(path)).Handle(path);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void AQuickStartWorkbookNamingAProductTheCatalogueLacksIsRefused()
        {
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fire-" + System.Guid.NewGuid().ToString("N") + ".xlsx");
            try
            {
                QuickStartWorkbook.Write(path, new System.Collections.Generic.Dictionary<string, object[][]>
                {
                    ["Parameters"] = new[]
                    {
                        new object[] { "Project country / region", "Installation type", "Loops (minimum)", "Panels (minimum)", "Loop cable length (minimum, meters)" },
                        new object[] { "Default", FireModelDefinitions.WallInstallationTypeValue, 2, 1, 0 },
                    },
                    ["Devices"] = new[]
                    {
                        new object[] { "Category", "Quantity", "Main CTN" },
                        new object[] { "Detectors", 300, "DETECTOR" },
                        new object[] { "Detectors", 10, "FDX-999" },
                    },
                    ["About"] = new[] { new object[] { "Version" }, new object[] { "2.4" } },
                });
                var import = _container.Resolve<System.Collections.Generic.IEnumerable<IProjectImportHandler>>().Single(h => h.CanHandle(path));

                var imported = import.Handle(path);

                Assert.Null(imported);
                var error = _container.Resolve<IErrorProvider>().ErrorsCollection.Single();
                Assert.Equal(string.Format(TextResources.Resources.DistributionProductNotSupportedMessage, _scope.Resolve<ILocalizationService>().GetValue("FileImportFailed"), "FDX-999"), error.Message);
                Assert.Contains("FDX-999", error.Message);
                Assert.True(error.Type.HasFlag(ErrorTypes.BlockingError));
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        private static PropertyBagStorageProperty Stored(string propertyId, string json) =>
            new PropertyBagStorageProperty { PropertyId = propertyId, Value = new Newtonsoft.Json.Linq.JRaw(json) };

        /// <summary>Opens a project file as the project service does it: its own scope, the domain handler that reads the file.</summary>
        private Project Open(string path)
        {
            var scope = _container.Resolve<System.Func<ILifetimeScopeHandler>>()();
            var project = scope.Resolve<Project>();
            project.LifetimeScopeHandler = scope;
            project.DomainProjectHandler = _container.Resolve<IProjectFileHandler>().Load(path);
            Assert.NotNull(project.DomainProjectHandler);
            project.DomainProjectHandler.InitLoaded(project);
            return project;
        }
    }
}
