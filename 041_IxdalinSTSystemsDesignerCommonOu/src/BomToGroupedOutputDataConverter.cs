/*
 * Turns the items of a WPF collection view into an OutputData<BomEntry> for report output. When
 * the view has groups, GetGroups walks them recursively and builds nested GroupedOutputData, which
 * keeps the view's grouping levels. When the view has no groups, the items are copied into one
 * flat list. Each group is labelled by casting its Name to BomGroupItem and asking for a display
 * name in the given language.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Common.Output.UI;

internal static class BomToGroupedOutputDataConverter
{
  /// <summary>
  /// Exactly one of flatItems and groups is set in the result; the other stays null, so consumers
  /// can tell a grouped view from an ungrouped one.
  /// </summary>
  internal static OutputData<BomEntry> Convert(
    string language,
    ICollectionView collectionView,
    ItemPropertiesHandler<BomEntry> itemsPropertyHandler)
  {
    IEnumerable<GroupedOutputData<BomEntry>> groups = (IEnumerable<GroupedOutputData<BomEntry>>) null;
    IEnumerable<BomEntry> flatItems = (IEnumerable<BomEntry>) null;
    if (collectionView.Groups != null)
      groups = BomToGroupedOutputDataConverter.GetGroups(language, collectionView.Groups.Select<object, CollectionViewGroup>((Func<object, CollectionViewGroup>) (g => g as CollectionViewGroup)), itemsPropertyHandler);
    else
    {
      List<BomEntry> bomEntryList = new List<BomEntry>();
      // Enumerating the view yields its current sorted and filtered order; any item that is not a
      // BomEntry is added as null.
      foreach (object item in collectionView)
        bomEntryList.Add(item as BomEntry);
      flatItems = (IEnumerable<BomEntry>) bomEntryList;
    }
    return new OutputData<BomEntry>(flatItems, groups, itemsPropertyHandler);
  }

  /// <summary>
  /// Recurses once per grouping level. Bottom-level groups carry their entries as flatItems, and
  /// higher groups carry their subgroups as bomEntries.
  /// </summary>
  private static IEnumerable<GroupedOutputData<BomEntry>> GetGroups(
    string language,
    IEnumerable<CollectionViewGroup> inputGroups,
    ItemPropertiesHandler<BomEntry> itemsPropertyHandler)
  {
    List<GroupedOutputData<BomEntry>> groups = new List<GroupedOutputData<BomEntry>>();
    foreach (CollectionViewGroup inputGroup in inputGroups)
    {
      IEnumerable<BomEntry> flatItems = (IEnumerable<BomEntry>) null;
      IEnumerable<GroupedOutputData<BomEntry>> bomEntries = (IEnumerable<GroupedOutputData<BomEntry>>) null;
      if (inputGroup.IsBottomLevel)
        flatItems = inputGroup.Items.Select<object, BomEntry>((Func<object, BomEntry>) (i => i as BomEntry));
      else
        bomEntries = BomToGroupedOutputDataConverter.GetGroups(language, inputGroup.Items.Select<object, CollectionViewGroup>((Func<object, CollectionViewGroup>) (i => i as CollectionViewGroup)), itemsPropertyHandler);
      // The group Name must be a BomGroupItem, or this cast throws InvalidCastException.
      groups.Add(new GroupedOutputData<BomEntry>(((BomGroupItem) inputGroup.Name).DisplayNameProvider.GetDisplayName(language), flatItems, bomEntries, itemsPropertyHandler, inputGroup.IsBottomLevel));
    }
    return (IEnumerable<GroupedOutputData<BomEntry>>) groups;
  }
}
