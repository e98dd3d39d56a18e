/*
 * Collects option items supplied as lazy values with OrderedMetadata and stores them sorted by
 * Order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class UserOptions
{
	public List<IUserOptionsItem> Items { get; }

	public UserOptions(IEnumerable<System.Lazy<IUserOptionsItem, OrderedMetadata>> items)
	{
		// Reading Value creates every lazy item here, and because the sort is stable, items with
		// equal Order keep their supplied order.
		Items = (from i in items
			orderby i.Metadata.Order
			select i.Value).ToList();
	}
}
