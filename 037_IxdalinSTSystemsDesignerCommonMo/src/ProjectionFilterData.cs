/*
 * Holds the filter state for one projection property and, as a command, asks that property's
 * service to apply the filter; CanExecute always returns true, and the change event keeps no
 * handlers.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;

    public class ProjectionFilterData : ICommand
    {
        /// <summary>
        /// The hash set ignores duplicate filter values.
        /// </summary>
        public HashSet<object> Filter { get; } = new HashSet<object>();

        public List<ProjectionFilterDataItem> Items { get; } = new List<ProjectionFilterDataItem>();

        public event EventHandler CanExecuteChanged
        {
            add
            {
            }

            remove
            {
            }
        }

        public ProjectionPropertyDefinition Property { get; set; }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // Property must be set before Execute runs; the command parameter is ignored.
            this.Property.Service.ApplyFilter(this.Property);
        }
    }
}
