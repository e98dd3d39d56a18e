using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Tests
{
    public class PropertyRulesTests
    {
        private static IContainer BuildOptionsContainer(Action<ContainerBuilder> register)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Foundation.Imp.Module());
            var texts = new TestTexts();
            builder.RegisterInstance(texts).As<ILocalizationService>().As<ILanguageService>();
            builder.RegisterType<MainPropertyDefaultsStorage>().As<IPropertyDefaultsStorage>().SingleInstance();
            register(builder);
            return builder.Build();
        }

        [Fact]
        public void AnOptionIsKeptInItsRangeAndStoredInTheUserPreferences()
        {
            using (var container = BuildOptionsContainer(b => b.RegisterValidatedPropertyDefaults("LoopCount", "OptionsNumeric", "OptionsLocationFullLine", 10, 1m, 20m)))
            {
                container.Resolve<IUserPreferences>().ClearAll();
                var option = container.Resolve<IEnumerable<Lazy<PropertyDefaultsDefinition, NamedMetadata>>>().Single(o => o.Metadata.Name == "LoopCount").Value;
                Assert.Equal(10, option.Value);

                option.Value = 50;

                Assert.Equal(20, Convert.ToInt32(option.Value));
            }

            using (var container = BuildOptionsContainer(b => b.RegisterValidatedPropertyDefaults("LoopCount", "OptionsNumeric", "OptionsLocationFullLine", 10, 1m, 20m)))
            {
                var option = container.Resolve<PropertyDefaultsDefinition>();
                Assert.Equal(20, Convert.ToInt32(option.Value));
                container.Resolve<IUserPreferences>().ClearAll();
            }
        }

        [Fact]
        public void ACountryDependentOptionIsShownOnlyForItsCountries()
        {
            using (var container = BuildOptionsContainer(b => { }))
            {
                container.Resolve<IUserPreferences>().ClearAll();
                var country = container.PropertyDefaults("ProjectCountry", "OptionsDropDown", "OptionsLocationFullLine", "France", null, "France", "Germany");
                var norm = new CountryDependentDefaultPropertyDefinition(
                    container.Resolve<ILocalizationService>(), container.Resolve<ILanguageService>(), container.Resolve<IPropertyDefaultsStorage>(),
                    "Vde0833Norm", "OptionsSlimCheckBoxTemplate", "OptionsLocationFullLine", true, null, null, country, new List<string> { "Germany" });
                Assert.False(norm.Visible);
                Assert.Equal(new object[] { "France", "Germany" }, country.PossibleValues.Select(v => v.Value));

                country.Value = "Germany";

                Assert.True(norm.Visible);
                container.Resolve<IUserPreferences>().ClearAll();
            }
        }

        [Fact]
        public void ARangedValueIsBroughtToTheNearestLimitInItsOwnType()
        {
            var validator = new RangeValidationPropertyHandler(new ExplicitPropertyValuesModelRangeProvider(1, 10));
            object tooHigh = 15;
            object inRange = 5m;
            object text = "15";

            Assert.False(validator.ValidateValue(null, null, ref tooHigh));
            Assert.True(validator.ValidateValue(null, null, ref inRange));
            Assert.True(validator.ValidateValue(null, null, ref text));

            Assert.Equal(10, tooHigh);
            Assert.Equal(5m, inRange);
            Assert.Equal("15", text);
        }

        [Fact]
        public void ADefinitionTakesEveryPartTheImplementationOffersAndReadOnlyDropsTheWrites()
        {
            var definition = new PropertyDefinition("Count", typeof(int), null, null)
                .WithPersistency(new DefaultPropertyPersistency(null))
                .WithImplementations(new CountParts());

            Assert.IsType<CountParts>(definition.Getter);
            Assert.IsType<CountParts>(definition.Setter);
            Assert.IsType<CountParts>(definition.Validator);
            Assert.Null(definition.Initializer);
            Assert.False(definition.IsReadOnly);

            definition.AsReadOnly();

            Assert.True(definition.IsReadOnly);
            Assert.Null(definition.Persistency);
            Assert.IsType<CountParts>(definition.Getter);
        }

        [Fact]
        public void PossibleValuesComeFromTheStoredValuesThroughTheHandler()
        {
            var texts = new TestTexts();
            var storage = new PossibleValuesStorage(new PossibleBooleanValuesHandler(texts, texts), true, false);

            var values = storage.GetPossibleValues(null, null).ToList();

            Assert.Equal(new object[] { true, false }, values.Select(v => v.Value));
            Assert.Equal(new[] { "[en]True", "[en]False" }, values.Select(v => v.DisplayNameProvider.GetDisplayName("en")));
            Assert.All(values, v => Assert.True(v.IsEnabled));
        }

        [Fact]
        public void GridValuesSortByTheirOwnOrderAndShowInTheLanguageCulture()
        {
            var definition = new PropertyDefinition("Current", typeof(decimal), null, null);

            Assert.True(definition.Comparer.Compare(definition, "en", 10m, 9m) > 0);
            Assert.True(definition.Comparer.Compare(definition, "en", null, 1m) < 0);
            Assert.Equal(0, definition.Comparer.Compare(definition, "en", null, null));
            Assert.True(definition.Comparer.Compare(definition, "en", "10", 9m) < 0);
            Assert.Equal("1,5", definition.Formatter.GetString(definition, "de", 1.5m));
            Assert.Equal("1.5", definition.Formatter.GetString(definition, "en", 1.5m));
            Assert.Equal(string.Empty, definition.Formatter.GetString(definition, "en", null));
        }

        private class CountParts : IPropertyGetter, IPropertySetter, IPropertyValidator
        {
            public object GetValue(Node node, PropertyDefinition propertyDefinition) => 1;

            public bool SetValue(Node node, PropertyDefinition propertyDefinition, object newValue) => false;

            public void Undo(RuntimeChangeProperty change, object valueToSet, bool undo, PropertyDefinition propertyDefinition)
            {
            }

            public bool ValidateValue(Node node, PropertyDefinition propertyDefinition, ref object value) => true;
        }
    }
}
