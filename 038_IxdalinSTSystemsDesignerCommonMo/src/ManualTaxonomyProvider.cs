/*
 * Builds a fixed set of taxonomy entries. Each entry is a list of aspect and value identifiers
 * with display texts for every supported language, and most entries also get a priority. Entries
 * are built in order, and each new aspect copies display texts from an earlier entry that shares
 * its aspect or value identifier. When there is no such entry, it falls back to localized lookups
 * of prefixed keys. The returned dictionary is the provider's own field.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    public class ManualTaxonomyProvider : IManualTaxonomyProvider
    {
        private const string TaxonomyAspectIdPrefix = "TaxonomyAspectId";
        private const string TaxonomyValueIdPrefix = "TaxonomyValueId";
        private readonly ILanguageService _languageService;
        private readonly ILocalizationService _localizationService;

        /// <summary>
        /// Filled only by ManualTaxonomies and searched by GetNewTaxonomy, so while the list is
        /// being assembled it holds the entries built so far.
        /// </summary>
        private readonly Dictionary<string, TaxonomyItem> _items = new Dictionary<string, TaxonomyItem>();

        public ManualTaxonomyProvider(ILanguageService languageService, ILocalizationService localizationService)
        {
            this._languageService = languageService;
            this._localizationService = localizationService;
        }

        /// <summary>
        /// Uses Add with constant keys, so a second call on the same instance throws
        /// ArgumentException for a duplicate key. The returned dictionary is the internal field, so
        /// changes made by the caller affect this provider.
        /// </summary>
        public Dictionary<string, TaxonomyItem> ManualTaxonomies()
        {
            // The first two entries use the overload without a priority, so their Priority stays
            // at whatever TaxonomyItem sets by default.
            this._items.Add("_Battery24",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect { AspectId = "Category", ValueId = "PowerSupply" },
                    new TaxonomyAspect { AspectId = "TempCat", ValueId = "Batteries12V24" },
                }));
            // Its Category and PowerSupply aspect matches the first entry's aspect, so both
            // display dictionaries are copied from there instead of being looked up again.
            this._items.Add("_Battery40",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect { AspectId = "Category", ValueId = "PowerSupply" },
                    new TaxonomyAspect { AspectId = "TempCat", ValueId = "Batteries12V40" },
                }));
            // Type and Characteristics first appear here, so their aspect texts come from the
            // localization lookup, and later entries copy them from this one.
            this._items.Add("_NoBase",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect() { AspectId = "Category", ValueId = "Base" },
                    new TaxonomyAspect() { AspectId = "Type", ValueId = "BaseSounder" },
                    new TaxonomyAspect() { AspectId = "Characteristics", ValueId = "NoBaseSounder" },
                }, int.MaxValue));
            this._items.Add("_OPCExtension",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect() { AspectId = "Category", ValueId = "EthernetPorts" },
                    new TaxonomyAspect() { AspectId = "Characteristics", ValueId = "ForBuildingManagement" },
                    new TaxonomyAspect() { AspectId = "Type", ValueId = "OPCExtensionTypeDescription" }
                }, 100));
            this._items.Add("_FSIServerExtension",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect() { AspectId = "Category", ValueId = "EthernetPorts" },
                    new TaxonomyAspect() { AspectId = "Characteristics", ValueId = "ForBuildingManagement" },
                    new TaxonomyAspect() { AspectId = "Type", ValueId = "FSIServicesExtension" }
                }, 101));
            this._items.Add("_BacNetServerExtension",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect() { AspectId = "Category", ValueId = "EthernetPorts" },
                    new TaxonomyAspect() { AspectId = "Characteristics", ValueId = "ForBuildingManagement" },
                    new TaxonomyAspect() { AspectId = "Type", ValueId = "BacNetServicesExtension" }
                }, 102));
            this._items.Add("_VAExtension",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect() { AspectId = "Category", ValueId = "EthernetPorts" },
                    new TaxonomyAspect() { AspectId = "Characteristics", ValueId = "ForVoiceAlarmSystem" },
                    new TaxonomyAspect() { AspectId = "Type", ValueId = "VAExtensionTypeDescription" }
                }, 103));
            this._items.Add("_VAExtensionNetworkable",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect() { AspectId = "Category", ValueId = "EthernetPorts" },
                    new TaxonomyAspect() { AspectId = "Characteristics", ValueId = "ForVoiceAlarmSystem" },
                    new TaxonomyAspect() { AspectId = "Type", ValueId = "VAExtensionNetworkableTypeDescription" }
                }, 104));
            this._items.Add("_HierarchyPanelExtension",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect() { AspectId = "Category", ValueId = "EthernetPorts" },
                    new TaxonomyAspect() { AspectId = "Characteristics", ValueId = "HierarchyPanelExtension" },
                }, 105));
            this._items.Add("_RemoteServicesExtension",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect() { AspectId = "Category", ValueId = "EthernetPorts" },
                    new TaxonomyAspect() { AspectId = "Characteristics", ValueId = "RemoteServicesExtension" },
                }, 106));
            // Priorities are assigned as written, not in key order: this entry takes 20000, the
            // next 20010, and the two after it 20001 and 20002.
            this._items.Add("_FpeFireDamper",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect() { AspectId = "Notification", ValueId = "FireProtectionEquipment" },
                    new TaxonomyAspect() { AspectId = "Type", ValueId = "FpeFireDamper" },
                }, 20000));
            this._items.Add("_FpeFireDamperInput",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect() { AspectId = "Notification", ValueId = "FireProtectionEquipment" },
                    new TaxonomyAspect() { AspectId = "Type", ValueId = "FpeFireDamperInput" },
                }, 20010));
            this._items.Add("_FpeFireDoorAndDoorHolder",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect() { AspectId = "Notification", ValueId = "FireProtectionEquipment" },
                    new TaxonomyAspect() { AspectId = "Type", ValueId = "FpeFireDoorAndDoorHolder" },
                }, 20001));
            this._items.Add("_FpeOthers",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect() { AspectId = "Notification", ValueId = "FireProtectionEquipment" },
                    new TaxonomyAspect() { AspectId = "Type", ValueId = "FpeOthers" },
                }, 20002));
            this._items.Add("_FpoNone",
                this.GetNewTaxonomy(new[]
                {
                    new TaxonomyAspect() { AspectId = "Category", ValueId = "EthernetPorts" },
                    new TaxonomyAspect() { AspectId = "Characteristics", ValueId = "SecureNetworkGateway" },
                    new TaxonomyAspect() { AspectId = "Type", ValueId = "FpoOther" },
                }, 5001));
            return this._items;
        }

        /// <summary>
        /// Mutates each passed aspect by adding one display text per supported language to
        /// AspectDisplays and ValueDisplays, then appends the aspect to a new item. Only entries
        /// already in _items are searched, so aspects within the item being built do not share
        /// texts with each other.
        /// </summary>
        private TaxonomyItem GetNewTaxonomy(TaxonomyAspect[] taxonomyAspects)
        {
            var resultItem = new TaxonomyItem();

            foreach (var taxonomyAspect in taxonomyAspects)
            {
                // Matches on AspectId alone and takes the first hit across earlier entries in
                // insertion order.
                var existingAspect = this._items.Values
                    .SelectMany(t => t.Aspects)
                    .FirstOrDefault(a => a.AspectId == taxonomyAspect.AspectId);
                // Matches on ValueId alone, whatever the AspectId, so a value reused under a
                // different aspect still copies its display texts.
                var existingValue = this._items.Values
                    .SelectMany(t => t.Aspects)
                    .FirstOrDefault(a => a.ValueId == taxonomyAspect.ValueId);

                foreach (var language in _languageService.SupportedLanguages)
                {
                    // A copy is used only if the earlier aspect has that language. Otherwise the
                    // key is "TaxonomyAspectId" plus the AspectId, for example
                    // "TaxonomyAspectIdCategory", which the LocalizationService shown here returns
                    // unchanged when no text exists.
                    taxonomyAspect.AspectDisplays.Add(language.Key, existingAspect != null && existingAspect.AspectDisplays.ContainsKey(language.Key) 
                        ? existingAspect.AspectDisplays[language.Key] 
                        : _localizationService.GetValue(language.Key, TaxonomyAspectIdPrefix + taxonomyAspect.AspectId));
                    // The value text follows the same rule, with keys such as
                    // "TaxonomyValueIdPowerSupply". With LocalizationService, the first request
                    // for a language loads and caches that language's whole table.
                    taxonomyAspect.ValueDisplays.Add(language.Key, existingValue != null && existingValue.ValueDisplays.ContainsKey(language.Key) 
                        ? existingValue.ValueDisplays[language.Key] 
                        : _localizationService.GetValue(language.Key, TaxonomyValueIdPrefix + taxonomyAspect.ValueId));
                }

                resultItem.Aspects.Add(taxonomyAspect);
            }

            return resultItem;
        }

        /// <summary>
        /// Builds the item as above and then sets Priority, for example 100 for "_OPCExtension" or
        /// int.MaxValue for "_NoBase".
        /// </summary>
        private TaxonomyItem GetNewTaxonomy(TaxonomyAspect[] taxonomyAspect, int priority)
        {
            var result = this.GetNewTaxonomy(taxonomyAspect);
            result.Priority = priority;

            return result;
        }
    }
}
