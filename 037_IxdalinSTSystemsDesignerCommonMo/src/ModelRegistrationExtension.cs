/*
 * Registers model properties with an Autofac container and builds the objects behind them. Each
 * Register* method adds two kinds of registrations. One is a PropertyDefinition with its default
 * value, getter, setter and validation, kept once per lifetime scope. The other is a
 * PropertyTemplateDefinition that names the selector, mass-editor and projection keys used to
 * display the property. Several overloads take the property's type and default values from a
 * PropertyDefaultsDefinition registered by RegisterPropertyDefaults or
 * RegisterValidatedPropertyDefaults under the same id. That lookup runs when the property is
 * resolved, not when it is registered.
 */
using System;
using System.Linq;
using Autofac;
using Autofac.Builder;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

/// <summary>
/// Wrapper to keep all references and registrations of Plugins to the Model AddIn.
/// </summary>
public static class ModelRegistrationExtension
{
    /// <summary>
    /// Registers a factory delegate with one shared instance per lifetime scope, so every resolve
    /// within a scope gets the same object. The builder is returned so callers can chain further
    /// configuration such as As&lt;&gt;().
    /// </summary>
    public static IRegistrationBuilder<T, SimpleActivatorData, SingleRegistrationStyle> Add<T>(
        this ContainerBuilder builder, Func<IComponentContext, T> @delegate)
    {
        return builder.Register(@delegate).InstancePerLifetimeScope();
    }

    /// <summary>
    /// Does the same as Add, but for a type whose constructor dependencies Autofac supplies by
    /// reflection.
    /// </summary>
    public static IRegistrationBuilder<TImplementer, ConcreteReflectionActivatorData, SingleRegistrationStyle>
        AddType<TImplementer>(
            this ContainerBuilder builder)
    {
        return builder.RegisterType<TImplementer>().InstancePerLifetimeScope();
    }

    // Property registration extensions

    public static PropertyDefinition SimpleProperty<T>(this IComponentContext c, string id, T defaultValue = default)
    {
        // The id also serves as the display-name key, so the shown name is whatever the
        // localization service holds for that id.
        var displayNameProvider = new DisplayNameProvider(c.Resolve<ILocalizationService>(), c.Resolve<ILanguageService>(), id);
        // Sets only the default, getter and setter, with no Persistency or Initializer, unlike
        // UserProperty.
        return new PropertyDefinition(id, typeof(T), c.Resolve<IPropertyScopeRegistry>(), displayNameProvider)
        {
            DefaultValueProvider = new DefaultValueProvider(defaultValue),
            Getter = c.Resolve<DefaultPropertyGetter>(),
            Setter = c.Resolve<DefaultPropertySetter>()
        };
    }

    /// <summary>
    /// Builds a bare definition with no default provider, getter, setter, persistency or
    /// initializer; callers must attach any behaviour they need.
    /// </summary>
    public static PropertyDefinition EmptyProperty<T>(this IComponentContext c, string id)
    {
        var displayNameProvider = new DisplayNameProvider(c.Resolve<ILocalizationService>(), c.Resolve<ILanguageService>(), id);
        return new PropertyDefinition(id, typeof(T), c.Resolve<IPropertyScopeRegistry>(), displayNameProvider);
    }

    public static PropertyDefinition UserProperty<T>(this IComponentContext c, string id, T defaultValue)
    {
        // Wraps the literal default in a DefaultValueProvider and funnels into the Type-based
        // UserProperty through UserPropertyWithDefaultProvider.
        return UserPropertyWithDefaultProvider<T>(c, id, new DefaultValueProvider(defaultValue));
    }

    /// <summary>
    /// Lets callers supply any IDefaultValueProvider, for example a named one resolved from the
    /// container, instead of a fixed value.
    /// </summary>
    public static PropertyDefinition UserPropertyWithDefaultValueProvider<T>(
        this IComponentContext c, string id, IDefaultValueProvider defaultValueProvider)
    {
        return UserPropertyWithDefaultProvider<T>(c, id, defaultValueProvider);
    }

