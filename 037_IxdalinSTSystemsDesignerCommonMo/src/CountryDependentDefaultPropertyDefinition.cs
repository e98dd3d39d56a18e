/*
 * Shows or hides this default depending on whether another default definition, the project
 * country, currently holds one of the listed countries. The constructor subscribes to that
 * definition's PropertyChanged and recomputes Visible whenever its Value changes. It also computes
 * Visible once at construction, so the initial state matches the current country.
 */
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model;

public class CountryDependentDefaultPropertyDefinition : PropertyDefaultsDefinition
{
    private readonly PropertyDefaultsDefinition _projectCountryDefault;
    private readonly List<string> _availableCountries;

    public CountryDependentDefaultPropertyDefinition(
        ILocalizationService localizationService,
        ILanguageService languageService,
        IPropertyDefaultsStorage storage,
        string id,
        string optionsTemplate,
        string optionsLocation,
        object defaultValue,
        IStaticValuesProvider valuesProvider,
        string displayName,
        PropertyDefaultsDefinition projectCountryDefault,
        List<string> availableCountries)
        : base(
            localizationService,
            languageService,
            storage,
            id,
            optionsTemplate,
            optionsLocation,
            defaultValue,
            valuesProvider,
            displayName)
    {
        ArgumentChecker.ThrowIfNullFast(projectCountryDefault);
        ArgumentChecker.ThrowIfNullFast(availableCountries);
        _projectCountryDefault = projectCountryDefault;
        _availableCountries = availableCountries;
        // Only changes of Value matter here; other property notifications raised by the country
        // definition are ignored.
        _projectCountryDefault.PropertyChanged += (sender, args) =>
        {
            if (args.PropertyName == nameof(Value))
            {
                UpdateVisibility();
            }
        };
        UpdateVisibility();
    }

    private void UpdateVisibility()
    {
        // The cast expects the country value to be a string or null; a null country is visible
        // only if the list itself contains null.
        var newValue = (string)_projectCountryDefault.Value;
        Visible = _availableCountries.Contains(newValue);
    }
}
