/*
 * Loop element holding a list of devices alongside its property dictionary.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

public class Loop : BaseElementProperties
{
	public IList<Device> Devices { get; private set; }

	public Loop()
	{
		// Starts with an empty mutable List so devices can be added.
		Devices = Enumerable.Empty<Device>().ToList();
	}

	public Loop(IDictionary<object, object> properties)
		: base(properties)
	{
		Devices = Enumerable.Empty<Device>().ToList();
	}

	public Loop(IList<Device> devices)
	{
		// The list is kept by reference, and the implicit base() call gives Properties an empty
		// dictionary.
		Devices = devices;
	}

	public Loop(IList<Device> devices, IDictionary<object, object> properties)
		: base(properties)
	{
		Devices = devices;
	}
}
