/*
 * Builds the list of a node's documents shown in the bill of materials, with names localized into
 * the BOM service's selected language. It asks the node's info provider for the documents and adds
 * the default document first when it has a name. It then adds each listed document except the
 * AllDocuments entry, keeping every link as it is.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    public class DocumentsToBomViewConverter : IValueConverter
    {
        private IInfoProvider _infoProvider;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var resultDocuments = new ObservableCollection<NodeDocumentItem>();
            // Despite the variable name, this holds resource key names, which GetValue resolves
            // for the selected language. A document name missing from the map throws
            // KeyNotFoundException.
            var pimToInterfaceConvertedValues = DisplayLocalizedDocumentConverter.PimToLocalConvertedValues;

            // Any value that is not a Node, including null, throws; null gives an empty type name
            // in the message.
            if (!(value is Node node))
            {
                throw new ArgumentException("DocumentsToBomViewConverter: Invalid type to be converted: "+value?.GetType().Name+". Expected 'Node'.");
            }

            IBomService bomService = node.RuntimeContext.BomService;
            ILocalizationService localizationService = node.RuntimeContext.LocalizationService;
            IInfoService infoService = node.RuntimeContext.InfoService;
            // The provider is fetched again on every call and kept in the field.
            _infoProvider = infoService.GetInfoProvider(node);
            var documents = _infoProvider.GetNodeDocuments(node);

            if (!string.IsNullOrEmpty(documents.DefaultDocument.DocumentName))
            {
                resultDocuments.Add(new NodeDocumentItem
                {
                    DocumentName = localizationService.GetValue(bomService.SelectedLanguage.Key,
                        pimToInterfaceConvertedValues[documents.DefaultDocument.DocumentName]),
                    DocumentLink = documents.DefaultDocument.DocumentLink
                });
            }

            foreach (var document in documents.ListOfDocuments)
            {
                if (document.DocumentName != nameof(NodeDocumentItems.AllDocuments))
                {
                    resultDocuments.Add(new NodeDocumentItem
                    {
                        DocumentName = localizationService.GetValue(bomService.SelectedLanguage.Key, pimToInterfaceConvertedValues[document.DocumentName]),
                        DocumentLink = document.DocumentLink
                    });
                }
            }

            return resultDocuments;
        }

        /// <summary>
        /// Returning DoNothing leaves the source unchanged on any write back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
