/*
 * Attribute that carries a field name string; with no AttributeUsage set, it can be placed on any
 * target.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation.Imp;

public sealed class ExcelInputFieldAttribute : Attribute
{
	public string Field { get; private set; }

	public ExcelInputFieldAttribute(string field)
	{
		Field = field;
	}
}
