/*
 * Builds a fixed set of four projection templates for panels, batteries, loops and auxiliary power
 * sources, and exposes them through Templates. Each template has an Id from ProjectionTemplates,
 * an ordered list of property names as columns, and filter entries that pair a property name with
 * a list of values. The loop and auxiliary power templates also group by the modules-to-panel
 * taxonomy type. After construction, each template's Name is set from the localization service
 * using its Id as the key, so display names come from resources rather than from this file.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    using System;
    using System.Collections.Generic;
    using Ixdalin.ST.SystemsDesigner.Common.Model;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// The set is built once per instance in the constructor, and nothing here adds or removes
    /// templates afterwards.
    /// </summary>
    internal class ProjectionTemplateProvider : IProjectionTemplateProvider
    {
        /// <summary>
        /// Holds the templates in the order they are listed, which is also the order Templates
        /// yields them.
        /// </summary>
        private ProjectionTemplate[] _templates;

        public ProjectionTemplateProvider(ILocalizationService localizationService)
        {
            // Column entries are property names: "GivenName", "CTN" and "Count" are plain strings,
            // and the rest come from FireModelDefinitions. Three templates filter on a property
            // paired with an empty string; the auxiliary power template filters on FourWireDevice
            // paired with false.
            _templates = new[]
            {
                new ProjectionTemplate
                {
                    // The Id is also the localization key for Name, so changing an Id also changes
                    // which localized text becomes the template's name.
                    Id = ProjectionTemplates.PanelParameters,
                    Columns = new[]
                    {
                        "GivenName",
                        FireModelDefinitions.PanelTypeProperty,
                        FireModelDefinitions.InstallationTypeProperty,
                        FireModelDefinitions.InstallationParametersProperty,
                        FireModelDefinitions.RedundantPanelProperty,
                        FireModelDefinitions.DetectionPointsProperty,
                        FireModelDefinitions.PanelModulesProperty,
                        FireModelDefinitions.PanelModulesForFutureProperty,
                        FireModelDefinitions.PremiumLicenseProperty,
                        FireModelDefinitions.IndividualControlProperty
                    },
                    Filters = new[]
                    {
                        new Tuple<string, object[]>(FireModelDefinitions.RedundantPanelProperty, new object[] { string.Empty })
                    }
                },
                new ProjectionTemplate
                {
                    Id = ProjectionTemplates.BatteryParameters,
                    Columns = new[]
                    {
                        "GivenName",
                        FireModelDefinitions.BatterySizeProperty,
                        FireModelDefinitions.BatteryCapacityProperty,
                        FireModelDefinitions.StandbyTimeProperty,
                        FireModelDefinitions.AlarmTimeProperty,
                        FireModelDefinitions.TotalStandbyCurrentProperty,
                        FireModelDefinitions.TotalAlarmCurrentProperty,
                        FireModelDefinitions.BatteryBufferProperty,
                        FireModelDefinitions.TotalBatteryBackupCapacityProperty,
                        FireModelDefinitions.BatteriesCountProperty,
                        FireModelDefinitions.BatteryControllersCountProperty,
                        FireModelDefinitions.PowerLossCurrentProperty
                    },
                    Filters = new[]
                    {
                        new Tuple<string, object[]>(FireModelDefinitions.BatteriesCountProperty, new object[] { string.Empty })
                    }
                },
                new ProjectionTemplate
                {
                    Id = ProjectionTemplates.LoopParameters,
                    Columns = new[]
                    {
                        "GivenName",
                        FireModelDefinitions.Taxonomy_ModulesToPanel_Type,
                        FireModelDefinitions.NeedsRedundancyLSN,
                        FireModelDefinitions.LoopBufferProperty,
                        FireModelDefinitions.CrossSectionProperty,
                        FireModelDefinitions.CableResistanceProperty,
                        FireModelDefinitions.LsnElementsProperty,
                        FireModelDefinitions.StandbyCurrentProperty,
                        FireModelDefinitions.AlarmCurrentProperty,
                        FireModelDefinitions.Aux1StandbyCurrentProperty,
                        FireModelDefinitions.Aux1InrushCurrentProperty,
                        FireModelDefinitions.Aux1AlarmCurrentProperty,
                        FireModelDefinitions.Aux2StandbyCurrentProperty,
                        FireModelDefinitions.Aux2InrushCurrentProperty,
                        FireModelDefinitions.Aux2AlarmCurrentProperty,
                        FireModelDefinitions.CableLengthRecommendedProperty,
                        FireModelDefinitions.CableLengthPotentialProperty,
                        FireModelDefinitions.VoltageDropProperty
                    },
                    Groups = new[] { FireModelDefinitions.Taxonomy_ModulesToPanel_Type },
                    Filters = new[]
                    {
                        new Tuple<string, object[]>(FireModelDefinitions.CableLengthRecommendedProperty, new object[] { string.Empty })
                    }
                },
                new ProjectionTemplate
                {
                    Id = ProjectionTemplates.AuxPowerSources,
                    Columns = new[]
                    {
                        FireModelDefinitions.Taxonomy_ModulesToPanel_Type,
                        FireModelDefinitions.SapArticleNumber,
                        FireModelDefinitions.CalculatedName,
                        "CTN",
                        "Count",
                        FireModelDefinitions.AuxPowerSourceProperty,
                        FireModelDefinitions.ZonePredefinedProperty,
                        FireModelDefinitions.ZoneUserDefinedProperty,
                        FireModelDefinitions.AuxAssignments,
                        FireModelDefinitions.BatterySizeProperty,
                        FireModelDefinitions.BatteryCapacityProperty,
                        FireModelDefinitions.StandbyTimeProperty,
                        FireModelDefinitions.AlarmTimeProperty
                    },
                    Groups = new[] { FireModelDefinitions.Taxonomy_ModulesToPanel_Type },
                    Filters = new[]
                    {
                        new Tuple<string, object[]>(FireModelDefinitions.FourWireDevice, new object[] { false })
                    }
                }
            };

            // Names are filled in after the array is built because they come from the injected
            // localization service, indexed by each template's Id.
            _templates.ForEach(s => s.Name = localizationService[s.Id]);
        }

        /// <summary>
        /// Returns the array itself, so callers see the same template objects, including any
        /// changes made to them.
        /// </summary>
        public IEnumerable<ProjectionTemplate> Templates => _templates;
    }
}
