/*
 * Decides whether a named rule applies to a country. A rule keeps its country list only when it
 * has no default setting or its named default evaluates to true. Otherwise it gets an empty list
 * and fails for every country.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    public class LocalizedRules : ILocalizedRules
    {
        private readonly IRuntime _runtime;
        private readonly Dictionary<string, List<string>> _rules;

        public LocalizedRules(IEnumerable<Lazy<LocalizedRule, OrderedMetadata>> rules,
            IEnumerable<Lazy<PropertyDefaultsDefinition, NamedMetadata>> defaults, IRuntime runtime)
        {
            ArgumentChecker.ThrowIfNullFast(rules);
            this._runtime = runtime;
            this._rules = new Dictionary<string, List<string>>();
            rules.Select(l => l.Value).ForEach(r =>
            {
                Lazy<PropertyDefaultsDefinition, NamedMetadata> defaultSetting =
                    defaults.FirstOrDefault(d => d.Metadata.Name == r.DefaultSetting);
                // A DefaultSetting that names no known default counts as not in use.
                Boolean isDefaultInUse = r.DefaultSetting == null ||
                                         (defaultSetting != null && (bool)defaultSetting.Value.Value);

                // Add throws ArgumentException if two rules share a name.
                this._rules.Add(r.Name, isDefaultInUse ? r.Countries : new List<string>());
            });
        }

        public bool IsValid(string rule)
        {
            string country = this._runtime.Root?.PropertyBag.GetProperty<string>("ProjectCountry");
            return IsValid(rule, country);
        }

        public bool IsValid(string rule, string country)
        {
            // Null or unregistered rule names pass. A registered rule passes only when its list
            // contains the country, so a null country from a missing Root fails unless the list
            // holds null.
            return rule == null || !this._rules.ContainsKey(rule) || this._rules[rule].Contains(country);
        }
    }
}
