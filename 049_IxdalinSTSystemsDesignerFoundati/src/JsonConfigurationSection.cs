/*
 * Configuration section that exposes its "Value" child as a JsonConfigurationElement through the
 * base indexer.
 */
using System.Configuration;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class JsonConfigurationSection : ConfigurationSection
{
	[ConfigurationProperty("Value")]
	public JsonConfigurationElement Value => ((JsonConfigurationElement)(base["Value"]));
}
