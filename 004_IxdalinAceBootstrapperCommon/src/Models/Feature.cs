/*
 * Holds the id, name, description, current state and requested action of one feature, all freely
 * settable.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Ixdalin.Ace.Bootstrapper.Common.Models
{
    public class Feature
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public FeatureState FeatureState { get; set; }

        public FeatureAction FeatureAction { get; set; }
    }
}
