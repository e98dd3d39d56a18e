/*
 * A group row in a data projection that holds a grouping value, aggregators per property, keyed
 * subgroups and sorted children, and that toggles its own expansion as a command. Setting
 * IsExpanded updates local state, raises a change notification and reports the change to the
 * property definition's service, while SetExpanded only updates state and notifies. Its display
 * text comes from the property formatter when one exists, and otherwise from Value.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Input;

    using Ixdalin.ST.SystemsDesigner.Foundation;

    public class ProjectionGroup : ProjectionItem, INotifyPropertyChanged, ICommand
    {
        /// <summary>
        /// Groups start expanded.
        /// </summary>
        private bool _isExpanded = true;

        public ProjectionGroup(IDataProjectionService service, long uniqueId) : base(service, uniqueId)
        {
        }

        public event EventHandler CanExecuteChanged;

        public Dictionary<ProjectionPropertyDefinition, ProjectionAggregator> Aggregators { get; } = new Dictionary<ProjectionPropertyDefinition, ProjectionAggregator>();

        public Dictionary<object, ProjectionGroup> SubGroups { get; } = new Dictionary<object, ProjectionGroup>();

        public ProjectionPropertyDefinition PropertyDefinition { get; set; }

        public object Value { get; set; }

        public override bool IsGroup
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Children stays null until InitChildren is called.
        /// </summary>
        public ProjectionSortedCollection<ProjectionItem> Children { get; private set; }

        public ProjectionNode AttachedNode { get; set; }

        /// <summary>
        /// The value is stored as set, whereas ProjectionNode always returns itself here.
        /// </summary>
        public override ProjectionNode ComparableNode { get; set; }

        public int Level { get; set; }

        public string DisplayName
        {
            get { return this.ToString(); }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                // Unchanged values are skipped, so neither a notification nor a service call
                // happens for them; PropertyDefinition must be non-null when the value changes.
                if (this.IsExpanded != value)
                {
                    this.SetExpanded(value);
                    this.PropertyDefinition.Service.SetExpanded(this, value);
                }
            }
        }

        public int ItemsCount { get; set; }

        /// <summary>
        /// This changes state and raises IsExpanded without calling the service, so a call made
        /// from the service side does not loop back into Service.SetExpanded.
        /// </summary>
        public void SetExpanded(bool value)
        {
            _isExpanded = value;
            this.RaisePropertyChanged("IsExpanded");
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // The toggle goes through the IsExpanded setter, so it also reaches the service before
            // CanExecuteChanged is raised.
            this.IsExpanded = !this.IsExpanded;
            this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public void InitChildren(ProjectionSortedCollection<ProjectionItem> children)
        {
            this.Children = children;
        }

        public override string ToString()
        {
            // The fallbacks apply in order: formatter text, then Value.ToString(), then an empty
            // string; for example, with no definition and a Value of 3, the group shows "3".
            if (this.PropertyDefinition != null)
            {
                var definition = this.PropertyDefinition.Definition.Definition;
                if (definition.Formatter != null)
                {
                    return definition.Formatter.GetString(definition, this.PropertyDefinition.Service.LanguageCode, this.Value);
                }
            }

            if (this.Value != null)
            {
                return this.Value.ToString();
            }

            return string.Empty;
        }

        public void SetLanguageCode(string language)
        {
            // The language argument is not stored; raising DisplayName makes listeners read
            // ToString again, which uses the service's language code.
            RaisePropertyChanged(nameof(DisplayName));
        }
    }
}
