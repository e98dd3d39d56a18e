/*
 * Configuration element that keeps the text content of its XML element as one string.
 */
using System.Configuration;
using System.Xml;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class JsonConfigurationElement : ConfigurationElement
{
	public string Value { get; private set; }

	protected override void DeserializeElement(XmlReader reader, bool serializeCollectionKey)
	{
		if (reader == null)
		{
			throw new System.ArgumentNullException("reader");
		}

		// This reads the text and moves past the element; if the element has child elements,
		// XmlReader throws.
		Value = reader.ReadElementContentAsString();
	}
}