    public static PropertyDefinition UserProperty<T>(this IComponentContext c, string id)
    {
        // Passes a null default provider, so the definition carries no default value provider at
        // all.
        return UserPropertyWithDefaultProvider<T>(c, id, null);
    }

    public static PropertyDefinition UserPropertyWithType(this IComponentContext c, string id, Type t)
    {
        // Used when the property type is only known at run time, such as a type read from
        // configuration; the default provider is again null.
        return UserProperty(c, id, t, null);
    }

    /// <summary>
    /// All UserProperty variants end here or in the displayName overload below, where the full set
    /// of default getter, setter, persistency and initializer is resolved from the current context.
    /// </summary>
    public static PropertyDefinition UserProperty(
        this IComponentContext c, string id, Type t, IDefaultValueProvider defaultValueProvider)
    {
        // The property id doubles as the localization key for its display name.
        var displayNameProvider = new DisplayNameProvider(c.Resolve<ILocalizationService>(), c.Resolve<ILanguageService>(), id);
        return new PropertyDefinition(id, t, c.Resolve<IPropertyScopeRegistry>(), displayNameProvider)
        {
            DefaultValueProvider = defaultValueProvider,
            Getter = c.Resolve<DefaultPropertyGetter>(),
            Setter = c.Resolve<DefaultPropertySetter>(),
            Persistency = c.Resolve<DefaultPropertyPersistency>(),
            Initializer = c.Resolve<DefaultPropertyInitializer>()
        };
    }

    /// <summary>
    /// Keeps the id as the property identity but uses displayName as the localization key for the
    /// shown name. This lets two properties share one label, or one property show a label that
    /// differs from its id.
    /// </summary>
    public static PropertyDefinition UserProperty(
        this IComponentContext c, string id, Type t, IDefaultValueProvider defaultValueProvider, string displayName)
    {
        var displayNameProvider = new DisplayNameProvider(c.Resolve<ILocalizationService>(), c.Resolve<ILanguageService>(), displayName);
        return new PropertyDefinition(id, t, c.Resolve<IPropertyScopeRegistry>(), displayNameProvider)
        {
            DefaultValueProvider = defaultValueProvider,
            Getter = c.Resolve<DefaultPropertyGetter>(),
            Setter = c.Resolve<DefaultPropertySetter>(),
            Persistency = c.Resolve<DefaultPropertyPersistency>(),
            Initializer = c.Resolve<DefaultPropertyInitializer>()
        };
    }

    /// <summary>
    /// The generic form converts T to a Type and delegates, so UserProperty&lt;int&gt;(c, "Count",
    /// 5) becomes UserProperty(c, "Count", typeof(int), provider for 5).
    /// </summary>
    public static PropertyDefinition UserPropertyWithDefaultProvider<T>(this IComponentContext c, string id, IDefaultValueProvider defaultValueProvider)
    {
        return UserProperty(c, id, typeof(T), defaultValueProvider);
    }

    /// <summary>
    /// Pairs a SimpleProperty, with no persistency or initializer, with a template that only
    /// displays the value. The tooltip is passed through as given, with no resource lookup.
    /// </summary>
    public static void RegisterPropertyWithReadonlyTemplate<T>(this ContainerBuilder builder, string id, T defaultValue, string location = "LocationFullLine", string tooltip = null)
    {
        builder.Register(s => SimpleProperty(s, id, defaultValue)).InstancePerLifetimeScope();
        // The template registration has no lifetime modifier, so Autofac's default applies and
        // each resolve builds a new template.
        builder.Register(s =>
                new PropertyTemplateDefinition(
                        id,
                        "SelectorDisplayValue",
                        location,
                        "MassEditorDisplayValue",
                        tooltip:tooltip)
                    .WithProjection("ProjectionReadOnlyProperty"));
    }

