/*
 * Panel element holding loops, devices attached directly to the panel, and a property dictionary.
 * Each constructor fills the parts it is given and leaves the rest as empty lists or an empty
 * dictionary.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

public class Panel : BaseElementProperties
{
	public IList<Loop> Loops { get; private set; }

	public IList<Device> Devices { get; private set; }

	public Panel()
	{
		Loops = Enumerable.Empty<Loop>().ToList();
		Devices = Enumerable.Empty<Device>().ToList();
	}

	public Panel(IDictionary<object, object> properties)
		: base(properties)
	{
		Loops = Enumerable.Empty<Loop>().ToList();
		Devices = Enumerable.Empty<Device>().ToList();
	}

	/// <summary>
	/// Chaining to this() first gives Devices an empty list and Properties an empty dictionary, and
	/// then Loops is replaced with the passed list, kept by reference.
	/// </summary>
	public Panel(IList<Loop> loops)
		: this()
	{
		Loops = loops;
	}

	public Panel(IList<Device> devices)
		: this()
	{
		Devices = devices;
	}

	public Panel(IList<Loop> loops, IList<Device> devices)
		: this()
	{
		Loops = loops;
		Devices = devices;
	}

	/// <summary>
	/// Chaining to this(properties) keeps the given dictionary and sets Devices to an empty list
	/// before Loops is replaced.
	/// </summary>
	public Panel(IList<Loop> loops, IDictionary<object, object> properties)
		: this(properties)
	{
		Loops = loops;
	}

	public Panel(IList<Device> devices, IDictionary<object, object> properties)
		: this(properties)
	{
		Devices = devices;
	}

	public Panel(IList<Loop> loops, IList<Device> devices, IDictionary<object, object> properties)
		: this(properties)
	{
		Loops = loops;
		Devices = devices;
	}
}
