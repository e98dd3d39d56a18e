/*
 * Removes from a string every character that Path.GetInvalidFileNameChars returns.
 */
using System;
using System.IO;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class SpecialCharactersValidation : ISpecialCharactersValidation
{
	public string RemoveSpecialCharacters(string value)
	{
		// A null value throws at Contains. On Windows, "a/b:c" becomes "abc".
		Path.GetInvalidFileNameChars().ToList().ForEach(delegate(char c)
		{
			if (value.Contains(c))
			{
				value = value.Replace(c.ToString(), string.Empty);
			}
		});
		return value;
	}
}