    /// <summary>
    /// Builds a string-typed drop-down whose choices are the literal values array, handled by the
    /// resolved T. If no values are passed, the params array is empty rather than null.
    /// </summary>
    public static void RegisterPropertyWithDropDown<T>(this ContainerBuilder builder, string id, string defaultValue, string location, params string[] values)
        where T : IPossibleValuesHandler
    {
        // The property is string-typed regardless of T; T only supplies the possible-values
        // handler.
        builder.Register(s => UserProperty<string>(s, id, defaultValue)).InstancePerLifetimeScope();
        builder.Register(s => new PropertyTemplateDefinition(id, "SelectorDropDownEditor", location,
                    "MassEditorDropDownEditor", "OutputDisplayLocalizedValue", new PossibleValuesStorage(s.Resolve<T>(), values))
                .WithProjection("ProjectionDropDownEditor"));
    }
    /// <summary>
    /// Takes the property type and its choices from the PropertyDefaultsDefinition whose
    /// NamedMetadata name equals id. The default comes from the named "OptionsDefaultsProvider".
    /// </summary>
    public static void RegisterPropertyWithDropDown<T>(this ContainerBuilder builder, string id, string location, int width = 140)
        where T : IPossibleValuesHandler
    {
        // First throws InvalidOperationException when no defaults definition carries this id, so a
        // matching RegisterPropertyDefaults call is required before this property can be resolved.
        // Wrapping each definition in Lazy means only the matched one gets built.
        builder.Register(s => UserProperty(s, id, s.Resolve<System.Collections.Generic.IEnumerable<Lazy<PropertyDefaultsDefinition, Ixdalin.ST.SystemsDesigner.Foundation.NamedMetadata>>>().First(item => item.Metadata.Name == id).Value.Type, s.ResolveNamed<IDefaultValueProvider>("OptionsDefaultsProvider")))
            .InstancePerLifetimeScope();
        // Runs the same lookup a second time for the choices, keeping only each possible value's
        // Value. The width is given to the projection and defaults to 140.
        builder.Register(s => new PropertyTemplateDefinition(
                id, 
                "SelectorDropDownEditor", 
                location,
                "MassEditorDropDownEditor", 
                "OutputDisplayLocalizedValue", 
                new PossibleValuesStorage(s.Resolve<T>(), s.Resolve<System.Collections.Generic.IEnumerable<Lazy<PropertyDefaultsDefinition, NamedMetadata>>>().First(item => item.Metadata.Name == id).Value.PossibleValues.Select(pv => pv.Value).ToArray())).WithProjection("ProjectionDropDownEditor", width));
    }

    /// <summary>
    /// Shows the property as a check box whose possible values are exactly true and false. Type and
    /// default come from the defaults definition registered under id, as in the drop-down overload
    /// above.
    /// </summary>
    public static void RegisterPropertyWithCheckBox<T>(this ContainerBuilder builder, string id, string location, int width = 140)
        where T : IPossibleValuesHandler
    {
        // Throws at resolve time if no PropertyDefaultsDefinition with metadata name id exists.
        builder.Register(s => UserProperty(s, id, s.Resolve<System.Collections.Generic.IEnumerable<Lazy<PropertyDefaultsDefinition, Ixdalin.ST.SystemsDesigner.Foundation.NamedMetadata>>>().First(item => item.Metadata.Name == id).Value.Type, s.ResolveNamed<IDefaultValueProvider>("OptionsDefaultsProvider"))).InstancePerLifetimeScope();
        builder.Register(s =>
                new PropertyTemplateDefinition(
                        id,
                        "SelectorCheckBoxEditor",
                        location,
                        "MassEditorCheckBoxEditor",
                        "OutputDisplayLocalizedValue",
                        // ReSharper disable once UseObjectOrCollectionInitializer
                        new PossibleValuesStorage(s.Resolve<T>(), true, false))
                    .WithProjection("ProjectionCheckBoxEditor", width));
    }

