/*
 * Wires up the model layer as an Autofac module. Load registers services, property definitions,
 * projection templates and option defaults on the container builder. Most registrations are
 * lambdas or type mappings, so their code runs only when Autofac resolves the component, not while
 * Load executes. The name lookups inside those lambdas can therefore depend on registrations made
 * anywhere in the method, such as finding a PropertyDefaultsDefinition by its NamedMetadata. Many
 * services have several implementations: commit observers, BOM templates, interface behaviors and
 * quantity providers. For these, the OrderedMetadata values or the registration order decide their
 * ranking and which one a plain request returns.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autofac;
    using Autofac.Builder;
    using Ixdalin.ST.SystemsDesigner.Common.Model.Imp;
    using Ixdalin.ST.SystemsDesigner.Common.Model.Imp.CheckerRules;
    using Ixdalin.ST.SystemsDesigner.Foundation;
    using TextResources;

    /// <summary>
    /// Registration information about all implementations and names.
    /// </summary>
    public class Module : Autofac.Module
    {
        /// <summary>
        /// Autofac calls this when the module is added to a container builder. When one service
        /// type has several registrations, a plain Autofac request returns the last one registered
        /// and an IEnumerable request returns all of them. Moving lines can therefore change which
        /// implementation is used.
        /// </summary>
        protected override void Load(Autofac.ContainerBuilder builder)
        {
            // data
            builder.RegisterType<DataModelProvider>().As<IDataModelProvider>().SingleInstance();
            // SingleInstance makes Autofac create each of these once per container and hand the
            // same object to every consumer.
            builder.RegisterType<TaxonomyProvider>().As<ITaxonomyProvider>().SingleInstance();
            builder.RegisterType<NodePhotoService>().As<INodePhotoService>().SingleInstance();
            builder.RegisterType<NodeIconService>().As<INodeIconService>().SingleInstance();
            builder.RegisterType<SvgIconParser>().As<IIconParser>().SingleInstance();
            builder.RegisterType<PropertyDefaultsStorage>().As<IPropertyDefaultsStorage>().SingleInstance();
            builder.RegisterType<ManualTaxonomyProvider>().As<IManualTaxonomyProvider>().SingleInstance();

            // resources
            builder.RegisterInstance(new ResourceRegistrator(Resources.ResourceManager));

            // Settings infrastructure
            builder.RegisterType<SystemSettingsValueGetter>().As<ISystemSettingsValueGetter>().SingleInstance();
            // This is registered only under the name OptionsDefaultsProvider, so a plain
            // IDefaultValueProvider request does not return it. ProjectCountry and NeedsRedundancy
            // fetch it with ResolveNamed and that exact name.
            builder.RegisterType<OptionsDefaultValueProvider>().Named<IDefaultValueProvider>("OptionsDefaultsProvider").SingleInstance();
            builder.RegisterType<CategoryIconDataProvider>().As<ICategoryIconDataProvider>().SingleInstance();

            // storage property
            builder.RegisterType<StoragePropertyHandler>().AsSelf();
            builder.RegisterType<QuantityStorageValidator>().As<IStorageValidator>().SingleInstance();

            builder.RegisterType<FormattedTextParser>().As<IFormattedTextParser>().SingleInstance();

            // model services
            builder.AddType<InfoModelProvider>().As<IInfoModelProvider>();
            builder.AddType<ModelHelper>().As<IModelHelper>();
            builder.AddType<Runtime>().As<IRuntime>();
            builder.AddType<RuntimeHelper>().As<IRuntimeHelper>();
            builder.AddType<RuntimeCommitController>().As<IRuntimeCommitController>();
            builder.AddType<RuntimeModelSerializer>().As<IRuntimeModelSerializer>();
            builder.AddType<RuntimeContext>().As<IRuntimeContext>();
            builder.AddType<SelectionManager>().As<ISelectionManager>();
            builder.AddType<PropertyHistory>().As<IPropertyHistory>();

            // portfolio services
            builder.AddType<PortfolioService>().As<IPortfolioService>();
            // The cache is requested by its concrete type and is a single instance, so every
            // lifetime scope that resolves it gets the same object.
            builder.AddType<PortfolioServiceCache>().AsSelf().SingleInstance();
            builder.AddType<CountryAvailabilityFilterRule>().As<IAvailabilityFilterRule>();

            // Bom services
            builder.AddType<PiecesBomQuantityProvider>().As<IBomQuantityProvider>().SingleInstance();
            // The three quantity providers share IBomQuantityProvider and are each a single
            // instance. In Autofac, a plain request returns the last one registered,
            // DefaultBomQuantityProvider, while an enumerable request returns all three.
            builder.AddType<MetersBomQuantityProvider>().As<IBomQuantityProvider>().SingleInstance();
            builder.AddType<DefaultBomQuantityProvider>().As<IBomQuantityProvider>().SingleInstance();
            builder.AddType<BomQuantityService>().As<IBomQuantityService>().SingleInstance();

            builder.AddType<SAPDataProvider>().As<ISAPDataProvider>().SingleInstance();
            builder.AddType<BatterySAPDataProvider>().As<ISAPDataProvider>().SingleInstance(); // Placed after SAPDataProvider which is the default implementation of ISAPDataProvider.
            builder.AddType<SAPService>().As<ISAPService>().SingleInstance();

            builder.AddType<LocalizedRules>().As<ILocalizedRules>();
            builder.AddType<RedundantSuffixProvider>().As<IRedundantSuffixProvider>();

            // runtime observers for commit handling
            builder.AddType<ModelErrorRegister>().As<IModelErrorRegister>().As<IRuntimeCommitObserver>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 20));
            // Each observer is exposed both as its own service and as IRuntimeCommitObserver, with
            // an Order value in OrderedMetadata. The values start at 20 for ModelErrorRegister
            // above and rise in steps of 10 to DrawingService at 90. A new observer meant to sit
            // between two of them needs a value between theirs, for example 35 between BomService
            // (30) and UndoRedoManager (40).
            builder.AddType<BomService>().As<IBomService>().As<IRuntimeCommitObserver>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 30));
            builder.AddType<UndoRedoManager>().As<IUndoRedoManager>().As<IRuntimeCommitObserver>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 40));
            builder.AddType<PropertyService>().As<IPropertyService>().As<IRuntimeCommitObserver>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 50));
            builder.AddType<Selector>().As<ISelector>().As<IRuntimeCommitObserver>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 60));
            builder.AddType<DataProjectionService>().As<IDataProjectionService>().As<IRuntimeCommitObserver>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 70));
            // TreeViewService is also exposed as INavigationalView, so it serves as a commit
            // observer and as a navigational view.
            builder.AddType<TreeViewService>().As<ITreeViewService>().As<IRuntimeCommitObserver>().As<INavigationalView>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 80));
            builder.AddType<DrawingService>().As<IDrawingService>().As<IRuntimeCommitObserver>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 90));

            // Templates
            builder.AddType<BomTemplate>().As<IBomTemplate>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 50));
            // The five BOM templates share IBomTemplate and are ranked by Order: 50 for
            // BomTemplate above, then 75, 100, 150 and 175.
            builder.AddType<BomDetailedTemplate>().As<IBomTemplate>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 75));
            builder.AddType<BomTenderTemplate>().As<IBomTemplate>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 100));
            builder.AddType<BomTenderTextTemplate>().As<IBomTemplate>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 150));
            builder.AddType<BomDocumentsTemplate>().As<IBomTemplate>().WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 175));
            builder.AddType<DefaultDataProjectionTemplateProvider>().As<IProjectionTemplateProvider>();

            // start transaction service
            builder.AddType<SAPDataProvider>().As<ISAPDataProvider>().SingleInstance().IfNotRegistered(typeof(ISAPDataProvider));
            builder.AddType<StartTransactionHandler>().As<IStartTransactionHandler>().SingleInstance();

            builder.AddType<ModelCommands>().As<IModelCommands>();
            builder.AddType<ModelRepresentation>().AsSelf();
            builder.AddType<ModelOutputRepresentation>().AsSelf();

            builder.AddType<ErrorMessageProvider>().As<IErrorMessageProvider>();

            builder.AddType<TaxonomyPropertyService>().As<ITaxonomyPropertyService>();
            builder.AddType<TaxonomyPropertyHelper>().As<ITaxonomyPropertyHelper>();
            builder.AddType<ProductNameHander>().As<IProductNameHander>();

            // These property handlers are requested by concrete type. DefaultPropertyPersistency,
            // for example, is the persistency of the TestName property below.
            builder.AddType<DefaultPropertyGetter>().AsSelf();
            builder.AddType<DefaultPropertySetter>().AsSelf();
            builder.AddType<DefaultPropertyInitializer>().AsSelf();
            builder.AddType<DefaultPropertyPersistency>().AsSelf();
            builder.AddType<NotCopyablePropertyPersistency>().AsSelf();

            // There is one scope registry and two IPropertyScopeProvider implementations, so an
            // enumerable request returns both the global and the scoped provider.
            builder.AddType<PropertyScopeRegistry>().As<IPropertyScopeRegistry>();
            builder.AddType<PropertyScopeGlobal>().As<IPropertyScopeProvider>();
            builder.AddType<PropertyScopeScoped>().As<IPropertyScopeProvider>();
            builder.AddType<AvailabilityStatusProvider>().As<IAvailabilityStatusProvider>();
            builder.AddType<ProductStatus>().AsSelf();
            // ProjectCountryValidator is the validator attached to the ProjectCountry user
            // property further down.
            builder.AddType<ProjectCountryValidator>().AsSelf();
            builder.AddType<ValidationNormsService>().As<IValidationNormsService>();
            // This is requested by concrete type as the second implementation chained onto the
            // Count property.
            builder.AddType<PropertyAggragationRepresenterSum>().AsSelf();

            // The lambda runs each time this property registration is resolved. It fetches an
            // IProductNameHander from the container and captures it in the redirect, which
            // forwards the node to GetCategoryName with null as the second argument.
            builder.Register(s => s.EmptyProperty<string>("Category").AsGlobal()
                .WithGetter(new RedirectPropertyHandler<IProductNameHander>(s.Resolve<IProductNameHander>(), (n, pd, p) => p.GetCategoryName(n, null))));

            builder.Register(s => s.EmptyProperty<string>("CTN").AsGlobal()
                .WithGetter(new RedirectPropertyHandler<IProductNameHander>(s.Resolve<IProductNameHander>(), (n, pd, p) => p.GetCtn(n))));

            // Unlike Category and CTN, FullName captures no handler resolved from the container.
            // The LocalizedValueHandler asks each node's own RuntimeContext.ProductNameHander when
            // the value is read, passing on the second argument it receives.
            builder.Register(s => s.EmptyProperty<string>("FullName").AsGlobal()
                .WithGetter(new DefaultPropertyGetter())
                .WithImplementations(new LocalizedValueHandler((n, l) => n.RuntimeContext.ProductNameHander.GetFullName(n, l))));

            // This uses the same redirect pattern as Category, but calls GetBriefName, again with
            // null as the second argument.
            builder.Register(s => s.EmptyProperty<string>("BOMProductName").AsGlobal()
                .WithGetter(new RedirectPropertyHandler<IProductNameHander>(s.Resolve<IProductNameHander>(), (n, pd, p) => p.GetBriefName(n, null))));

            // The getter handlers here are registered AsSelf further down. That later position is
            // not a problem, because these lambdas resolve them only when the property itself is
            // resolved.
            builder.Register(s => s.EmptyProperty<string>("UniqueName").AsGlobal().WithGetter(s.Resolve<UniqueNameHandler>()));

            builder.Register(s => s.EmptyProperty<int>("BOMSortingOrder").AsGlobal().WithGetter(s.Resolve<BomSortingOrderHandler>()));

            builder.Register(s => s.EmptyProperty<int>("GroupPosition").AsGlobal().WithGetter(s.Resolve<GroupPositionHandler>()));

            builder.Register(s => s.EmptyProperty<Node>("Level1").AsGlobal().WithGetter(s.Resolve<LevelHandler>()));

            // Level1 and Level2 differ only in their names; both take their getter from
            // LevelHandler.
            builder.Register(s => s.EmptyProperty<Node>("Level2").AsGlobal().WithGetter(s.Resolve<LevelHandler>()));

            // Count is the only property in this method given two implementations: CountHandler,
            // then PropertyAggragationRepresenterSum.
            builder.Register(s => s.EmptyProperty<int>("Count").AsGlobal()
                .WithImplementations(s.Resolve<CountHandler>())
                .WithImplementations(s.Resolve<PropertyAggragationRepresenterSum>()));

            // Lev1 to Lev4 differ only in their names and all use MultiLevelHandler. Their
            // projection templates below give Lev1 and Lev2 ProjectionLevelProperty and give Lev3
            // and Lev4 ProjectionReadOnlyProperty.
            builder.Register(s => s.EmptyProperty<Node>("Lev1").AsGlobal().WithImplementations(s.Resolve<MultiLevelHandler>()));

            builder.Register(s => s.EmptyProperty<Node>("Lev2").AsGlobal().WithImplementations(s.Resolve<MultiLevelHandler>()));

            builder.Register(s => s.EmptyProperty<Node>("Lev3").AsGlobal().WithImplementations(s.Resolve<MultiLevelHandler>()));

            builder.Register(s => s.EmptyProperty<Node>("Lev4").AsGlobal().WithImplementations(s.Resolve<MultiLevelHandler>()));

            // Visibilities Properties
            builder.Register(s => s.SimpleProperty<string>("IsSelected", null).AsScoped());

            // IsCopied and JustAdded default to false and use NoTransactionPropertyHandler as
            // their setter, whereas IsSelected above has a null default and no setter given.
            builder.Register(s => s.SimpleProperty<bool>("IsCopied", false).AsScoped().WithSetter(s.Resolve<NoTransactionPropertyHandler>()));

            // IsExpanded is the only scoped flag here that starts true, and it is written through
            // ImmediateSavingPropertySetter.
            builder.Register(s => s.SimpleProperty<bool>("IsExpanded", true).AsScoped().WithSetter(s.Resolve<ImmediateSavingPropertySetter>()));

            // PortfolioMarker is global, while the selection, copy, expansion and JustAdded flags
            // around it are scoped.
            builder.Register(s => s.SimpleProperty<PortfolioMarker>("PortfolioMarker", null).AsGlobal());

            builder.Register(s => s.SimpleProperty<bool>("JustAdded", false).AsScoped().WithSetter(s.Resolve<NoTransactionPropertyHandler>()));

            // Naming Properties
            builder.Register(s => s.UserProperty<string>("CtnSuffix", null).AsGlobal());

            // CtnSuffix and TaxonomySuffix are both global user properties with a null default.
            builder.Register(s => s.UserProperty<string>("TaxonomySuffix", null).AsGlobal());

            builder.Register(s => s.SimpleProperty<bool>("BlockSelector", false).AsGlobal());

            // Navigation
            builder.Register(s => s.SimpleProperty<string>("NavigateToChild", null).AsScoped().WithSetter(s.Resolve<NavigateToChildSetter>()));

            // User properties
            builder.Register(s => s.UserProperty<string>("GivenName", null).WithImplementations(s.Resolve<GivenNameProvider>()));

            // TaxonomySelection has no default value; its implementation is the taxonomy property
            // service, fetched by its interface.
            builder.Register(s => s.UserProperty<TaxonomyPropertyValue>("TaxonomySelection", null).WithImplementations(s.Resolve<ITaxonomyPropertyService>()));

            // Projection related
            builder.Register(s => s.SimpleProperty<string>("TestName", null).AsScoped().WithPersistency(s.Resolve<DefaultPropertyPersistency>()));

            // Taxonomy Templates
            builder.Register(s => new PropertyTemplateDefinition("CTN").WithProjection("ProjectionReadOnlyProperty", 200));

            // Each template refers to a property defined above by name and picks a projection
            // kind. CTN and FullName both use ProjectionReadOnlyProperty and differ only in the
            // numeric second argument.
            builder.Register(s => new PropertyTemplateDefinition("FullName").WithProjection("ProjectionReadOnlyProperty", 500));

            builder.Register(s => new PropertyTemplateDefinition("Lev1").WithProjection("ProjectionLevelProperty", 200));

            builder.Register(s => new PropertyTemplateDefinition("Lev2").WithProjection("ProjectionLevelProperty", 200));

            builder.Register(s => new PropertyTemplateDefinition("Lev3").WithProjection("ProjectionReadOnlyProperty", 200));

            builder.Register(s => new PropertyTemplateDefinition("Lev4").WithProjection("ProjectionReadOnlyProperty", 200));

            // The arguments fill the editor, location and display slots by position. In the sixth
            // slot, where the ProjectCountry and NeedsRedundancy templates pass a
            // PossibleValuesStorage, GivenName passes null.
            builder.Register(s => new PropertyTemplateDefinition(
                    "GivenName",
                    "SelectorNameEditor",
                    "LocationFullLine",
                    "MassEditorTextEditor",
                    "MassEditorDisplayValue",
                    null,
                    null).WithProjection("ProjectionStringEditor", 140));

            // The Count template gets the count editor projection; its value comes from the two
            // implementations chained onto the Count property above.
            builder.Register(s => new PropertyTemplateDefinition("Count").WithProjection("ProjectionCountEditor", 140));

            // Connections disabled related
            builder.Register(s => s.SimpleProperty<bool>("DisplaysTextNotAllowedByNorm", false).AsScoped());

            // ConnectionDisabled and ConnectionWithErrors are scoped flags that start false, like
            // DisplaysTextNotAllowedByNorm above.
            builder.Register(s => s.SimpleProperty<bool>("ConnectionDisabled", false).AsScoped());

            builder.Register(s => s.SimpleProperty<bool>("ConnectionWithErrors", false).AsScoped());

            // This defaults to null, so code reading it gets null until a set has been stored.
            builder.Register(s => s.SimpleProperty<HashSet<IDisabledConnectionHandler>>("HandlersForDisabledConnection", null).AsScoped());

            // DisabledConnectionManager is exposed both as its own interface and as
            // IRuntimeService.
            builder.AddType<DisabledConnectionManager>().As<IDisabledConnectionManager>().As<IRuntimeService>();
            // This handler is exposed only as IRuntimeService, so the only way to obtain it is
            // through a request for IRuntimeService.
            builder.AddType<CountryDependentDisabledConnectionHandler>().As<IRuntimeService>();

            // PropertyDefaults & Co.
            builder.Register(s => new MainPropertyDefaultsStorage(
                    s.Resolve<IConfiguration>(),
                    s.Resolve<ISerializer>(),
                    s.Resolve<ILogger>(),
                    "RegistrationCountry"))
                .Named<MainPropertyDefaultsStorage>("ProjectCountry")
                .SingleInstance();

            // The ProjectCountry option reads and writes through the MainPropertyDefaultsStorage
            // named ProjectCountry, which is built with the string RegistrationCountry. Its
            // choices come from a StaticValuesProvider over a copy of
            // PropertyDefinitions.CountriesList. EmeaPortfolio sits in the slot where the checkbox
            // definitions below pass true. The NamedMetadata name is what the First lookups later
            // in Load search for.
            builder.Register(s => new PropertyDefaultsDefinition(
                    s.Resolve<ILocalizationService>(),
                    s.Resolve<ILanguageService>(),
                    s.ResolveNamed<MainPropertyDefaultsStorage>("ProjectCountry"),
                    "ProjectCountry",
                    "OptionsDropDownTemplate",
                    "OptionsLocationFullLine",
                    "EmeaPortfolio",
                    new StaticValuesProvider(s.Resolve<ILocalizationService>(), s.Resolve<ILanguageService>(), PropertyDefinitions.CountriesList.ToArray()),
                    s.FromResources("ProjectDefaultCountry")))
                .WithMetadata<NamedMetadata>(m => m.For(i => i.Name, "ProjectCountry"))
                .SingleInstance();

            // RedundancyAccordingToEN54 uses the shared IPropertyDefaultsStorage singleton instead
            // of the named storage. It has a checkbox template, true in the value slot and no
            // values provider.
            builder.Register(s => new PropertyDefaultsDefinition(
                    s.Resolve<ILocalizationService>(),
                    s.Resolve<ILanguageService>(),
                    s.Resolve<IPropertyDefaultsStorage>(),
                    "RedundancyAccordingToEN54",
                    "OptionsSlimCheckBoxTemplate",
                    "OptionsLocationFullLine",
                    true,
                    null,
                    s.FromResources("RedundancyAccordingToEN54")))
                .WithMetadata<NamedMetadata>(m => m.For(i => i.Name, "RedundancyAccordingToEN54"))
                .SingleInstance();

            // The lambda's own return type would be CountryDependentDefaultPropertyDefinition. The
            // As call below exposes it under the base type instead, so it appears in
            // IEnumerable<PropertyDefaultsDefinition> and in the Lazy lookups; it can no longer be
            // resolved under its concrete type.
            builder.Register(s =>
                {
                    // Lazy with NamedMetadata lets the search read each entry's name without
                    // building every definition; only the match is built through Value. First
                    // throws InvalidOperationException if no definition is named ProjectCountry.
                    var parentDefinition = s.Resolve<IEnumerable<Lazy<PropertyDefaultsDefinition, NamedMetadata>>>().First(item => item.Metadata.Name == "ProjectCountry").Value;
                    // These names link the norm option to values of the parent ProjectCountry
                    // property. The LocalizedRule below is given the same two names in a separate
                    // list, so changing one list does not change the other.
                    var countryNamesForParentProperty = new List<string> { "Germany", "GermanySTIE" };
                    // Enabled is set to false on the new object, and that object is then the
                    // single instance Autofac keeps.
                    return new CountryDependentDefaultPropertyDefinition(
                        s.Resolve<ILocalizationService>(),
                        s.Resolve<ILanguageService>(),
                        s.Resolve<IPropertyDefaultsStorage>(),
                        "Vde0833Norm",
                        "OptionsSlimCheckBoxTemplate",
                        "OptionsLocationFullLine",
                        true,
                        null,
                        s.FromResources("RequirementsForGermany"),
                        parentDefinition,
                        countryNamesForParentProperty)
                    {
                        Enabled = false
                    };
                })
                .As<PropertyDefaultsDefinition>()
                .WithMetadata<NamedMetadata>(m => m.For(i => i.Name, "Vde0833Norm"))
                .SingleInstance();

            // ApplicationSettings receives every component exposed as PropertyDefaultsDefinition,
            // together with a map from a header to option names. ProjectCountry sits under the
            // string.Empty key, and the two norm options sit under the norms header taken from
            // resources. The settings are exposed as IUserOptionsItem with Order 10.
            builder.Register(s => new ApplicationSettings(
                    new ApplicationSettingsModel(
                        s.Resolve<IEnumerable<PropertyDefaultsDefinition>>(),
                        new Dictionary<string, List<string>>
                        {
                            { string.Empty, new List<string> { "ProjectCountry" } },
                            { s.FromResources(Resources.NormsHeader), new List<string> { "RedundancyAccordingToEN54", "Vde0833Norm" } },
                        },
                        s.Resolve<ILogger>()),
                    s.FromResources("ProjectCountriesOptionsHeader")))
                .As<IUserOptionsItem>()
                .WithMetadata<OrderedMetadata>(m => m.For(i => i.Order, 10))
                .SingleInstance();

            // The ProjectCountry default comes from the named OptionsDefaultsProvider, and reads
            // and writes go through StoragePropertyHandler. That type is registered with
            // RegisterType and no lifetime, which in Autofac means a new instance per request, so
            // the getter and the setter are two separate objects. InstancePerLifetimeScope gives
            // one property object per scope.
            builder.Register(s => s.UserProperty("ProjectCountry", typeof(string), s.ResolveNamed<IDefaultValueProvider>("OptionsDefaultsProvider"))
                    .WithSetter(s.Resolve<StoragePropertyHandler>())
                    .WithGetter(s.Resolve<StoragePropertyHandler>())
                    .WithValidator(s.Resolve<ProjectCountryValidator>()))
                .InstancePerLifetimeScope();

            // The drop-down values are taken from the PossibleValues of the ProjectCountry
            // defaults definition, with each entry's Value unwrapped into an object array. The
            // editor therefore offers the same list as the option, and because that definition is
            // a single instance, both read the same object.
            builder.Register(s => new PropertyTemplateDefinition(
                "ProjectCountry",
                "SelectorDropDownEditor",
                "LocationFullLine",
                "MassEditorDropDownEditor",
                "OutputDisplayLocalizedValue",
                new PossibleValuesStorage(
                    s.Resolve<PossibleValuesHandler>(),
                    s.Resolve<IEnumerable<Lazy<PropertyDefaultsDefinition, NamedMetadata>>>()
                        .First(item => item.Metadata.Name == "ProjectCountry").Value.PossibleValues
                        .Select(pv => (object)pv.Value)
                        .ToArray()),
                null));

            // Handlers used by the getters and implementations above are registered here by
            // concrete type.
            builder.AddType<LevelHandler>().AsSelf();
            builder.AddType<MultiLevelHandler>().AsSelf();
            // GivenNameProvider can be requested by concrete type, as the GivenName property does,
            // and also as IGivenNameProvider.
            builder.AddType<GivenNameProvider>().AsSelf().As<IGivenNameProvider>();
            builder.AddType<BomSortingOrderHandler>().AsSelf();
            builder.AddType<GroupPositionHandler>().AsSelf();
            builder.AddType<CountHandler>().AsSelf();
            builder.AddType<UniqueNameHandler>().AsSelf();
            // NoTransactionPropertyHandler serves IsCopied and JustAdded,
            // ImmediateSavingPropertySetter serves IsExpanded, and NavigateToChildSetter serves
            // NavigateToChild.
            builder.AddType<NoTransactionPropertyHandler>().AsSelf();
            builder.AddType<ImmediateSavingPropertySetter>().AsSelf();
            builder.AddType<NavigateToChildSetter>().AsSelf();

            // service
            builder.AddType<DefaultInfoProvider>().As<IInfoProvider>();
            builder.AddType<ModelPossibleValuesProvider>().As<IModelPossibleValuesProvider>();
            builder.AddType<InfoService>().As<IInfoService>();

            // SingleTreeConnectionRule is the only ICheckerRule registered in this module.
            builder.AddType<SingleTreeConnectionRule>().As<ICheckerRule>();
            builder.AddType<ModelChecker>().As<IConsistencyChecker>();
            // RuntimeInitializer is requested only by its concrete type.
            builder.AddType<RuntimeInitializer>().AsSelf();

            // All sixteen interface behaviors below share IRuntimeInterfaceBehavior, so an
            // enumerable request returns every one of them. DependentProductInterfaceBehavior is
            // also IDependentProduct, and KitInterfaceBehavior can also be requested by its
            // concrete type.
            builder.AddType<DefaultRuntimeInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();
            builder.AddType<IgnoreInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();
            builder.AddType<DependentProductInterfaceBehavior>().As<IRuntimeInterfaceBehavior>().As<IDependentProduct>();
            builder.AddType<PropertyDependentInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();
            builder.AddType<KitInterfaceBehavior>().AsSelf().As<IRuntimeInterfaceBehavior>();
            builder.AddType<PrecreateInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();
            builder.AddType<FindOrCreateInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();
            builder.AddType<FindInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();
            builder.AddType<LimitInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();
            builder.AddType<SecondaryProductInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();
            builder.AddType<AccessoryInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();
            builder.AddType<FindOrCreateMultipleInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();
            builder.AddType<CounterDependentInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();
            builder.AddType<AlternateConnectionInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();
            builder.AddType<RedundantInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();
            builder.AddType<RedundancySynchronizationInterfaceBehavior>().As<IRuntimeInterfaceBehavior>();

            // PropertyDependentHandler can be requested both by interface and by concrete type.
            // PossibleValuesHandler and PossibleBooleanValuesHandler are requested by the
            // ProjectCountry and NeedsRedundancy templates for their PossibleValuesStorage.
            builder.AddType<PropertyDependentHandler>().As<IPropertyDependentHandler>().AsSelf();
            builder.AddType<PossibleValuesHandler>().AsSelf();
            builder.AddType<PossibleBooleanValuesHandler>().AsSelf();

            builder.AddType<RuntimeChangeController>().As<IRuntimeChangeController>();
            // Both services are single instances, so every defaults definition and
            // StaticValuesProvider above shares the same language and localization objects.
            builder.AddType<LanguageService>().As<ILanguageService>().SingleInstance();
            builder.AddType<LocalizationService>().As<ILocalizationService>().SingleInstance();

            // The two range providers share one interface and differ only in name, so consumers
            // must use ResolveNamed with ModelRangeProvider or PercentageRangeProvider.
            builder.AddType<PropertyValuesModelRangeProvider>().Named<IPropertyValuesRangeProvider>("ModelRangeProvider");
            builder.AddType<PropertyValuesPercentageRangeProvider>().Named<IPropertyValuesRangeProvider>("PercentageRangeProvider");
            builder.AddType<PrefferedProductService>().As<IPrefferedProductService>();
            builder.AddType<ProductFilter>().As<IProductFilter>();

            // tender text
            builder.RegisterType<DefaultTenderTextCommentProvider>().As<ITenderTextCommentProvider>().InstancePerLifetimeScope();
            // All five tender text registrations are per lifetime scope, so each scope gets its
            // own instance of each, and requests within one scope share that instance.
            builder.RegisterType<TenderTextDataProvidersFactory>().As<ITenderTextDataProvidersFactory>().InstancePerLifetimeScope();
            builder.RegisterType<PimTenderTextReader>().As<IPimTenderTextReader>().InstancePerLifetimeScope();
            builder.RegisterType<DefaultTenderTextProvider>().As<ITenderTextProvider>().InstancePerLifetimeScope();
            builder.RegisterType<TenderTextService>().As<ITenderTextService>().InstancePerLifetimeScope();

            // Redundancy rule

            var germanyRuleNorms = new List<string> { "Germany", "GermanySTIE" };
            // The rule Vde0833_Extinguishing_Common is tied to the Vde0833Norm option and to
            // germanyRuleNorms, a list built once while Load runs and captured by this lambda. It
            // is registered without As, so it is exposed only as LocalizedRule, with Order 70 in
            // its metadata.
            builder.Register(c => new LocalizedRule(
                    "Vde0833_Extinguishing_Common",
                    "Vde0833Norm",
                    germanyRuleNorms))
                .WithMetadata<OrderedMetadata>(m => m.For(s => s.Order, 70))
                .SingleInstance();
            // IsRedundant and RedundancyManuallyRemoved are user properties that default to false.
            builder.Register(s => s.UserProperty<bool>("IsRedundant", false));
            builder.Register(s => s.UserProperty<bool>("RedundancyManuallyRemoved", false));

            // Needs Redundancy
            builder.RegisterPropertyDefaults("NeedsRedundancy", "SelectorCheckBoxEditor", "LocationLeftSide", false, null);
            // The property's type is read from the defaults definition named NeedsRedundancy among
            // the PropertyDefaultsDefinition registrations. If none carries that name, First
            // throws InvalidOperationException when this property is resolved.
            builder.Register(s => s.UserProperty(
                "NeedsRedundancy",
                s.Resolve<IEnumerable<Lazy<PropertyDefaultsDefinition, NamedMetadata>>>().First(item => item.Metadata.Name == "NeedsRedundancy").Value.Type,
                s.ResolveNamed<IDefaultValueProvider>("OptionsDefaultsProvider"))).InstancePerLifetimeScope();
            // Unlike ProjectCountry, whose choices come from a defaults definition, this template
            // lists its two values inline, true then false, handled by
            // PossibleBooleanValuesHandler.
            builder.Register(s => new PropertyTemplateDefinition(
                "NeedsRedundancy",
                "SelectorCheckBoxEditor",
                "LocationLeftSide",
                "MassEditorCheckBoxEditor",
                "OutputDisplayLocalizedValue",
                new PossibleValuesStorage(
                    s.Resolve<PossibleBooleanValuesHandler>(),
                    new object[] { true, false }),
                null));

            // formatting
            builder.AddType<FormatTextService>().As<IFormatTextService>().SingleInstance();

            base.Load(builder);
        }
    }
}
