/*
 * Groups a system's panels, loops and unassigned devices into three collections. Each constructor
 * first sets all three to empty lists through this() and then replaces only the ones passed in.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

public class ProjectSystem : BaseElement
{
	public ICollection<Panel> Panels { get; private set; }

	public ICollection<Loop> Loops { get; private set; }

	public ICollection<Device> Unassigned { get; private set; }

	public ProjectSystem()
	{
		// Empty Lists rather than null, so items can be added without a check.
		Panels = Enumerable.Empty<Panel>().ToList();
		Loops = Enumerable.Empty<Loop>().ToList();
		Unassigned = Enumerable.Empty<Device>().ToList();
	}

	public ProjectSystem(ICollection<Panel> panels)
		: this()
	{
		// Passed collections are kept by reference, so later changes made by the caller show up
		// here.
		Panels = panels;
	}

	public ProjectSystem(ICollection<Loop> loops)
		: this()
	{
		Loops = loops;
	}

	public ProjectSystem(ICollection<Panel> panels, ICollection<Loop> loops)
		: this()
	{
		Panels = panels;
		Loops = loops;
	}

	/// <summary>
	/// The one-argument overloads differ only in element type, so a bare null argument is ambiguous
	/// and needs a cast.
	/// </summary>
	public ProjectSystem(ICollection<Device> unassignedDevices)
		: this()
	{
		Unassigned = unassignedDevices;
	}

	public ProjectSystem(ICollection<Panel> panels, ICollection<Device> unassignedDevices)
		: this()
	{
		Panels = panels;
		Unassigned = unassignedDevices;
	}

	public ProjectSystem(ICollection<Panel> panels, ICollection<Loop> loops, ICollection<Device> unassignedDevices)
		: this()
	{
		Panels = panels;
		Loops = loops;
		Unassigned = unassignedDevices;
	}
}
