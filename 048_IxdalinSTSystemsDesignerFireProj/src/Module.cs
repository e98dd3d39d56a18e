/*
 * Registers, with an Autofac container builder, the measurer components that size model nodes and
 * their decorators, and keeps a table of default settings for each country.
 * RegisterVirtualizationHelpers is the entry point here. It registers two ModelTreeViewMeasurer
 * components under two names, exposes each through a resolved property, and then calls
 * RegisterTreeViewAndDrawingHelpers and RegisterDecoratorHelpers. Node kinds are registered by
 * pairs of string names, a plain name and a Drawing name. GetPropertyMapping reads one property
 * from every entry of the country table and returns it as a map from country to value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Common.PIM;
using Ixdalin.ST.SystemsDesigner.Common.UI.Model;
using Ixdalin.ST.SystemsDesigner.Foundation;
using System.Reflection;
using Newtonsoft.Json;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Autofac module for global UI components of the fire projects.
    /// </summary>
    public partial class Module : Autofac.Module
    {
        #region registration of common helpers

        /// <summary>
        /// Register virtualization helpers.
        /// </summary>
        /// <param name="builder">The builder.</param>
        private void RegisterVirtualizationHelpers(ContainerBuilder builder)
        {
            // The first measurer gets false for its bool constructor parameter, and the one
            // registered below gets true; that flag and the name key are the only differences
            // between them. TypedParameter matches by type, so the value goes to whichever
            // constructor parameter is a bool. With InstancePerLifetimeScope, each lifetime scope
            // keeps one instance per name.
            builder.RegisterType<ModelTreeViewMeasurer>()
                .WithParameter(new TypedParameter(typeof(bool), false))
                .Named<IModelTreeViewMeasurer>(PropertyDefinitions.TreeViewMeasurerProperty)
                .InstancePerLifetimeScope();

            // The lambda runs at resolve time, not while registering, so it only needs a measurer
            // registered under the same TreeViewMeasurerProperty key when the container is used.
            // If the key is renamed in one place but not the other, ResolveNamed throws.
            builder.Register(s => s.SimpleProperty(PropertyDefinitions.TreeViewMeasurerProperty,
                s.ResolveNamed<IModelTreeViewMeasurer>(PropertyDefinitions.TreeViewMeasurerProperty))
                .AsScoped());

            // This is the same type as above, but it is built with true and keyed by
            // DrawingMeasurerProperty. The two named measurers therefore never share an instance,
            // even within one scope.
            builder.RegisterType<ModelTreeViewMeasurer>()
                .WithParameter(new TypedParameter(typeof(bool), true))
                .Named<IModelTreeViewMeasurer>(PropertyDefinitions.DrawingMeasurerProperty)
                .InstancePerLifetimeScope();

            // This mirrors the tree-view property registration above and resolves the
            // drawing-keyed measurer. The key passed to SimpleProperty and the key passed to
            // ResolveNamed must stay identical.
            builder.Register(s => s.SimpleProperty(PropertyDefinitions.DrawingMeasurerProperty,
                s.ResolveNamed<IModelTreeViewMeasurer>(PropertyDefinitions.DrawingMeasurerProperty))
                .AsScoped());

            // Node measurers are registered before decorator measurers. Both only add
            // registrations to the builder, so neither depends on the other at this stage.
            RegisterTreeViewAndDrawingHelpers(builder);
            // Decorator measurers are registered separately from node measurers and are looked up
            // by metadata name rather than by a keyed service.
            RegisterDecoratorHelpers(builder);
        }

        #region TreeView helpers

        /// <summary>
        /// Register TreeView and Drawing helpers.
        /// </summary>
        /// <param name="builder">The container builder.</param>
        private void RegisterTreeViewAndDrawingHelpers(ContainerBuilder builder)
        {
            // The System node takes arrays where most calls take single values: two ZeroSize
            // entries and two false flags, one pair for each of the names System and
            // SystemDrawing.
            builder.RegisterSkipChildrenNodeViewMeasurer(ViewMeasures.SystemSize, new[]
            {
                ViewMeasures.ZeroSize,
                ViewMeasures.ZeroSize
            }, ViewMeasures.ZeroSize, new[] { false, false }, "System", "SystemDrawing");

            // The panel also passes two-element arrays. Its first collapsed size,
            // PanelCollapsedSize, is paired with the flag true, and its second, ZeroSize, with
            // false. This matches the rule seen throughout the method: a true flag always comes
            // with a non-zero collapsed size, and false always comes with ZeroSize.
            builder.RegisterPanelViewMeasurer(ViewMeasures.PanelSize, new[]
            {
                ViewMeasures.PanelCollapsedSize,
                ViewMeasures.ZeroSize
            }, ViewMeasures.PanelSize, new[] { true, false }, "PanelSystem", "PanelSystemDrawing");

            // Loops and the high-performance loop differ only in their main size. Both use
            // ZeroSize as collapsed size, the flag false, and WiredChildrenOffset as the third
            // measure.
            builder.RegisterNodeViewMeasurer(ViewMeasures.LoopSize, ViewMeasures.ZeroSize,
                ViewMeasures.WiredChildrenOffset, false, "Loop", "LoopDrawing");

            builder.RegisterNodeViewMeasurer(ViewMeasures.HighPerformanceLoopSize, ViewMeasures.ZeroSize,
                ViewMeasures.WiredChildrenOffset, false, "LoopHighPerformance", "LoopHighPerformanceDrawing");

            // Elements pass ZeroSize for both the collapsed size and the offset, so ElementSize is
            // their only non-zero measure.
            builder.RegisterElementViewMeasurer(ViewMeasures.ElementSize, ViewMeasures.ZeroSize,
                ViewMeasures.ZeroSize, false, "Element", "ElementDrawing");

            // DisabledElement repeats every measure of Element, so only its names differ. A size
            // change to one of them does not reach the other unless both calls are edited.
            builder.RegisterElementViewMeasurer(ViewMeasures.ElementSize, ViewMeasures.ZeroSize,
                ViewMeasures.ZeroSize, false, "DisabledElement", "DisabledElementDrawing");

            // The size array lists ElementWithRISize before ElementWithRIDrawingSize, in the same
            // order as the names ElementWithRI and ElementWithRIDrawing. The flag is true here, so
            // a collapsed size is supplied.
            builder.RegisterNestedChildrenViewMeasurer(
                new[] { ViewMeasures.ElementWithRISize, ViewMeasures.ElementWithRIDrawingSize },
                ViewMeasures.ElementWithRICollapsedSize, ViewMeasures.WiredChildrenOffset, true,
                "ElementWithRI", "ElementWithRIDrawing");

            // NZM uses the same size, NzmSize, in both array slots, so the tree view and the
            // drawing share one measure. It takes ZeroSize as collapsed size with the flag false.
            builder.RegisterNestedChildrenViewMeasurer(
                new[] { ViewMeasures.NzmSize, ViewMeasures.NzmSize },
                ViewMeasures.ZeroSize, ViewMeasures.WiredChildrenOffset, false,
                "NZM", "NZMDrawing");

            // FPE5000UGM and RMH, registered next, pass identical arguments, both built on
            // FpeSize. Only their name pairs distinguish them.
            builder.RegisterNestedChildrenViewMeasurer(
                new[] { ViewMeasures.FpeSize, ViewMeasures.FpeSize },
                ViewMeasures.ZeroSize, ViewMeasures.WiredChildrenOffset, false,
                "FPE5000UGM", "FPE5000UGMDrawing");

            builder.RegisterNestedChildrenViewMeasurer(
                new[] { ViewMeasures.FpeSize, ViewMeasures.FpeSize },
                ViewMeasures.ZeroSize, ViewMeasures.WiredChildrenOffset, false,
                "RMH", "RMHDrawing");

            // CZM follows the NZM pattern, with one size for both slots, no collapsed size, and
            // WiredChildrenOffset as the offset.
            builder.RegisterNestedChildrenViewMeasurer(
                new[] { ViewMeasures.CzmSize, ViewMeasures.CzmSize },
                ViewMeasures.ZeroSize, ViewMeasures.WiredChildrenOffset, false,
                "CZM", "CZMDrawing");

            // 4CON and RHV, registered next, share ConSize, ConDrawingSize and ConCollapsedSize
            // with the flag true. Changing Con measures therefore affects both node kinds.
            builder.RegisterNestedChildrenViewMeasurer(
                new[] { ViewMeasures.ConSize, ViewMeasures.ConDrawingSize },
                ViewMeasures.ConCollapsedSize, ViewMeasures.WiredChildrenOffset, true,
                "4CON", "4CONDrawing");

            builder.RegisterNestedChildrenViewMeasurer(
                new[] { ViewMeasures.ConSize, ViewMeasures.ConDrawingSize },
                ViewMeasures.ConCollapsedSize, ViewMeasures.WiredChildrenOffset, true,
                "RHV", "RHVDrawing");

            // FWI has its own tree-view, drawing and collapsed sizes and follows the same
            // true-flag pattern as the Con nodes.
            builder.RegisterNestedChildrenViewMeasurer(
                new[] { ViewMeasures.FwiSize, ViewMeasures.FwiDrawingSize },
                ViewMeasures.FwiCollapsedSize, ViewMeasures.WiredChildrenOffset, true,
                "FWI", "FWIDrawing");

            // NAC is registered like FWI, with distinct Nac sizes and the flag true.
            builder.RegisterNestedChildrenViewMeasurer(
                new[] {ViewMeasures.NacSize, ViewMeasures.NacDrawingSize},
                ViewMeasures.NacCollapsedSize, ViewMeasures.WiredChildrenOffset, true,
                "NAC", "NACDrawing");

            // TTY uses the single-size node registration but still passes a collapsed size
            // together with the flag true, unlike the other single-size nodes here.
            builder.RegisterNodeViewMeasurer(ViewMeasures.TtySize,
                ViewMeasures.TtyCollapsedSize, ViewMeasures.WiredChildrenOffset, true,
                "TTY", "TTYDrawing");

            // EmptyModule, SecondaryProductTreeView and SimpleModule each set only their main
            // size. Their collapsed size and offset are both ZeroSize, and their flag is false.
            builder.RegisterNodeViewMeasurer(ViewMeasures.EmptyModuleSize, ViewMeasures.ZeroSize,
                ViewMeasures.ZeroSize, false, "EmptyModule", "EmptyModuleDrawing");

            builder.RegisterNodeViewMeasurer(ViewMeasures.SecondaryProductSize, ViewMeasures.ZeroSize,
                ViewMeasures.ZeroSize, false, "SecondaryProductTreeView", "SecondaryProductTreeViewDrawing");

            builder.RegisterNodeViewMeasurer(ViewMeasures.SimpleModuleSize, ViewMeasures.ZeroSize,
                ViewMeasures.ZeroSize, false, "SimpleModule", "SimpleModuleDrawing");

            builder.RegisterNodeViewMeasurer(ViewMeasures.LicenceKeySize, ViewMeasures.ZeroSize,
                ViewMeasures.ZeroSize, false, "LicenceKey", "RemoteKeypadDrawing");

            // RemoteKeypad is registered like the plain modules, with its own RemoteKeypadSize and
            // no collapsed size or offset.
            builder.RegisterNodeViewMeasurer(ViewMeasures.RemoteKeypadSize, ViewMeasures.ZeroSize,
                ViewMeasures.ZeroSize, false, "RemoteKeypad", "RemoteKeypadDrawing");

            // Every measure passed for PrimaryLine4CON is ZeroSize, with the flag false.
            builder.RegisterNodeViewMeasurer(ViewMeasures.ZeroSize, ViewMeasures.ZeroSize,
                ViewMeasures.ZeroSize, false, "PrimaryLine4CON", "PrimaryLine4CON");
        }

        #endregion

        #region Decorator helpers

        /// <summary>
        /// Register Decorator helpers.
        /// </summary>
        /// <param name="builder">The container builder.</param>
        private void RegisterDecoratorHelpers(ContainerBuilder builder)
        {
            // Each decorator registration builds a new DecoratorMeasurerDefault and ignores the
            // component context s. Each one is exposed as IDecoratorMeasurer, tagged with a
            // NamedMetadata Name that consumers can filter on, and shared once per lifetime scope.
            builder.Register(s => new DecoratorMeasurerDefault(ViewMeasures.CountDecoratorSize))
                .WithMetadata<NamedMetadata>(c => c.For(m => m.Name, "CountDecorator"))
                .As<IDecoratorMeasurer>()
                .InstancePerLifetimeScope();

            // Input, output and input-output decorators differ only in the size they pass and in
            // their metadata name. The metadata names must be unique, or a lookup by name cannot
            // tell the registrations apart.
            builder.Register(s => new DecoratorMeasurerDefault(ViewMeasures.InputDecoratorSize))
                .WithMetadata<NamedMetadata>(c => c.For(m => m.Name, "InputDecorator"))
                .As<IDecoratorMeasurer>()
                .InstancePerLifetimeScope();

            builder.Register(s => new DecoratorMeasurerDefault(ViewMeasures.OutputDecoratorSize))
                .WithMetadata<NamedMetadata>(c => c.For(m => m.Name, "OutputDecorator"))
                .As<IDecoratorMeasurer>()
                .InstancePerLifetimeScope();

            // Because six components register the same IDecoratorMeasurer service, resolving the
            // service directly returns the last one registered, the AccessoryDecorator. Code that
            // needs a particular decorator has to select it by metadata name.
            builder.Register(s => new DecoratorMeasurerDefault(ViewMeasures.InputOutputDecoratorSize))
                .WithMetadata<NamedMetadata>(c => c.For(m => m.Name, "InputOutputDecorator"))
                .As<IDecoratorMeasurer>()
                .InstancePerLifetimeScope();

            // Scoped-children decorators take a string, here SecondaryProduct, instead of a size,
            // plus the shared ScopedChildrenDecoratorOffset. Their metadata name adds the suffix
            // Decorator to that string.
            builder.Register(s => new DecoratorMeasurerScopedChildren("SecondaryProduct", ViewMeasures.ScopedChildrenDecoratorOffset))
                .WithMetadata<NamedMetadata>(c => c.For(m => m.Name, "SecondaryProductDecorator"))
                .As<IDecoratorMeasurer>()
                .InstancePerLifetimeScope();

            // The Accessory decorator matches the SecondaryProduct one except for its string and
            // metadata name, so both move together if ScopedChildrenDecoratorOffset changes.
            builder.Register(s => new DecoratorMeasurerScopedChildren("Accessory", ViewMeasures.ScopedChildrenDecoratorOffset))
                .WithMetadata<NamedMetadata>(c => c.For(m => m.Name, "AccessoryDecorator"))
                .As<IDecoratorMeasurer>()
                .InstancePerLifetimeScope();
        }

        #endregion

        #endregion

        /// <summary>
        /// Builds a map from each country key to the value of one property in that country's
        /// defaults. For example, if the property chosen is the first constructor argument,
        /// Argentina maps to PanelLanguageES and Croatia maps to null.
        /// </summary>
        private Dictionary<object, object> GetPropertyMapping(string propertyId)
        {
            // The anonymous type casts each string key to object so that ToDictionary produces a
            // Dictionary<object, object>. Lookups with a string still work, because string
            // overrides Equals and GetHashCode. Keys come from a dictionary and are therefore
            // unique, so ToDictionary never hits a duplicate. Each value comes from the
            // CountryDefaultSettings indexer applied to propertyId.
            return _countriesDefaultsValues.Select(pair => new { Key = (object)pair.Key, Value = pair.Value[propertyId] })
                   .ToDictionary(a => a.Key, a => a.Value);
        }

        /// <summary>
        /// This table is filled by a field initializer when the module is constructed, so it is
        /// ready before GetPropertyMapping can be called. The collection initializer uses Add, so a
        /// repeated country key throws when the module is constructed. Keys are compared
        /// case-sensitively and without spaces, as in CostaRica and UnitedArabEmirates. Each entry
        /// passes eight constructor arguments: reference-typed slots hold null when a country sets
        /// nothing, and the two numeric slots hold numbers such as 24, 72, 30, 15 or -1. Several
        /// countries repeat identical argument lists, for example Bangladesh, Belgium and
        /// RussianFederation, so each copy has to be edited on its own.
        /// </summary>
        private readonly Dictionary<string, CountryDefaultSettings> _countriesDefaultsValues = new Dictionary<string, CountryDefaultSettings>
        {
            { "Argentina", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, null, null, 24, -1, FireModelDefinitions.CableDiameter138Value) },
            { "Austria", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageDE, null, null, FireModelDefinitions.FrameInstallationTypeValue, null, 72, -1, null) },
            { "Azerbaijan", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageTR, null, null, null, null, -1, -1, null) },
            { "Bangladesh", new CountryDefaultSettings(null, "AvenarCompactFirePanel", "AvenarModularFirePanel", FireModelDefinitions.WallInstallationTypeValue, FireModelDefinitions.StandardInstallationParameterValue, 30, 30, FireModelDefinitions.CableDiameter08Value) },
            { "Belarus", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageRU, null, null, null, null, -1, -1, null) },
            { "Belgium", new CountryDefaultSettings(null, "AvenarCompactFirePanel", "AvenarModularFirePanel", FireModelDefinitions.WallInstallationTypeValue, FireModelDefinitions.StandardInstallationParameterValue, 30, 30, FireModelDefinitions.CableDiameter08Value) },
            { "Bolivia", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, null, null, 24, -1, FireModelDefinitions.CableDiameter138Value) },
            { "Brazil", new CountryDefaultSettings(FireModelDefinitions.PanelLanguagePT, "AvenarCompactFirePanel", "AvenarModularFirePanel", FireModelDefinitions.WallInstallationTypeValue, FireModelDefinitions.StandardInstallationParameterValue, 24, 15, FireModelDefinitions.CableDiameter138Value) },
            { "Cambodia", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageAPR, null, null, null, null, -1, -1, null) },
            { "Cameroon", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageBE, null, null, null, null, -1, -1, null) },
            { "Chile", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, null, null, 24, -1, FireModelDefinitions.CableDiameter138Value) },
            { "Colombia", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, FireModelDefinitions.FrameInstallationTypeValue, null, 24, 15, FireModelDefinitions.CableDiameter138Value) },
            { "CostaRica", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, FireModelDefinitions.FrameInstallationTypeValue, null, 24, 15, FireModelDefinitions.CableDiameter138Value) },
            { "Croatia", new CountryDefaultSettings(null, null, null, null, null, -1, -1, FireModelDefinitions.CableDiameter1Value) },
            { "CzechRepublic", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageCZ, null, null, null, null, -1, -1, null) },
            { "Denmark", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageDK, null, null, null, null, -1, -1, null) },
            { "Ecuador", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, FireModelDefinitions.FrameInstallationTypeValue, null, 24, 15, FireModelDefinitions.CableDiameter138Value) },
            { "Germany", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageDE, null, null, FireModelDefinitions.FrameInstallationTypeValue, null, 72, -1, null) },
            { "GermanySTIE", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageDE, "AvenarCompactFirePanel", "AvenarModularFirePanel", FireModelDefinitions.FrameInstallationTypeValue, null, 72, -1, null) },
            { "Greece", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageGR, null, null, null, null, -1, -1, null) },
            { "Guatemala", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, FireModelDefinitions.FrameInstallationTypeValue, null, 24, 15, FireModelDefinitions.CableDiameter138Value) },
            { "HongKong", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageAPR, null, null, null, null, -1, -1, null) },
            { "Hungary", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageHU, null, null, null, null, -1, -1, null) },
            { "India", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageAPR, null, null, null, null, -1, -1, null) },
            { "Indonesia", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageAPR, null, null, null, null, -1, -1, null) },
            { "Italy", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageIT, null, null, null, null, -1, -1, null) },
            { "Kazakhstan", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageRU, null, null, null, null, -1, -1, null) },
            { "Luxemburg", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageBE, null, null, FireModelDefinitions.FrameInstallationTypeValue, null, -1, -1, null) },
            { "Malaysia", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageAPR, null, null, null, null, -1, -1, null) },
            { "Maldives", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageAPR, null, null, null, null, -1, -1, null) },
            { "Mexico", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, null, null, 24, -1, FireModelDefinitions.CableDiameter138Value) },
            { "Morocco", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageBE, null, null, null, null, -1, -1, null) },
            { "Myanmar", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageAPR, null, null, null, null, -1, -1, null) },
            { "Namibia", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageZA, null, null, null, null, -1, -1, null) },
            { "Netherlands", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageNL, null, null, null, null, -1, -1, null) },
            { "NetherlandsSTIE", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageDE, "AvenarCompactFirePanel", "AvenarModularFirePanel", FireModelDefinitions.FrameInstallationTypeValue, null, 72, -1, null) },
            { "Nicaragua", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, FireModelDefinitions.FrameInstallationTypeValue, null, 24, 15, FireModelDefinitions.CableDiameter138Value) },
            { "Panama", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, FireModelDefinitions.FrameInstallationTypeValue, null, 24, 15, FireModelDefinitions.CableDiameter138Value) },
            { "Paraguay", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, null, null, 24, -1, FireModelDefinitions.CableDiameter138Value) },
            { "Peru", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, null, null, 24, -1, FireModelDefinitions.CableDiameter138Value) },
            { "Philippines", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageAPR, null, null, null, null, -1, -1, null) },
            { "Poland", new CountryDefaultSettings(FireModelDefinitions.PanelLanguagePL, null, null, null, null, 72, -1, null) },
            { "Portugal", new CountryDefaultSettings(FireModelDefinitions.PanelLanguagePT, null, null, null, null, -1, -1, null) },
            { "Romania", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageRO, null, null, null, null, -1, -1, null) },
            { "RussianFederation", new CountryDefaultSettings(null, "AvenarCompactFirePanel", "AvenarModularFirePanel", FireModelDefinitions.WallInstallationTypeValue, FireModelDefinitions.StandardInstallationParameterValue, 30, 30, FireModelDefinitions.CableDiameter08Value) },
            { "Singapore", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageAPR, null, null, null, null, -1, -1, null) },
            { "Slovakia", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageSK, "AvenarCompactFirePanel", "AvenarModularFirePanel", FireModelDefinitions.WallInstallationTypeValue, FireModelDefinitions.StandardInstallationParameterValue, 30, 30, FireModelDefinitions.CableDiameter08Value) },
            { "SouthAfrica", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageZA, null, null, null, null, -1, -1, FireModelDefinitions.CableDiameter138Value) },
            { "Spain", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, null, null, -1, -1, FireModelDefinitions.CableDiameter138Value) },
            { "SriLanka", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageAPR, null, null, null, null, -1, -1, null) },
            { "Sweden", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageSE, null, null, null, null, -1, -1, null) },
            { "Switzerland", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageDE, null, null, FireModelDefinitions.FrameInstallationTypeValue, null, 72, -1, null) },
            { "SwitzerlandSTIE", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageDE, "AvenarCompactFirePanel", "AvenarModularFirePanel", FireModelDefinitions.FrameInstallationTypeValue, null, 72, -1, null) },
            { "Thailand", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageAPR, null, null, null, null, -1, -1, null) },
            { "Turkey", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageTR, null, null, null, null, -1, -1, null) },
            { "Ukraine", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageRU, "AvenarCompactFirePanel", "AvenarModularFirePanel", FireModelDefinitions.WallInstallationTypeValue, FireModelDefinitions.StandardInstallationParameterValue, 30, 30, FireModelDefinitions.CableDiameter08Value) },
            { "UnitedArabEmirates", new CountryDefaultSettings(null, null, null, null, null, -1, -1, FireModelDefinitions.CableDiameter138Value) },
            { "Uruguay", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, null, null, 24, -1, FireModelDefinitions.CableDiameter138Value) },
            { "Venezuela", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageES, null, null, FireModelDefinitions.FrameInstallationTypeValue, null, 24, 15, FireModelDefinitions.CableDiameter138Value) },
            { "Vietnam", new CountryDefaultSettings(FireModelDefinitions.PanelLanguageAPR, null, null, null, null, -1, -1, null) }
        };
    }
}
