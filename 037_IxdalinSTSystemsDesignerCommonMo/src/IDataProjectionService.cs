namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Projects the nodes of the model into a list of rows, grouped, filtered and sorted by
    /// property columns (the data projection grid).
    /// </summary>
    public interface IDataProjectionService
    {
        ObservableCollection<ProjectionColumn> Columns { get; }

        IEnumerable<ProjectionPropertyDefinition> Properties { get; }

        IList<ProjectionItem> List { get; }

        ProjectionGroup Root { get; }

        IEnumerable<ProjectionTemplate> Templates { get; }

        ProjectionTemplate CurrentTemplate { get; set; }

        string LanguageCode { get; }

        void SetTemplate(string templateId);

        void ApplyFilter(ProjectionPropertyDefinition property);

        void SetColumn(ProjectionPropertyDefinition property, bool isColumn);

        void SetGroup(ProjectionPropertyDefinition property, bool isGroup);

        void SetSorting(ProjectionPropertyDefinition property, ProjectionSortingDirection sorting);

        void SetExpanded(ProjectionGroup group, bool isExpanded);

        void ExpandAll(bool expand);

        bool SetSelected(ProjectionItem item, ProjectionColumn column, int extent);

        ProjectionItem SetSelected(IList added, IList removed);

        void SyncSelection();
    }
}
