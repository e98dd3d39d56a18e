/*
 * Exception type named for a spreadsheet that was not found; all three constructors forward
 * straight to Exception.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class SpreadSheetNotFoundException : Exception
{
	public SpreadSheetNotFoundException()
	{
	}

	public SpreadSheetNotFoundException(string message)
		: base(message)
	{
	}

	public SpreadSheetNotFoundException(string message, Exception inner)
		: base(message, inner)
	{
	}
}
