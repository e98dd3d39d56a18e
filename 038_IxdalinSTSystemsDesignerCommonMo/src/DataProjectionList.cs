/*
 * Presents the DataProjectionService's projection tree as a flat, read-only list. The visible
 * order is a pre-order walk of the root's children, where a group row is followed by its children
 * only when the group is expanded; without groupings the list is simply the root's children. Count
 * comes from the root's ItemsCount, indexing descends the tree through GetElementAt, and IndexOf
 * computes a position from an item's ancestors. Every mutating member throws
 * InvalidOperationException. Listeners hear of changes only when RaiseUpdate is called.
 */
#pragma warning disable 1591 // disables missing xmldoc warning for following interface implementations

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// A list of projection items representing the outermost list.
    /// </summary>
    internal class DataProjectionList : IList<ProjectionItem>, INotifyCollectionChanged
    {
        private readonly DataProjectionService _service;

        public DataProjectionList(DataProjectionService service)
        {
            _service = service;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public bool IsReadOnly => true;
        public bool IsFixedSize => false;
        public int Count => _service.Root.ItemsCount;
        public object SyncRoot => throw new InvalidOperationException();
        public bool IsSynchronized => throw new InvalidOperationException();

        public ProjectionItem this[int index]
        {
            get { return GetElementAt(index); }
            set { throw new InvalidOperationException(); }
        }

        public void Add(ProjectionItem value)
        {
            throw new InvalidOperationException();
        }

        public void Clear()
        {
            throw new InvalidOperationException();
        }

        public bool Contains(ProjectionItem value)
        {
            // Goes through IndexOf, so a null value throws and an item inside a collapsed group is
            // reported as absent.
            return IndexOf(value) >= 0;
        }

        public void CopyTo(ProjectionItem[] array, int index)
        {
            throw new InvalidOperationException();
        }

        public void RaiseUpdate(NotifyCollectionChangedEventArgs eventArgs)
        {
            CollectionChanged?.Invoke(this, eventArgs);
        }

        public List<ProjectionItem> GetDebugView()
        {
            return this.OfType<ProjectionItem>().ToList();
        }

        public IEnumerator<ProjectionItem> GetEnumerator()
        {
            // The root itself is not a row; only its descendants are yielded.
            var enumerable = EnumerateGroup(_service.Root, false);
            foreach (var item in enumerable)
            {
                yield return item;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            var enumerable = EnumerateGroup(_service.Root, false);
            foreach (var item in enumerable)
            {
                yield return item;
            }
        }

        public int IndexOf(ProjectionItem value)
        {
            ArgumentChecker.ThrowIfNullFast(value);

            // With no groupings, the position is the item's index among the root's children.
            if (_service.Groupings.Count == 0)
            {
                return _service.Root.Children.IndexOf(value);
            }

            // calculate indexes of all ancestors
            var grp = value.Parent;
            var hierarchy = new List<ProjectionItem>();
            hierarchy.Add(value);
            var root = _service.Root;
            // Collects the ancestors from the top level down to the item. If any ancestor is
            // collapsed, the item has no row and -1 is returned.
            while (grp != root)
            {
                if (!grp.IsExpanded)
                {
                    return -1;
                }

                hierarchy.Insert(0, grp);
                grp = grp.Parent;
            }

            int index = 0;
            int levelCnt = 1;
            // Taking ItemsCount as the rows beneath a group, each level adds one row per earlier
            // sibling plus the rows of earlier expanded groups, then one row for the group
            // entered. For example, with root [G1 expanded with 2 rows, G2 expanded with a, b],
            // finding b: G1 adds 3, entering G2 adds 1, and b's index 1 among G2's children gives
            // 5. This matches the order G1, x, y, G2, a, b.
            foreach (var level in hierarchy)
            {
                // A group without subgroups contributes its children directly, so the item's index
                // among them is added.
                if (root.SubGroups.Count == 0)
                {
                    return index + root.Children.IndexOf(level);
                }

                foreach (var child in root.Children)
                {
                    if (child == level)
                    {
                        if (levelCnt == hierarchy.Count)
                        {
                            return index;
                        }

                        root = (ProjectionGroup)level;
                        levelCnt++;
                        ++index;
                        break;
                    }

                    if (child is ProjectionGroup chGrp && chGrp.IsExpanded)
                    {
                        index += chGrp.ItemsCount;
                    }

                    ++index;
                }
            }

            return index;
        }

        public ProjectionItem GetElementAt(int index)
        {
            // Walks down the tree with cnt as the row of the next child. An expanded group whose
            // rows end at or after the target is entered, since its children occupy rows cnt+1 to
            // cnt+ItemsCount. For example, in the tree above, index 4 skips G1 (rows 0 to 2),
            // enters G2 at row 3 and returns a.
            if (_service.Groupings.Count > 0)
            {
                var grp = _service.Root;
                int cnt = 0;
                while (true)
                {
                    ProjectionGroup nextGrp = null;
                    foreach (var item in grp.Children)
                    {
                        if (index == cnt)
                        {
                            return item;
                        }

                        if (item is ProjectionGroup itemGrp && itemGrp.IsExpanded)
                        {
                            if (cnt + itemGrp.ItemsCount >= index)
                            {
                                cnt++;
                                nextGrp = itemGrp;
                                break;
                            }

                            cnt += itemGrp.ItemsCount;
                        }

                        cnt++;
                    }

                    if (nextGrp != null)
                    {
                        grp = nextGrp;
                    }
                }
            }

            // With no groupings, the index maps straight onto the root's children.
            return _service.Root.Children[index];
        }

        public void Insert(int index, ProjectionItem value)
        {
            throw new InvalidOperationException();
        }

        public bool Remove(ProjectionItem value)
        {
            throw new InvalidOperationException();
        }

        public void RemoveAt(int index)
        {
            throw new InvalidOperationException();
        }

        public IEnumerable<ProjectionItem> EnumerateGroup(ProjectionGroup group, bool includeSelf)
        {
            // Pre-order: a group is yielded before its children, and a collapsed group yields only
            // itself when included.
            if (includeSelf)
            {
                yield return group;
            }

            if (group.IsExpanded)
            {
                foreach (var item in group.Children)
                {
                    if (item is ProjectionGroup itemGrp)
                    {
                        var result = EnumerateGroup(itemGrp, includeSelf: true);
                        foreach (var child in result)
                        {
                            yield return child;
                        }
                    }
                    else
                    {
                        yield return item;
                    }
                }
            }
        }
    }
}
#pragma warning restore 1591 // restores missing xmldoc warning