    /// <summary>
    /// Same as RegisterPropertyWithCheckBox, but adds a rule string to the template.
    /// </summary>
    public static void RegisterPropertyWithCheckBoxWithRule<T>(this ContainerBuilder builder, string id, string rule, string location, int width = 140)
        where T : IPossibleValuesHandler
    {
        builder.Register(s => UserProperty(s, id, s.Resolve<System.Collections.Generic.IEnumerable<Lazy<PropertyDefaultsDefinition, Ixdalin.ST.SystemsDesigner.Foundation.NamedMetadata>>>().First(item => item.Metadata.Name == id).Value.Type, s.ResolveNamed<IDefaultValueProvider>("OptionsDefaultsProvider"))).InstancePerLifetimeScope();
        // The object initializer sets Rule on the new template before WithProjection runs, so the
        // template that gets projected already carries the rule.
        builder.Register(s =>
                new PropertyTemplateDefinition(
                        id,
                        "SelectorCheckBoxEditor",
                        location,
                        "MassEditorCheckBoxEditor",
                        "OutputDisplayLocalizedValue",
                        // ReSharper disable once UseObjectOrCollectionInitializer
                        new PossibleValuesStorage(s.Resolve<T>(), true, false))
                    {Rule = rule}
                    .WithProjection("ProjectionCheckBoxEditor", width));
    }

    /// <summary>
    /// Takes the default from the bool argument, wrapped in DefaultPropertyValueProvider, rather
    /// than from "OptionsDefaultsProvider". The property type still comes from the registered
    /// defaults definition.
    /// </summary>
    public static void RegisterPropertyWithCheckBoxWithRuleWithDefaultValueProvider<T>(this ContainerBuilder builder, string id, string rule, string location, bool defaultValue, int width = 140)
        where T : IPossibleValuesHandler
    {
        builder.Register(s => UserProperty(s, id, s.Resolve<System.Collections.Generic.IEnumerable<Lazy<PropertyDefaultsDefinition, Ixdalin.ST.SystemsDesigner.Foundation.NamedMetadata>>>().First(item => item.Metadata.Name == id).Value.Type, new DefaultPropertyValueProvider(defaultValue))).InstancePerLifetimeScope();
        builder.Register(s =>
                new PropertyTemplateDefinition(
                        id,
                        "SelectorCheckBoxEditor",
                        location,
                        "MassEditorCheckBoxEditor",
                        "OutputDisplayLocalizedValue",
                        // ReSharper disable once UseObjectOrCollectionInitializer
                        new PossibleValuesStorage(s.Resolve<T>(), true, false))
                { Rule = rule }
                .WithProjection("ProjectionCheckBoxEditor", width));
    }

    /// <summary>
    /// Displays a numeric value read-only. When center is true, the centred selector variant is
    /// used, and the projection width is fixed at 200.
    /// </summary>
    public static void RegisterReadonlyNumericProperty<T>(this ContainerBuilder builder, string id, T defaultValue, string location = "LocationFullLine", bool center = false)
    {
        // Built from SimpleProperty, so the property has no persistency or initializer, and
        // AsReadOnly is applied on top.
        builder.Register(s => SimpleProperty(s, id, defaultValue).AsReadOnly()).InstancePerLifetimeScope();
        builder.Register(s =>
                new PropertyTemplateDefinition(
                        id,
                        center ? "SelectorDisplayNumericValueCenter" : "SelectorDisplayNumericValue",
                        location,
                        "MassEditorDisplayValue")
                    .WithProjection("ProjectionReadOnlyProperty", 200));
    }

