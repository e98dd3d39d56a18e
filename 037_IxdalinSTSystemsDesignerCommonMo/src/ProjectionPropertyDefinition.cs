using System;
using System.Collections.Generic;
using System.ComponentModel;
using Autofac;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Represents a column of the projection.
    /// </summary>
    public class ProjectionPropertyDefinition : INotifyPropertyChanged
    {
        /// <summary>
        /// Represents the real blank value of the entry
        /// </summary>
        public const string Blank = "";

        /// <summary>
        /// The logger to write error messages to.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Store if the column is shown in the live view.
        /// </summary>
        private bool _isColumn = false;

        /// <summary>
        /// Store if the column is used for grouping.
        /// </summary>
        private bool _isGroup = false;

        /// <summary>
        /// Starts with none clicked.
        /// </summary>
        private ProjectionSortingDirection _sorting = ProjectionSortingDirection.None;

        /// <summary>
        /// Filter data for sorting and filtering in the grid
        /// </summary>
        private ProjectionFilterData _filterData;

        /// <summary>
        /// Initializes a new instance of the ProjectionPropertyDefinition class.
        /// </summary>
        /// <param name="definition">Projection Column Definition</param>
        /// <param name="service">associated projection service</param>
        /// <param name="localizationService">the localization service</param>
        /// <param name="logger">the logger service</param>
        public ProjectionPropertyDefinition(PropertyDecriptorDefinition definition, IDataProjectionService service, ILocalizationService localizationService, ILogger logger)
        {
            // Definition is assigned before PropertyId is read from it. Service is assigned before
            // the aggregator reads its LanguageCode.
            _logger = logger;
            Definition = definition;
            Service = service;
            // PropertyId is copied once here. Assigning a new Definition later does not change it.
            this.PropertyId = Definition.Definition.PropertyId;
            Aggregator = new ProjectionAggregator(this, localizationService, Service.LanguageCode);
            _filterData = new ProjectionFilterData();
        }

        /// <summary>
        /// Raised when a property changed that is relevant for external components.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the Column Properties
        /// </summary>
        public PropertyDecriptorDefinition Definition { get; set; }

        /// <summary>
        /// Gets or sets the aggregator assigned to the definition.
        /// </summary>
        public ProjectionAggregator Aggregator { get; set; }

        /// <summary>
        /// Gets the associated projection service.
        /// </summary>
        public IDataProjectionService Service { get; private set; }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.Definition.Definition.DisplayNameProvider.GetDisplayName(this.Service.LanguageCode);
            }
        }

        /// <summary>
        /// Gets the id of the property used.
        /// </summary>
        public string PropertyId { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the column is filtered.
        /// </summary>
        public bool IsFiltering
        {
            get
            {
                return this.FilterData.Filter.Count > 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the column is active, i.e. selected as column or used in grouping.
        /// </summary>
        public bool IsActive { get; private set; }

        /// <summary>
        /// Any property changed that makes a deep refresh necessary
        /// </summary>
        public bool DeepChangingPropery { get; private set; }

        /// <summary>
        /// Gets or sets the filter set for this column.
        /// </summary>
        public ProjectionFilterData FilterData
        {
            get
            {
                return _filterData;
            }

            set
            {
                _filterData = value;
                this.Notify(PropertyChanged, nameof(FilterData));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the property value is shown as a column
        /// in the live view. Note that technical properties may not be shown in a column.
        /// </summary>
        public bool IsColumn
        {
            get
            {
                return _isColumn;
            }

            set
            {
                // Lazy defers formatting of the message until the logger reads its Value. The
                // setter does not check for an unchanged value, so assigning the current value
                // still logs and calls the service.
                this._logger.UserAction(new Lazy<string>(() => $"Grid - Column '{PropertyId}', Show column '{value}'"));

                // The field and flags are updated before the service call, so the service sees the
                // new IsActive and DeepChangingPropery.
                _isColumn = value;
                RefreshFlags();
                Service.SetColumn(this, value);
                this.Notify(PropertyChanged, nameof(IsColumn));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the property value is used in the grouping.
        ///  Note that technical properties may not be used for grouping.
        /// </summary>
        public bool IsGroup
        {
            get
            {
                return _isGroup;
            }

            set
            {
                this._logger.UserAction(new Lazy<string>(() => $"Grid - Column '{PropertyId}', Use in grouping '{value}'"));

                _isGroup = value;
                RefreshFlags();
                Service.SetGroup(this, value);
                this.Notify(PropertyChanged, nameof(IsGroup));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the column should be sorted ascending 
        /// i.e. small to large. Requested values such as text must be sortable of course.
        /// </summary>
        public bool IsAscending
        {
            get
            {
                return _sorting == ProjectionSortingDirection.Ascending;
            }

            set
            {
                this._logger.UserAction(new Lazy<string>(() => $"Grid - Column '{PropertyId}' sort ascending '{value}'"));

                // Only one sort direction is stored. Setting this true replaces Descending.
                // Setting it false clears whatever direction is set, including Descending.
                _sorting = value ? ProjectionSortingDirection.Ascending : ProjectionSortingDirection.None;
                RefreshSorting();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the column should be sorted descending 
        /// i.e. large to small. Requested values such as text must be sortable of course.
        /// </summary>
        public bool IsDescending
        {
            get
            {
                return _sorting == ProjectionSortingDirection.Descending;
            }

            set
            {
                this._logger.UserAction(new Lazy<string>(() => $"Grid - Column '{PropertyId}' sort descending '{value}'"));

                // Setting this false clears Ascending as well, since both share one field.
                _sorting = value ? ProjectionSortingDirection.Descending : ProjectionSortingDirection.None;
                RefreshSorting();
            }
        }

        /// <summary>
        /// Checks, if the passed object is null or equals the blank entry.
        /// </summary>
        /// <param name="x">the passed object</param>
        /// <returns>true, if object is blank</returns>
        public static bool IsBlank(object x)
        {
            // Only null and the empty string count as blank. A string of spaces does not.
            return x == null || object.Equals(x, Blank);
        }

        /// <summary>
        /// Sets a given filter set on this method.
        /// </summary>
        /// <param name="filter">the new filter set</param>
        public void SetFilter(HashSet<object> filter)
        {
            // Entries are copied into the existing set rather than replacing it, so FilterData
            // keeps its instance and no FilterData change is raised. An empty set removes all
            // filtering.
            this.FilterData.Filter.Clear();
            filter.ForEach(r => this.FilterData.Filter.Add(r));
            RefreshFlags();
            this.Notify(PropertyChanged, nameof(IsFiltering));
        }

        /// <summary>
        /// Refreshes the flags i.e. IsActive and IsDeepChange
        /// </summary>
        public void RefreshFlags()
        {
            // Showing a column marks it active but never forces a deep refresh. Only grouping,
            // sorting or a non-empty filter do.
            this.IsActive = this._isGroup || this._isColumn;
            this.DeepChangingPropery = this._isGroup || (_sorting != ProjectionSortingDirection.None) || (this.FilterData.Filter.Count > 0);
        }

        /// <summary>
        /// Resets the property definition to a defined filtering state
        /// </summary>
        /// <param name="isColumn">new column selection</param>
        /// <param name="isGroup">new group selection</param>
        public void Reset(bool isColumn, bool isGroup)
        {
            // Fields are written directly, bypassing the setters. Nothing is logged, the service
            // is not called, and a change is raised only when the value actually differs.
            if (_isGroup != isGroup)
            {
                _isGroup = isGroup;
                this.Notify(PropertyChanged, nameof(IsGroup));
            }

            if (_isColumn != isColumn)
            {
                _isColumn = isColumn;
                this.Notify(PropertyChanged, nameof(IsColumn));
            }

            // Flags are computed before sorting and filter are cleared below.
            this.RefreshFlags();
            // Sorting and filter are reset without raising IsAscending, IsDescending, FilterData
            // or IsFiltering.
            this._sorting = ProjectionSortingDirection.None;
            this._filterData = new ProjectionFilterData();
        }

        /// <summary>
        /// Sets a new language code for the localization.
        /// </summary>
        /// <param name="language">the new language code.</param>
        public void SetLanguageCode(string language)
        {
            // DisplayName reads Service.LanguageCode, not this argument. The raised change shows
            // new text only if the service already holds the new code.
            this.Notify(PropertyChanged, nameof(DisplayName));
            this.Aggregator.SetLanguageCode(language);
        }

        /// <summary>
        /// Indicates the Refreshing of the Sorting
        /// </summary>
        private void RefreshSorting()
        {
            // Flags are refreshed first so the service sees the current DeepChangingPropery. Both
            // direction properties are raised because one assignment can change both.
            RefreshFlags();
            Service.SetSorting(this, _sorting);
            this.Notify(PropertyChanged, nameof(IsAscending));
            this.Notify(PropertyChanged, nameof(IsDescending));
        }
    }
}
