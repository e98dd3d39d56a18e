/*
 * Names a string-to-string dictionary type that adds nothing to Dictionary.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
	using System.Collections.Generic;

	internal class PortfolioMapping : Dictionary<string, string>
	{
	}
}
