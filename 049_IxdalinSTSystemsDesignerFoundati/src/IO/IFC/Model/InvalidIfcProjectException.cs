/*
 * Exception type named for an invalid IFC project; its constructors pass message and inner
 * exception straight to Exception.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation.IO.IFC.Model;

[Serializable]
public class InvalidIfcProjectException : Exception
{
	public InvalidIfcProjectException()
	{
	}

	public InvalidIfcProjectException(string message)
		: base(message)
	{
	}

	public InvalidIfcProjectException(string message, Exception inner)
		: base(message, inner)
	{
	}
}
