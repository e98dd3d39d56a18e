/*
 * Maps document property names to display text. Both dictionaries share the same nine keys: one
 * maps to resource key names and the other to resource strings. The converter reads the second to
 * turn a document name into its display text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    public class DisplayLocalizedDocumentConverter : IValueConverter
    {
        /// <summary>
        /// The values are resource key names, not text, so a caller can look up the text in a
        /// chosen language; DocumentsToBomViewConverter passes them to the localization service
        /// this way.
        /// </summary>
        public static readonly Dictionary<string, string> PimToLocalConvertedValues = new Dictionary<string, string>
        {
            { nameof(NodeDocumentItems.DataSheetUrl), nameof(TextResources.Resources.LinkToDataSheet) },
            { nameof(NodeDocumentItems.InstallationManualUrl), nameof(TextResources.Resources.LinkToInstallationManual) },
            { nameof(NodeDocumentItems.InstallationNoteUrl), nameof(TextResources.Resources.LinkToInstallationNote) },
            { nameof(NodeDocumentItems.QuickInstallationGuideUrl), nameof(TextResources.Resources.LinkToQuickInstallationGuide) },
            { nameof(NodeDocumentItems.OperationManualUrl), nameof(TextResources.Resources.LinkToOperationManual) },
            { nameof(NodeDocumentItems.QuickUserGuideUrl), nameof(TextResources.Resources.LinkToQuickUserGuide) },
            { nameof(NodeDocumentItems.BrochureUrl), nameof(TextResources.Resources.LinkToBrochure) },
            { nameof(NodeDocumentItems.BimFileUrl), nameof(TextResources.Resources.LinkToBimFile) },
            { nameof(NodeDocumentItems.AllDocuments), nameof(TextResources.Resources.LinkToAllDocuments) }
        };

        /// <summary>
        /// The values are the resource strings read once, when the type is initialised, so they
        /// stay in the language that was current at that moment.
        /// </summary>
        public static readonly Dictionary<string, string> PimToInterfaceConvertedValues = new Dictionary<string, string>
        {
            { nameof(NodeDocumentItems.DataSheetUrl), TextResources.Resources.LinkToDataSheet },
            { nameof(NodeDocumentItems.InstallationManualUrl), TextResources.Resources.LinkToInstallationManual },
            { nameof(NodeDocumentItems.InstallationNoteUrl), TextResources.Resources.LinkToInstallationNote },
            { nameof(NodeDocumentItems.QuickInstallationGuideUrl), TextResources.Resources.LinkToQuickInstallationGuide },
            { nameof(NodeDocumentItems.OperationManualUrl), TextResources.Resources.LinkToOperationManual },
            { nameof(NodeDocumentItems.QuickUserGuideUrl), TextResources.Resources.LinkToQuickUserGuide },
            { nameof(NodeDocumentItems.BrochureUrl), TextResources.Resources.LinkToBrochure },
            { nameof(NodeDocumentItems.BimFileUrl), TextResources.Resources.LinkToBimFile },
            { nameof(NodeDocumentItems.AllDocuments), TextResources.Resources.LinkToAllDocuments }
        };

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-string value, or a name not in the map, yields null, so an unknown document
            // name shows no text.
            if (value is string pimValue && PimToInterfaceConvertedValues.TryGetValue(pimValue, out string result))
            {
                return result;
            }

            return null;
        }
        /// <summary>
        /// Only one-way use is supported; converting back always throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
