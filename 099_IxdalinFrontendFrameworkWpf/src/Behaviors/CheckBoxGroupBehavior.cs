/*
 * Links check boxes that share a GroupName into a group with at most one aggregator box. Toggling
 * the aggregator copies its state to the enabled members, and toggling a member sets the
 * aggregator to checked, unchecked or indeterminate. Groups live in a static Hashtable keyed by
 * name and hold weak references, so the table itself keeps no box alive; dead references are
 * pruned whenever a group is fetched or an aggregator unloads. The shared skipCheckChange flag
 * stops the two check handlers from triggering each other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    public class CheckBoxGroupBehavior : DependencyObject
    {
        // Using a DependencyProperty as the backing store for GroupName.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.RegisterAttached("GroupName", typeof(string), typeof(CheckBoxGroupBehavior),
                                                    new PropertyMetadata(OnGroupNamePropertyChangedCallback));

        // Using a DependencyProperty as the backing store for IsAggregator.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsAggregatorProperty =
            DependencyProperty.RegisterAttached("IsAggregator", typeof(bool), typeof(CheckBoxGroupBehavior),
                                                    new PropertyMetadata(false, OnIsAggregatorPropertyChangedCallback));


        /// <summary>
        /// Maps each group name to its CheckBoxesGroup for every element in the app domain; it is
        /// created on first use by GetCheckBoxesGroup.
        /// </summary>
        private static Hashtable checkBoxGroups;
        /// <summary>
        /// Set only while one handler is writing IsChecked values, so the Checked and Unchecked
        /// events this raises are ignored instead of feeding back into the other handler.
        /// </summary>
        private static bool skipCheckChange;

        /// <summary>
        /// Takes object so XAML and bindings can pass any value; a null target is ignored.
        /// </summary>
        public static void SetGroupName(DependencyObject obj, object value)
        {
            obj?.SetValue(GroupNameProperty, value);
        }

        public static string GetGroupName(DependencyObject obj)
        {
            return obj?.GetValue(GroupNameProperty) as string;
        }

        public static void SetIsAggregator(DependencyObject obj, object value)
        {
            obj?.SetValue(IsAggregatorProperty, value);
        }

        public static bool GetIsAggregator(DependencyObject obj)
        {
            // Yields false for a null target or a value that is not a bool.
            return (obj?.GetValue(IsAggregatorProperty) as bool?) ?? false;
        }

        private static void OnGroupNamePropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            // Member branch: only a non-aggregator box with a non-empty name joins the member set.
            if (checkBox != null && !GetIsAggregator(checkBox) && e.NewValue is string name && !String.IsNullOrEmpty(name))
            {
                var checkBoxesGroup = GetCheckBoxesGroup(name);
                // The HashSet compares WeakReference objects by reference, so duplicates are found
                // by target instead. If a box moves from group A to B and back to A, it is already
                // in A's set and gets no second pair of handlers.
                if (!checkBoxesGroup.CheckBoxesCollection.Any(r => r.TryGetTarget(out var cb) && checkBox.Equals(cb)))
                {
                    checkBoxesGroup.CheckBoxesCollection.Add(new WeakReference<CheckBox>(checkBox));

                    checkBox.Checked += CheckBoxOnCheckedChange;
                    checkBox.Unchecked += CheckBoxOnCheckedChange;
                }
            }
            else if (checkBox != null && GetIsAggregator(checkBox) && String.IsNullOrEmpty(e.OldValue as string) && e.NewValue is string aggregatorName && !String.IsNullOrEmpty(aggregatorName))
            {
                // An aggregator flagged before it had a name is filed now that the name is known.
                OnIsAggregatorPropertyChangedCallback(checkBox, new DependencyPropertyChangedEventArgs(IsAggregatorProperty, false, true));
            }
        }

        private static void OnIsAggregatorPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is CheckBox checkBox && e.NewValue is bool isAggregator && !String.IsNullOrEmpty(GetGroupName(checkBox)))
            {
                // Reads the group name as it stands now. If IsAggregator is set before GroupName,
                // the box is filed when GroupName is set.
                var checkBoxesGroup = GetCheckBoxesGroup(GetGroupName(checkBox));

                // Replaces the aggregator when none is stored, the stored one was collected, or it
                // is a different box; re-filing the same box does nothing.
                if (checkBoxesGroup.Aggregator == null || !checkBoxesGroup.Aggregator.TryGetTarget(out var cb) || !(cb == checkBox))
                {
                    checkBoxesGroup.Aggregator = new WeakReference<CheckBox>(checkBox);

                    var item = checkBoxesGroup.CheckBoxesCollection.FirstOrDefault(r => r.TryGetTarget(out var target) && checkBox.Equals(target));
                    // A box filed as a member before it became the aggregator is taken out of the
                    // member set. Otherwise it would be counted in the all-equal test and
                    // overwritten by its own pushes.
                    if (item != null)
                    {
                        checkBoxesGroup.CheckBoxesCollection.Remove(item);
                        checkBox.Checked -= CheckBoxOnCheckedChange;
                        checkBox.Unchecked -= CheckBoxOnCheckedChange;
                        checkBox.Unloaded -= CheckBoxOnUnloaded;
                    }

                    checkBox.Checked += AggregatorOnCheckedChange;
                    checkBox.Unchecked += AggregatorOnCheckedChange;
                    // Only aggregators listen for Unloaded, so group pruning runs when an
                    // aggregator leaves the tree.
                    checkBox.Unloaded += CheckBoxOnUnloaded;
                }
            }
        }

        private static void CheckBoxOnUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox checkBox)
            {
                var checkBoxGroupName = GetGroupName(checkBox);
                // The group may already have been dropped by an earlier unload, hence the Contains
                // check. The table exists here because this handler is attached only after
                // GetCheckBoxesGroup has run.
                if (checkBoxGroups.Contains(checkBoxGroupName) && checkBoxGroups[checkBoxGroupName] is CheckBoxesGroup checkBoxesGroup)
                {
                    CleanupCheckBoxesGroup(checkBoxesGroup);

                    // The entry is removed only when pruning left neither a live aggregator nor
                    // any live member.
                    if (checkBoxesGroup.Aggregator == null && checkBoxesGroup.CheckBoxesCollection.Count == 0)
                    {
                        checkBoxGroups.Remove(checkBoxGroupName);
                    }
                }
            }
        }

        private static void AggregatorOnCheckedChange(object sender, RoutedEventArgs e)
        {
            if (skipCheckChange)
                return;

            if (sender is CheckBox aggregator)
            {
                var checkBoxesGroup = GetCheckBoxesGroup(GetGroupName(aggregator));
                skipCheckChange = true;

                // The members are copied to an array first, and disabled boxes are skipped. For
                // example, with the aggregator checked, enabled A becomes checked while disabled B
                // keeps its old state.
                foreach (var checkBox in checkBoxesGroup.CheckBoxesCollection
                                                            .Select(r => r.TryGetTarget(out var cb)
                                                                             ? cb
                                                                             : null)
                                                            .Where(cb => cb.IsEnabled)
                                                            .ToArray())
                {
                    checkBox.IsChecked = aggregator.IsChecked;
                }

                // Cleared afterwards so that later user clicks are handled again.
                skipCheckChange = false;
            }
        }

        private static void CheckBoxOnCheckedChange(object sender, RoutedEventArgs e)
        {
            if (skipCheckChange)
                return;

            if (sender is CheckBox checkBox)
            {
                var checkBoxGroupName = GetGroupName(checkBox);

                var checkBoxesGroup = (CheckBoxesGroup)checkBoxGroups[checkBoxGroupName];
                skipCheckChange = true;

                if (checkBoxesGroup.Aggregator != null && checkBoxesGroup.Aggregator.TryGetTarget(out var aggregator))
                {
                    // The aggregator takes the changed box's value only if every live member
                    // matches it; otherwise it is set to null (indeterminate). For example, three
                    // members with two checked and one unchecked give null, and checking the third
                    // gives true.
                    aggregator.IsChecked = 
                        checkBoxesGroup.CheckBoxesCollection.All(r => !r.TryGetTarget(out var cb) ||
                                                                        (cb.IsChecked == checkBox.IsChecked))
                        ? checkBox.IsChecked
                        : null;
                }

                skipCheckChange = false;
            }
        }

        /// <summary>
        /// Creates and stores an empty group for a new name. An existing group is pruned of
        /// collected references before it is returned.
        /// </summary>
        private static CheckBoxesGroup GetCheckBoxesGroup(string groupName)
        {
            if (checkBoxGroups == null)
            {
                checkBoxGroups = new Hashtable();
            }

            CheckBoxesGroup checkBoxesGroup;

            if (!checkBoxGroups.Contains(groupName))
            {
                checkBoxesGroup = new CheckBoxesGroup();
                checkBoxGroups[groupName] = checkBoxesGroup;
            }
            else
            {
                checkBoxesGroup = (CheckBoxesGroup)checkBoxGroups[groupName];
                CleanupCheckBoxesGroup(checkBoxesGroup);
            }

            return checkBoxesGroup;
        }

        /// <summary>
        /// Drops the aggregator reference if its box was collected, and removes every dead member
        /// reference. It iterates over a copy because it removes from the set.
        /// </summary>
        private static void CleanupCheckBoxesGroup(CheckBoxesGroup group)
        {
            if (group.Aggregator != null && !group.Aggregator.TryGetTarget(out _))
            {
                group.Aggregator = null;
            }

            foreach (var wcb in group.CheckBoxesCollection.ToArray())
            {
                if (!wcb.TryGetTarget(out _))
                {
                    group.CheckBoxesCollection.Remove(wcb);
                }
            }
        }

        /// <summary>
        /// Holds the optional aggregator and the member set, both as weak references.
        /// </summary>
        private class CheckBoxesGroup
        {
            public CheckBoxesGroup()
            {
                CheckBoxesCollection = new HashSet<WeakReference<CheckBox>>();
            }

            public WeakReference<CheckBox> Aggregator { get; set; }
            public HashSet<WeakReference<CheckBox>> CheckBoxesCollection { get; set; }
        }
    }
}
