/*
 * Tracks, through attached properties, whether any child element under a shared parent is
 * currently marked active. Setting Parent on a child makes sure the parent holds one hidden
 * ActiveChildBehavior instance. Toggling IsActive on that child then adds it to or removes it from
 * the instance's list and rewrites HasActiveChild on the parent. Parent must therefore be set
 * before IsActive changes, because an IsActive change on a child whose parent has no instance is
 * dropped.
 */
using System.Collections.Generic;
using System.Windows;


namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    /// Adds a behavior to detect active child DependencyObjects e.g. PlacementItems in a TabItem
    /// and check button enabled states are updated accordingly. (VIDEOSDK-4361)
    /// </summary>
    public class ActiveChildBehavior : DependencyObject
    {
        /// <summary>
        /// Children of one parent whose IsActive is currently true; there is one list per parent,
        /// reached through InstanceProperty.
        /// </summary>
        private readonly List<DependencyObject> activeChildren = new List<DependencyObject>();

        /// <summary>
        /// Private attached property on the parent element that holds its behavior instance, so the
        /// active-child list is kept per parent.
        /// </summary>
        private static readonly DependencyProperty InstanceProperty = DependencyProperty.RegisterAttached(
            "Instance",
            typeof(ActiveChildBehavior),
            typeof(ActiveChildBehavior),
            new PropertyMetadata(null));

        /// <summary>
        /// Set on a child to name the parent whose HasActiveChild it feeds.
        /// </summary>
        public static readonly DependencyProperty ParentProperty = DependencyProperty.RegisterAttached(
            "Parent",
            typeof(DependencyObject),
            typeof(ActiveChildBehavior),
            new PropertyMetadata(OnParentChange));

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.RegisterAttached(
            "IsActive",
            typeof(bool),
            typeof(ActiveChildBehavior),
            new PropertyMetadata(false, OnIsActiveChanged));

        /// <summary>
        /// Written only by OnIsActiveChanged through the private setter; outside code reads it with
        /// GetHasActiveChild.
        /// </summary>
        public static readonly DependencyProperty HasActiveChildProperty = DependencyProperty.RegisterAttached(
            "HasActiveChild",
            typeof(bool),
            typeof(ActiveChildBehavior),
            new PropertyMetadata(false));

        public static void SetParent(DependencyObject obj, object value)
        {
            obj?.SetValue(ParentProperty, value);
        }

        public static DependencyObject GetParent(DependencyObject obj)
        {
            return obj?.GetValue(ParentProperty) as DependencyObject;
        }

        public static void SetIsActive(DependencyObject obj, object value)
        {
            obj?.SetValue(IsActiveProperty, value);
        }

        public static bool GetIsActive(DependencyObject obj)
        {
            // A null element yields false.
            return (bool?)obj?.GetValue(IsActiveProperty) ?? false;
        }

        public static bool GetHasActiveChild(DependencyObject obj)
        {
            return (bool?)obj?.GetValue(HasActiveChildProperty) ?? false;
        }

        private static void SetHasActiveChild(DependencyObject obj, object value)
        {
            obj?.SetValue(HasActiveChildProperty, value);
        }

        private static void SetInstance(DependencyObject obj, object value)
        {
            obj?.SetValue(InstanceProperty, value);
        }

        private static ActiveChildBehavior GetInstance(DependencyObject obj)
        {
            return obj?.GetValue(InstanceProperty) as ActiveChildBehavior;
        }

        /// <summary>
        /// Private, so instances come only from OnParentChange.
        /// </summary>
        private ActiveChildBehavior()
        {
        }

        private static void OnParentChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Setting Parent to null or to a non-DependencyObject does nothing, and an earlier
            // parent keeps its instance and list.
            if (e.NewValue != null)
            {
                var parent = e.NewValue as DependencyObject;
                if (parent != null)
                {
                    var behavior = GetInstance(parent);
                    // Reuses an existing instance, so several children naming the same parent
                    // share one list.
                    if (behavior == null)
                    {
                        behavior = new ActiveChildBehavior();
                        SetInstance(parent, behavior);
                    }
                }
            }
        }

        private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != e.NewValue)
            {
                var parent = GetParent(d);
                var parentBehaviour = GetInstance(parent);
                // Without a parent, or with a parent that never went through OnParentChange, there
                // is no list to update.
                if (parentBehaviour == null)
                {
                    return;
                }

                if ((e.NewValue as bool?) == true)
                {
                    // Each change to true adds the child once, since WPF raises this callback only
                    // when the effective value changes.
                    parentBehaviour.activeChildren.Add(d);
                }
                else
                {
                    // Removes the first matching entry; removing a child that is not in the list
                    // does nothing.
                    parentBehaviour.activeChildren.Remove(d);
                }

                // Stays true while at least one child is active: with two active children, one
                // turning inactive leaves a count of 1 and the parent stays true.
                SetHasActiveChild(parent, parentBehaviour.activeChildren.Count > 0);
            }
        }
    }


}
