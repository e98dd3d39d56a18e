using System.Collections.Generic;
using System.Windows;

namespace Ixdalin.Frontend.Framework.Wpf.Behaviors
{
    /// <summary>
    ///     Adds a behavior to the data grid that allows to filter rows by value of a one cell.
    /// </summary>
    /// <example>
    ///     public IDictionary<string, Predicate<object>> FiltersCollection { get; } =
    ///         new Dictionary<string, Predicate<object>>();<br />
    ///     <br />
    ///     FiltersCollection.Add(<br />
    ///         "StateMember",<br />
    ///         v => Language.Equals("All", StringComparison.InvariantCultureIgnoreCase) || state == null ||<br />
    ///         string.Equals(state, Language, StringComparison.InvariantCultureIgnoreCase));<br />
    /// </example>
    public class DataGridExtensions : DependencyObject
    {
        /// <summary>
        ///     Identifies the <see cref="DependencyProperty" /> for the FiltersCollection property.
        /// </summary>
        public static readonly DependencyProperty FiltersCollectionProperty =
            DependencyProperty.RegisterAttached("FiltersCollection", typeof(IDictionary<string, System.Predicate<object>>), typeof(DataGridExtensions), new PropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        ///     Identifies the <see cref="DependencyProperty" /> for the FilterMemberPath property.
        /// </summary>
        public static readonly DependencyProperty FilterMemberPathProperty =
            DependencyProperty.RegisterAttached("FilterMemberPath", typeof(string), typeof(DataGridExtensions), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        ///     Gets the FiltersCollection dependency property.
        /// </summary>
        /// <param name="obj">
        ///     The <see cref="DependencyObject" /> from which the property value is read.
        /// </param>
        /// <returns>The <see cref="IDictionary" /> that contains predicate to filter values.</returns>
        public static IDictionary<string, System.Predicate<object>> GetFiltersCollection(DependencyObject obj)
        {
            // A null obj yields a new dictionary that is stored nowhere, so filters added to it
            // are lost.
            IDictionary<string, System.Predicate<object>> result = obj?.GetValue(FiltersCollectionProperty) as IDictionary<string, System.Predicate<object>>;
            if (result == null)
            {
                // Created on first read and stored on obj, so later reads return this same
                // instance and callers can add filters without calling the setter.
                result = new Dictionary<string, System.Predicate<object>>();
                obj?.SetValue(FiltersCollectionProperty, result);
            }

            return result;
        }

        /// <summary>
        ///     Sets the FiltersCollection dependency property.
        /// </summary>
        /// <param name="obj">
        ///     The <see cref="DependencyObject" /> to which the property value is written.
        /// </param>
        /// <param name="value">Filters collection.</param>
        public static void SetFiltersCollection(DependencyObject obj, IDictionary<string, System.Predicate<object>> value)
        {
            // Passing null clears the stored collection, and the next GetFiltersCollection call
            // then creates an empty one.
            obj?.SetValue(FiltersCollectionProperty, value);
        }

        /// <summary>
        ///     Gets the <see cref="FilterMemberPathProperty" /> that identifies value of a one cell, that used for filtering
        /// </summary>
        public static string GetFilterMemberPath(DependencyObject obj)
        {
            // The property inherits, so a value set on an ancestor is returned here unless obj
            // sets its own.
            return obj?.GetValue(FilterMemberPathProperty) as string;
        }

        /// <summary>
        ///     Sets the property's value
        /// </summary>
        public static void SetFilterMemberPath(DependencyObject obj, string value)
        {
            obj?.SetValue(FilterMemberPathProperty, value);
        }
    }
}
