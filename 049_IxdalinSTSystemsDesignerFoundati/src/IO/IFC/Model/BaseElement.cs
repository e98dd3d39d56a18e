/*
 * Base class for IFC model elements that gives them value equality based only on Name.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

public class BaseElement : IEquatable<BaseElement>
{
	public string Name { get; set; }

	public override bool Equals(object obj)
	{
		return Equals(obj as BaseElement);
	}

	public bool Equals(BaseElement other)
	{
		// Two elements whose names are both null compare equal, and a null other is never equal.
		return other != null && Name == other.Name;
	}

	public override int GetHashCode()
	{
		// The hash follows Name, as Equals does, so renaming an element that is stored as a key
		// breaks lookups.
		return 539060726 + EqualityComparer<string>.Default.GetHashCode(Name);
	}
}
