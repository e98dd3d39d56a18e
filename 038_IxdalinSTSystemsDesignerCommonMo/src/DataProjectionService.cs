using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// Projects the rooted nodes of the model into the rows of the data projection grid: one row
    /// per node with the values of the active properties, filtered by the checked values of each
    /// filtered property, grouped by the grouping properties (group rows aggregate the column
    /// values) and sorted by the sorting properties. The projection is rebuilt after every
    /// committed transaction once it has been shown.
    /// </summary>
    internal class DataProjectionService : IDataProjectionService, IRuntimeCommitObserver, INotifyPropertyChanged
    {
        private readonly IRuntime _runtime;
        private readonly IModelHelper _helper;
        private readonly IPropertyService _propertyService;
        private readonly ILocalizationService _localizationService;
        private readonly ILanguageService _languageService;
        private readonly ILogger _logger;
        private readonly Lazy<ISelectionManager> _selectionManager;
        private readonly IEnumerable<IProjectionTemplateProvider> _templateProviders;
        private readonly DataProjectionList _list;
        private readonly ProjectionComparer _comparer;
        private List<ProjectionPropertyDefinition> _properties;
        private ProjectionTemplate _currentTemplate;
        private ProjectionGroup _root;
        private long _uniqueId;
        private bool _shown;

        public DataProjectionService(
            IRuntime runtime,
            IModelHelper helper,
            IPropertyService propertyService,
            ILocalizationService localizationService,
            ILanguageService languageService,
            ILogger logger,
            Lazy<ISelectionManager> selectionManager,
            IEnumerable<IProjectionTemplateProvider> templateProviders)
        {
            _runtime = runtime;
            _helper = helper;
            _propertyService = propertyService;
            _localizationService = localizationService;
            _languageService = languageService;
            _logger = logger;
            _selectionManager = selectionManager;
            _templateProviders = templateProviders;
            _list = new DataProjectionList(this);
            _comparer = new ProjectionComparer(this);
            _languageService.LanguageChangeEvent += (s, e) => SetLanguageCode();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<ProjectionColumn> Columns { get; } = new ObservableCollection<ProjectionColumn>();

        /// <summary>
        /// Gets every property that can be shown in the grid.
        /// </summary>
        public IEnumerable<ProjectionPropertyDefinition> Properties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = _propertyService.PropertyDecriptorDefinitions
                        .Where(d => !string.IsNullOrEmpty(d.TemplateDefinition?.DataProjectionTemplate))
                        .GroupBy(d => d.Definition.PropertyId)
                        .Select(g => new ProjectionPropertyDefinition(g.First(), this, _localizationService, _logger))
                        .ToList();
                    _properties.ForEach(p => p.FilterData.Property = p);
                }

                return _properties;
            }
        }

        public IList<ProjectionItem> List
        {
            get
            {
                EnsureShown();
                return _list;
            }
        }

        public ProjectionGroup Root
        {
            get
            {
                EnsureShown();
                return _root;
            }
        }

        /// <summary>
        /// Gets the grouping properties, outermost first.
        /// </summary>
        public List<ProjectionPropertyDefinition> Groupings { get; } = new List<ProjectionPropertyDefinition>();

        /// <summary>
        /// Gets the sorting properties, the first sorted decides first.
        /// </summary>
        public List<ProjectionPropertyDefinition> Sorting { get; } = new List<ProjectionPropertyDefinition>();

        public IEnumerable<ProjectionTemplate> Templates => _templateProviders.SelectMany(p => p.Templates);

        public ProjectionTemplate CurrentTemplate
        {
            get => _currentTemplate;
            set
            {
                _currentTemplate = value;
                ApplyTemplate(value);
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentTemplate)));
            }
        }

        public string LanguageCode => _languageService.CurrentLanguage.Key;

        /// <summary>
        /// Gets the row selected in the grid (the row of the node selected in the model).
        /// </summary>
        public ProjectionItem SelectedItem { get; private set; }

        /// <summary>
        /// Gets the selected cells: the rows of a cell range and the column it lies in.
        /// </summary>
        public IReadOnlyList<ProjectionNode> SelectedCells { get; private set; } = new ProjectionNode[0];

        public ProjectionColumn SelectedColumn { get; private set; }

        public void SetTemplate(string templateId)
        {
            CurrentTemplate = Templates.First(t => t.Id == templateId);
        }

        public void ApplyFilter(ProjectionPropertyDefinition property)
        {
            ArgumentChecker.ThrowIfNullFast(property);
            var items = property.FilterData.Items;
            // all values checked is no filter
            var filter = items.All(i => i.IsChecked)
                ? new HashSet<object>()
                : new HashSet<object>(items.Where(i => i.IsChecked).Select(i => i.Value));
            property.SetFilter(filter);
            Rebuild();
        }

        public void SetColumn(ProjectionPropertyDefinition property, bool isColumn)
        {
            ArgumentChecker.ThrowIfNullFast(property);
            var column = Columns.OfType<ProjectionColumnProperty>().FirstOrDefault(c => c.Property == property);
            if (isColumn && column == null)
            {
                Columns.Add(new ProjectionColumnProperty { Property = property, Service = this });
            }
            else if (!isColumn && column != null)
            {
                Columns.Remove(column);
            }

            Rebuild();
        }

        public void SetGroup(ProjectionPropertyDefinition property, bool isGroup)
        {
            ArgumentChecker.ThrowIfNullFast(property);
            Groupings.Remove(property);
            if (isGroup)
            {
                Groupings.Add(property);
            }

            Rebuild();
        }

        public void SetSorting(ProjectionPropertyDefinition property, ProjectionSortingDirection sorting)
        {
            ArgumentChecker.ThrowIfNullFast(property);
            Sorting.Remove(property);
            if (sorting != ProjectionSortingDirection.None)
            {
                Sorting.Add(property);
            }

            Rebuild();
        }

        public void SetExpanded(ProjectionGroup group, bool isExpanded)
        {
            ArgumentChecker.ThrowIfNullFast(group);
            for (var g = group; g != null; g = g.Parent)
            {
                g.ItemsCount = CountRows(g);
            }

            RaiseReset();
        }

        public void ExpandAll(bool expand)
        {
            if (_root == null)
            {
                return;
            }

            ForEachGroup(_root, g => g.SetExpanded(expand));
            RecountRows(_root);
            RaiseReset();
        }

        /// <summary>
        /// Selects the cells of a column from the row of the item down (or up) over extent rows;
        /// only cells of node rows in property columns can be selected.
        /// </summary>
        public bool SetSelected(ProjectionItem item, ProjectionColumn column, int extent)
        {
            if (!(item is ProjectionNode) || !(column is ProjectionColumnProperty))
            {
                return false;
            }

            var start = _list.IndexOf(item);
            var end = start + (extent == 0 ? 1 : extent);
            var from = Math.Min(start, end);
            var to = Math.Max(start, end);
            SelectedColumn = column;
            SelectedCells = _list.Skip(from).Take(to - from).OfType<ProjectionNode>().ToList();
            return true;
        }

        /// <summary>
        /// Selects the node of the first added node row in the model; returns that row.
        /// </summary>
        public ProjectionItem SetSelected(IList added, IList removed)
        {
            var row = added?.OfType<ProjectionNode>().FirstOrDefault();
            if (row == null)
            {
                return null;
            }

            SelectedItem = row;
            if (_selectionManager.Value.State.InputNode != row.Node)
            {
                _selectionManager.Value.SetSelected(row.Node);
            }

            return row;
        }

        /// <summary>
        /// Takes the selection of the model: the row of the selected node becomes the selected row.
        /// </summary>
        public void SyncSelection()
        {
            var node = _selectionManager.Value.State.InputNode;
            SelectedItem = _list.OfType<ProjectionNode>().FirstOrDefault(r => r.Node == node);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedItem)));
        }

        public void RuntimeChanged(IRuntimeTransaction transaction)
        {
            ArgumentChecker.ThrowIfNullFast(transaction);
            if (!_shown)
            {
                return;
            }

            var active = new HashSet<string>(Properties.Where(p => p.IsActive || p.DeepChangingPropery).Select(p => p.PropertyId));
            var history = transaction.Context.Changes.History;
            if (history.Any(c => c is RuntimeChangeNode || c is RuntimeChangeConnection
                                 || (c is RuntimeChangeProperty p && active.Contains(p.PropertyId))))
            {
                Rebuild();
            }
        }

        /// <summary>
        /// Builds the rows again from the model and tells the grid.
        /// </summary>
        public void Rebuild()
        {
            _shown = true;
            _root = new ProjectionGroup(this, _uniqueId++) { Level = -1 };
            _root.InitChildren(new ProjectionSortedCollection<ProjectionItem>(_comparer));
            var active = Properties.Where(p => p.IsActive || p.DeepChangingPropery).ToList();
            var rows = CreateRows(active);

            foreach (var filtered in active)
            {
                FillFilterItems(filtered, rows);
            }

            var filters = active.Where(p => p.IsFiltering).ToList();
            foreach (var row in rows.Where(r => filters.All(f => f.FilterData.Filter.Contains(Key(r, f)))))
            {
                AddRow(row, active);
            }

            RecountRows(_root);
            RaiseReset();
        }

        private void EnsureShown()
        {
            if (!_shown)
            {
                Rebuild();
            }
        }

        private List<ProjectionNode> CreateRows(List<ProjectionPropertyDefinition> active)
        {
            var rows = new List<ProjectionNode>();
            if (_runtime.Root == null)
            {
                return rows;
            }

            long order = 0;
            foreach (var node in _helper.GetChildren(_runtime.Root).Where(n => n != _runtime.Root && n.IsRooted))
            {
                var row = new ProjectionNode(node, this, _uniqueId++) { Order = order++, IsAvailable = true };
                var ids = new HashSet<string>(_propertyService.GetProperties(node).Select(d => d.PropertyId));
                foreach (var property in active)
                {
                    var available = ids.Contains(property.PropertyId);
                    var value = available ? node.PropertyBag.GetProperty(property.PropertyId) : null;
                    row.Values[property] = new ProjectionPropertyDescriptor(row, property, available, value);
                }

                rows.Add(row);
            }

            return rows;
        }

        private static object Key(ProjectionNode row, ProjectionPropertyDefinition property)
        {
            return row.Values.TryGetValue(property, out var value) && value.Available && value.CachedValue != null
                       ? value.CachedValue
                       : ProjectionPropertyDefinition.Blank;
        }

        private void FillFilterItems(ProjectionPropertyDefinition property, List<ProjectionNode> rows)
        {
            var filter = property.FilterData.Filter;
            property.FilterData.Items.Clear();
            property.FilterData.Items.AddRange(rows.Select(r => Key(r, property)).Distinct()
                .Select(v => new ProjectionFilterDataItem
                {
                    Value = v,
                    DisplayName = ProjectionPropertyDefinition.IsBlank(v) ? string.Empty : property.Definition.Definition.Formatter.GetString(property.Definition.Definition, LanguageCode, v),
                    IsChecked = filter.Count == 0 || filter.Contains(v)
                })
                .OrderBy(i => i.DisplayName, StringComparer.CurrentCulture));
        }

        private void AddRow(ProjectionNode row, List<ProjectionPropertyDefinition> active)
        {
            var parent = _root;
            foreach (var grouping in Groupings)
            {
                var key = Key(row, grouping);
                if (!parent.SubGroups.TryGetValue(key, out var group))
                {
                    group = new ProjectionGroup(this, _uniqueId++)
                    {
                        PropertyDefinition = grouping,
                        Value = ProjectionPropertyDefinition.IsBlank(key) ? null : key,
                        Level = parent.Level + 1,
                        Parent = parent,
                        AttachedNode = row,
                        ComparableNode = row
                    };
                    group.InitChildren(new ProjectionSortedCollection<ProjectionItem>(_comparer));
                    foreach (var column in Columns.OfType<ProjectionColumnProperty>())
                    {
                        group.Aggregators[column.Property] = new ProjectionAggregator(column.Property, _localizationService, LanguageCode);
                    }

                    parent.SubGroups.Add(key, group);
                    parent.Children.Add(group);
                }

                foreach (var aggregator in group.Aggregators)
                {
                    if (row.Values.TryGetValue(aggregator.Key, out var value) && value.Available)
                    {
                        aggregator.Value.Add(value.CachedValue, row.Node.Count);
                    }
                }

                parent = group;
            }

            row.Parent = parent;
            parent.Children.Add(row);
        }

        private static int CountRows(ProjectionGroup group)
        {
            return group.Children.Sum(c => 1 + (c is ProjectionGroup g && g.IsExpanded ? g.ItemsCount : 0));
        }

        private static void RecountRows(ProjectionGroup group)
        {
            foreach (var child in group.Children.OfType<ProjectionGroup>())
            {
                RecountRows(child);
            }

            group.ItemsCount = CountRows(group);
        }

        private static void ForEachGroup(ProjectionGroup group, Action<ProjectionGroup> action)
        {
            foreach (var child in group.Children.OfType<ProjectionGroup>())
            {
                action(child);
                ForEachGroup(child, action);
            }
        }

        private void ApplyTemplate(ProjectionTemplate template)
        {
            Groupings.Clear();
            Sorting.Clear();
            Columns.Clear();
            Columns.Add(new ProjectionColumnGrouping(_localizationService) { Service = this });
            foreach (var property in Properties)
            {
                var isColumn = template?.Columns?.Contains(property.PropertyId) ?? false;
                var isGroup = template?.Groups?.Contains(property.PropertyId) ?? false;
                property.Reset(isColumn, isGroup);
                property.FilterData.Property = property;
                var filter = template?.Filters?.FirstOrDefault(f => f.Item1 == property.PropertyId);
                if (filter != null)
                {
                    property.SetFilter(new HashSet<object>(filter.Item2));
                }
            }

            // columns and groups keep the template's order
            foreach (var id in template?.Columns ?? new string[0])
            {
                var property = Properties.FirstOrDefault(p => p.PropertyId == id);
                if (property != null)
                {
                    Columns.Add(new ProjectionColumnProperty { Property = property, Service = this });
                }
            }

            Groupings.AddRange((template?.Groups ?? new string[0]).Select(id => Properties.FirstOrDefault(p => p.PropertyId == id)).Where(p => p != null));
            Rebuild();
        }

        private void SetLanguageCode()
        {
            var language = LanguageCode;
            _properties?.ForEach(p => p.SetLanguageCode(language));
            if (_root != null)
            {
                ForEachGroup(_root, g => g.SetLanguageCode(language));
            }
        }

        private void RaiseReset()
        {
            new ProjectionChangeRecorder(false, _list).Raise();
        }
    }
}
