/*
 * Pairs an availability rule name with the node that carries its error.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
	using Ixdalin.ST.SystemsDesigner.Foundation;

	internal class PortfolioMarker
	{
		public Node ErrorNode { get; set; }
		public string Rule { get; set; }
	}
}