    /// <summary>
    /// Adds range validation through the container's named "ModelRangeProvider" and picks the
    /// editor template from the runtime type of defaultValue.
    /// </summary>
    public static void RegisterRangedProperty<T>(this ContainerBuilder builder, string id, T defaultValue, string location = "LocationFullLine")
    {
        builder.Register(s => UserProperty(s, id, defaultValue).WithValidator(new RangeValidationPropertyHandler(s.ResolveNamed<IPropertyValuesRangeProvider>("ModelRangeProvider"))))
               .InstancePerLifetimeScope();
        // Only a decimal default selects the real-number editor; int, double or any other type, as
        // well as a null default, falls to the integer editor. For example, 1.5m gives
        // SelectorRealNumberEditor with ProjectionDecimalEditor at width 140, while 5 gives
        // SelectorNumericEditor with ProjectionIntegerEditor.
        switch (defaultValue)
        {
            case decimal _:
                RegisterRealNumberEditorTemplate(builder, id, location);
                break;
            default:
                RegisterNumericEditorTemplate(builder, id, location);
                break;
        }
    }
    /// <summary>
    /// Shortcut that uses DefaultPropertyPersistency as the persistency type.
    /// </summary>
    public static void RegisterRangedPropertyWithDefaultPropertyValueProvider<T>(this ContainerBuilder builder, string id, T defaultValue, string location = "LocationFullLine")
    {
        RegisterRangedPropertyWithDefaultPropertyValueProvider<T, DefaultPropertyPersistency>(builder, id, defaultValue, location);
    }
    /// <summary>
    /// Uses DefaultPropertyValueProvider for the default and passes a TPropertyPersistency resolved
    /// from the same context to WithPersistency, so TPropertyPersistency must be registered in the
    /// container.
    /// </summary>
    public static void RegisterRangedPropertyWithDefaultPropertyValueProvider<T, TPropertyPersistency>(this ContainerBuilder builder, string id, T defaultValue, string location = "LocationFullLine")
        where TPropertyPersistency : IPropertyPersistency
    {
        builder.Register(s => UserPropertyWithDefaultValueProvider<T>(s, id, new DefaultPropertyValueProvider(defaultValue)).WithValidator(new RangeValidationPropertyHandler(s.ResolveNamed<IPropertyValuesRangeProvider>("ModelRangeProvider"))).WithPersistency(s.Resolve<TPropertyPersistency>()))
            .InstancePerLifetimeScope();
        // Chooses the editor template with the same decimal-versus-other rule as
        // RegisterRangedProperty.
        switch (defaultValue)
        {
            case decimal _:
                RegisterRealNumberEditorTemplate(builder, id, location);
                break;
            default:
                RegisterNumericEditorTemplate(builder, id, location);
                break;
        }
    }

    /// <summary>
    /// Integer editor template with no possible-values storage and no tooltip, always at the
    /// projection's own default width.
    /// </summary>
    public static void RegisterNumericEditorTemplate(this ContainerBuilder builder, string id, string location = "LocationFullLine")
    {
        builder.Register(s => new PropertyTemplateDefinition(id, "SelectorNumericEditor", location, "MassEditorNumericEditor", "MassEditorDisplayValue", null).WithProjection("ProjectionIntegerEditor"));
    }

    /// <summary>
    /// The range comes from the explicit min and max bounds rather than from the container's named
    /// range provider. The integer editor is used for every T.
    /// </summary>
    public static void RegisterNumericProperty<T>(
        this ContainerBuilder builder, string id, T defaultValue, int? min, int? max, string location = "LocationFullLine")
    {
        builder.Register(s => UserProperty(s, id, defaultValue)
            .WithValidator(new RangeValidationPropertyHandler(new ExplicitPropertyValuesModelRangeProvider(min, max)))
        ).InstancePerLifetimeScope();
        RegisterNumericEditorTemplate(builder, id, location);
    }

    /// <summary>
    /// Like the generic overload, but the property type and default come from the defaults
    /// definition registered under id. The lookup throws at resolve time if that definition is
    /// absent.
    /// </summary>
    public static void RegisterNumericProperty(
        this ContainerBuilder builder, string id, int? min, int? max, string location = "LocationFullLine")
    {
        builder.Register(s => UserProperty(s, id, s.Resolve<System.Collections.Generic.IEnumerable<Lazy<PropertyDefaultsDefinition, Ixdalin.ST.SystemsDesigner.Foundation.NamedMetadata>>>().First(item => item.Metadata.Name == id).Value.Type, s.ResolveNamed<IDefaultValueProvider>("OptionsDefaultsProvider"))
                    .WithValidator(new RangeValidationPropertyHandler(new ExplicitPropertyValuesModelRangeProvider(min, max)))
            ).InstancePerLifetimeScope();
        RegisterNumericEditorTemplate(builder, id, location);
    }

