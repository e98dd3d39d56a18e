namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.ComponentModel;

    /// <summary>
    /// A row of the data projection: a node or a group of nodes.
    /// </summary>
    public abstract class ProjectionItem : INotifyPropertyChanged
    {
        protected ProjectionItem(IDataProjectionService service, long uniqueId)
        {
            Service = service;
            UniqueId = uniqueId;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IDataProjectionService Service { get; }

        /// <summary>
        /// Gets the id that orders rows that compare equal otherwise.
        /// </summary>
        public long UniqueId { get; }

        public ProjectionGroup Parent { get; set; }

        public abstract bool IsGroup { get; }

        /// <summary>
        /// Gets or sets the node whose values sort this row.
        /// </summary>
        public abstract ProjectionNode ComparableNode { get; set; }

        public virtual string DisplayName => ToString();

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
