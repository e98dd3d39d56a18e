/*
 * Observable collection that meets IModelCollection by forwarding its explicit Move to
 * ObservableCollection.Move, which raises change notifications.
 */
using System.Collections.ObjectModel;

namespace Ixdalin.ST.SystemsDesigner.Foundation;

public class ModelCollection<T> : ObservableCollection<T>, IModelCollection<T>
{
	void IModelCollection<T>.Move(int oldIndex, int newIndex)
	{
		Move(oldIndex, newIndex);
	}
}
