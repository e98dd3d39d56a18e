/*
 * Device element with a quantity, compared by both Name and Quantity.
 */
using System;
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

public class Device : BaseElementProperties
{
	public int Quantity { get; set; }

	public Device()
	{
	}

	public Device(IDictionary<object, object> properties)
		: base(properties)
	{
	}

	public override bool Equals(object obj)
	{
		return Equals(obj as Device);
	}

	public bool Equals(Device other)
	{
		// base.Equals compares Name, so devices with the same name but different quantities are
		// unequal.
		return other != null && base.Equals(other) && Quantity == other.Quantity;
	}

	public override int GetHashCode()
	{
		// Mixes the base Name hash with Quantity so that equal devices give equal hashes.
		return ((unchecked(1361642894 * -1521134295) + base.GetHashCode()) * -1521134295) + Quantity.GetHashCode();
	}
}
