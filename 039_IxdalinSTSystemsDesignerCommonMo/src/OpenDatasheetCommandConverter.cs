/*
 * Turns a bound selector into a command that opens the selected product's datasheets. When run, it
 * logs the action, finds the datasheet entry among the node's documents, splits its link on
 * semicolons and opens each part through the shell.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Common.PIM;
using Ixdalin.ST.SystemsDesigner.Common.UI;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.UI
{
    public class OpenDataSheetCommandConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ISelector selector)
            {
                // A new command is built on each conversion; the selector is captured, so the node
                // and documents are read when the command runs, not when bound.
                return new DelegateCommand(
                     () =>
                     {
                         selector.SelectedNode.RuntimeContext.Logger.UserAction("Open DataSheet");
                         // The info provider lists the datasheet among the node's documents under
                         // "DataSheetUrl"; a product without one has no link.
                         var documents = selector.NodeInfo.Documents;
                         // The default document is searched first, so it wins over a listed entry
                         // of the same name; no match gives an empty link.
                         string link = new[] { documents.DefaultDocument }.Concat(documents.ListOfDocuments)
                             .FirstOrDefault(d => d.DocumentName == nameof(NodeDocumentItems.DataSheetUrl))?.DocumentLink ?? string.Empty;
                         // An empty link splits into one empty string, which the blank check
                         // skips, so nothing opens.
                         string[] listOfLinks = link.Split(new[] { ';' });
                         foreach (var resourceLink in listOfLinks)
                         {
                             if (!string.IsNullOrWhiteSpace(resourceLink))
                             {
                                 string completeResourceLink = ResourceServiceProvider.GetCompleteUrl(resourceLink);
                                 Process.Start(new ProcessStartInfo(completeResourceLink));
                             }
                         }
                     });
            }
            else
            {
                // Any value that is not a selector throws, null included.
                throw new ArgumentException("Open Datasheet, value is not a Selector.");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion is one-way only.
            throw new InvalidOperationException();
        }
    }
}
