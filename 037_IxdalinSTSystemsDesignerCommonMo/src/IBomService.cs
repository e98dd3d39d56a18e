/*
 * Exposes the BOM entries as an ObservableCollection with an ICollectionView, the available and
 * active groupings, and tender text data with its service. It also holds the language and template
 * selections and an SAP service. Callers report a grouping edit through GroupingsChanged,
 * optionally asking for the groupings to be rebuilt, and Rebuild requests a full rebuild.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public interface IBomService
    {
        ObservableCollection<BomEntry> Bom { get; }

        ICollectionView BomView { get; }

        BomGrouping[] Groupings { get; }

        ITenderTextService TenderTextService { get; }

        IEnumerable<KeyValuePair<string, string>> SupportedLanguages { get; }

        KeyValuePair<string, string> SelectedLanguage { get; set; }

        IBomTemplate CurrentTemplate { get; set; }

        Dictionary<string, List<BomEntry>> TenderTextData { get; }

        IEnumerable<PropertyDefinition> ActiveGroupings { get; }

        ISAPService SAPService { get; }

        void GroupingsChanged(BomGrouping grouping, bool rebuildGroupings);

        void Rebuild();
    }
}
