/*
 * Builds named settings groups by resolving each group's property ids against the supplied
 * defaults definitions, then logs every resolved property id and value when it is constructed.
 * Groups are computed once in the constructor, so DefaultsDefinitions must be assigned before
 * them, and later changes to the SystemSettings dictionary are not reflected in Groups.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    public class ApplicationSettingsModel
    {
        private readonly ILogger _logger;

        public ApplicationSettingsModel(
            IEnumerable<PropertyDefaultsDefinition> defaultsDefinitions,
            Dictionary<string, List<string>> settingsGroups,
            ILogger logger)
        {
            _logger = logger;
            this.DefaultsDefinitions = defaultsDefinitions;
            this.SystemSettings = settingsGroups;
            // CreateGroup returns null for a group whose ids match no definition, and those are
            // dropped here, so a key can appear in SystemSettings but not in Groups.
            this.Groups = this.SystemSettings.Select(p => this.CreateGroup(p.Key, p.Value))
                .Where(group => group != null).ToList();
            this.LogApplicationSettings();
        }

        public List<ApplicationSettingsGroupModel> Groups { get; }

        public Dictionary<string, List<string>> SystemSettings { get; }

        public IEnumerable<PropertyDefaultsDefinition> DefaultsDefinitions { get; }

        private ApplicationSettingsGroupModel CreateGroup(string name, List<string> propertiesIds)
        {
            // Ids are mapped in order to the first definition with an equal PropertyId, and ids
            // with no match are skipped; for example, ids [A, X, B] with definitions only for A
            // and B yield [A, B].
            var defaultsDefinitions = propertiesIds
                .Select(id => this.DefaultsDefinitions.FirstOrDefault(dd => dd.PropertyId == id))
                .Where(item => item != null);
            if (!defaultsDefinitions.Any())
            {
                return null;
            }

            return new ApplicationSettingsGroupModel(name, defaultsDefinitions);
        }

        private void LogApplicationSettings()
        {
            var sb = new StringBuilder();
            sb.Append("Application settings:");
            this.Groups.ForEach(
                g =>
                    {
                        // Each property becomes its own tab-indented line after the header, such
                        // as "\n\tA -> 5".
                        g.Items.ForEach(p => sb.AppendFormat("\n\t{0} -> {1}", p.PropertyId, p.Value));
                    });
            _logger.Info(sb.ToString());
        }
    }
}
