/*
 * Event data for a closed popup; the result defaults to PopupResults.Close when none is given.
 */
using System;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class PopupClosedEventArgs : EventArgs
{
	public PopupResults Results { get; private set; }

	public PopupClosedEventArgs(PopupResults results = PopupResults.Close)
	{
		Results = results;
	}
}
