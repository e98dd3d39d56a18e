/*
 * Turns status child elements into PimItems. It walks _nodePath element by element from the
 * category node, taking the first child with each name. If any step is missing or has no child
 * elements, it returns an empty list. Otherwise each _statusHolder child becomes one item, with
 * that child's _statusAttribute value as the aspect and its text as the value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
	internal class StatusHandler : IPropertyHandler
	{
		private string _propertyName;
		private string[] _nodePath;
		private string _statusHolder;
		private string _statusAttribute;

		public StatusHandler(string propertyName, string[] nodePath, string statusHolder, string statusAttribute)
		{
			_propertyName = propertyName;
			_nodePath = nodePath;
			_statusHolder = statusHolder;
			_statusAttribute = statusAttribute;
		}

		public IEnumerable<PimItem> HandleProperty(string ctn, XElement category, XElement technical, XElement taxonomy)
        {
			XElement currentElem = category;
			List<PimItem> result = new List<PimItem>();

			foreach (string node in _nodePath)
			{
				currentElem = currentElem.Element(node);
				if(currentElem == null || !currentElem.HasElements)
				{
					return result;
				}
			}

			result.AddRange(currentElem.Elements(_statusHolder).Select(
				s => new PimItem
				{
					Ctn = ctn,
					Property = _propertyName,
					Aspects = new[] {s.Attribute(_statusAttribute).Value},
					Value = s.Value
				}));

			return result;
		}
	}
}