    /// <summary>
    /// The tooltip argument is a resource key, not display text, and is looked up through
    /// FromResources when the template is resolved. A null key gives a null tooltip.
    /// </summary>
    public static void RegisterRealNumberEditorTemplate(this ContainerBuilder builder, string id, string location = "LocationFullLine", int width = 140, string tooltip = null)
    {
        builder.Register(s => new PropertyTemplateDefinition(id, "SelectorRealNumberEditor", location, "MassEditorRealNumberEditor", "MassEditorDisplayValue", null,
                tooltip != null ? FromResources(s, tooltip) : null).WithProjection("ProjectionDecimalEditor", width));
    }

    /// <summary>
    /// Registers the per-id defaults that the drop-down, check-box and numeric overloads look up by
    /// metadata name. SingleInstance keeps one definition for the whole container.
    /// </summary>
    public static void RegisterPropertyDefaults(
        this ContainerBuilder builder, string id, string template, string location, object defaultValue, string displayName, params object[] values)
    {
        // A StaticValuesProvider is created only when at least one value is passed. For example,
        // values "A" and "B" give a provider with two entries, while no values gives a null
        // provider.
        builder.Register(s => new PropertyDefaultsDefinition(
            s.Resolve<ILocalizationService>(), s.Resolve<ILanguageService>(), s.Resolve<IPropertyDefaultsStorage>(), id, template, location, defaultValue,
            values != null && values.Length > 0 ? new StaticValuesProvider(s.Resolve<ILocalizationService>(), s.Resolve<ILanguageService>(), values) : null, displayName))
            // ReSharper disable once RedundantNameQualifier
            .WithMetadata<NamedMetadata>(m => m.For(i => i.Name, id))
            .SingleInstance();
    }

    /// <summary>
    /// Builds the same definition as RegisterPropertyDefaults without registering it, so it carries
    /// no metadata and the name lookups elsewhere cannot find it.
    /// </summary>
    public static PropertyDefaultsDefinition PropertyDefaults(
        this IComponentContext s, string id, string template, string location, object defaultValue, string displayName, params object[] values)
    {
        return new PropertyDefaultsDefinition(
            s.Resolve<ILocalizationService>(), s.Resolve<ILanguageService>(), s.Resolve<IPropertyDefaultsStorage>(), id, template, location, defaultValue,
            values != null && values.Length > 0 ? new StaticValuesProvider(s.Resolve<ILocalizationService>(), s.Resolve<ILanguageService>(), values) : null, displayName);
    }

    /// <summary>
    /// Registers a validated defaults definition whose values are checked against the optional
    /// decimal limits.
    /// </summary>
    public static void RegisterValidatedPropertyDefaults(
        this ContainerBuilder builder, string id, string template, string location, object defaultValue, decimal? minLimit, decimal? maxLimit,
        string displayName = null)
    {
        // Registering As<PropertyDefaultsDefinition> with the same Name metadata lets the lookups
        // in this class find validated definitions exactly like plain ones.
        builder.Register(s => new ValidatedPropertyDefaultsDefinition(
                s.Resolve<ILocalizationService>(), s.Resolve<ILanguageService>(), s.Resolve<IPropertyDefaultsStorage>(), id, template, location, defaultValue,
                new StaticRangeValuesValidator(minLimit, maxLimit), displayName))
            // ReSharper disable once RedundantNameQualifier
            .As<PropertyDefaultsDefinition>().WithMetadata<NamedMetadata>(m => m.For(i => i.Name, id))
            .SingleInstance();
    }

    /// <summary>
    /// Builds the validated definition without registering it or giving it metadata.
    /// </summary>
    public static ValidatedPropertyDefaultsDefinition ValidatedPropertyDefaults(this IComponentContext s,
        string id, string template, string location, object defaultValue, decimal? minLimit, decimal? maxLimit, string displayName = null)
    {
        return new ValidatedPropertyDefaultsDefinition(
            s.Resolve<ILocalizationService>(), s.Resolve<ILanguageService>(), s.Resolve<IPropertyDefaultsStorage>(), id, template, location, defaultValue,
            new StaticRangeValuesValidator(minLimit, maxLimit), displayName);
    }

    public static string FromResources(this IComponentContext s, string id)
    {
        // Reads the localized string for the key through the localization service's indexer. The
        // result depends on the language active when the lookup runs.
        return s.Resolve<ILocalizationService>()[id];
    }
}
