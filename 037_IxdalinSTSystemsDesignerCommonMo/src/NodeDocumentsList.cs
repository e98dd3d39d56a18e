/*
 * Takes the first document as the default and copies the rest into a new collection, so later
 * changes to the source are not reflected. With an empty list, the default is a blank item and the
 * collection is empty; a null list throws.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class NodeDocumentsList
    {
        public ObservableCollection<NodeDocumentItem> ListOfDocuments { get; private set; }
        public NodeDocumentItem DefaultDocument { get; private set; }

        public NodeDocumentsList(ObservableCollection<NodeDocumentItem> listOfDocuments)
        {
            ListOfDocuments = new ObservableCollection<NodeDocumentItem>(listOfDocuments.Skip(1)) ?? new ObservableCollection<NodeDocumentItem>();
            DefaultDocument = listOfDocuments.FirstOrDefault() ?? new NodeDocumentItem();
        }
    }
}
