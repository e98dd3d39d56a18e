/*
 * Adds a property dictionary, keyed by any object, to a named element.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

public class BaseElementProperties : BaseElement
{
	public IDictionary<object, object> Properties { get; private set; }

	public BaseElementProperties()
	{
		Properties = new Dictionary<object, object>();
	}

	public BaseElementProperties(IDictionary<object, object> properties)
	{
		// The given dictionary is stored by reference, not copied, and may be null.
		Properties = properties;
	}
}
