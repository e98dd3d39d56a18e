using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.Domain
{
    /// <summary>
    /// Summary item 
    /// </summary>
    public class SummaryItem
    {
        /// <summary>
        /// Gets or sets Id
        /// </summary>
        [Browsable(false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets ParentId
        /// </summary>
        [Browsable(false)]
        public string ParentId { get; set; }

        /// <summary>
        /// Gets or sets ChildrenCount
        /// </summary>
        [Browsable(false)]
        public int ChildrenCount { get; set; }

        /// <summary>
        /// Gets or sets IsGroup
        /// </summary>
        [Browsable(false)]
        public bool IsGroup { get; set; }

        /// <summary>
        /// Gets or sets Name
        /// </summary>
        [ReadOnly(true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets Description
        /// </summary>
        [ReadOnly(true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets Long description
        /// </summary>
        [ReadOnly(true)]
        public string LongDescription { get; set; }

        /// <summary>
        /// Gets or sets Ordering Number
        /// </summary>
        [DisplayName(@"Ordering Number")]
        [ReadOnly(true)]
        public string OrderingNumber { get; set; }

        /// <summary>
        /// Gets or sets Product
        /// </summary>
        [ReadOnly(true)]
        public string Product { get; set; }

        /// <summary>
        /// Gets or sets Quantity
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// Gets or sets Loop
        /// </summary>
        [ReadOnly(true)]
        public int? Loop { get; set; }

        /// <summary>
        /// Gets or sets Panel
        /// </summary>
        [ReadOnly(true)]
        public int? Panel { get; set; }

        /// <summary>
        /// Gets or sets Element
        /// </summary>
        [ReadOnly(true)]
        public int? Element { get; set; }

        /// <summary>
        /// Gets or sets SummaryItemType
        /// </summary>
        [Browsable(false)]
        public SummaryItemType SummaryItemType { get; set; }

        /// <summary>
        /// Gets or sets parent SummaryItemType
        /// </summary>
        [Browsable(false)]
        public SummaryItemType ParentDeviceType { get; set; }

        /// <summary>
        /// Gets or sets THe device unique identifier
        /// </summary>
        [Browsable(false)]
        public string Identifier { get; set; }

        /// <summary>
        /// Gets or sets ProjectId
        /// </summary>
        [Browsable(false)]
        public string ProjectId { get; set; }
        
        /// <summary>
        /// Browsable(false) hides the drawing object id from property grids while keeping it so a
        /// selected row can be traced back to its block.
        /// </summary>
        [Browsable(false)]
        public long AcadObjectId { set; get; }

        /// <summary>
        /// Note is the only text field marked editable, so in a property grid the user can change
        /// it but not the catalog or numbering fields above.
        /// </summary>
        [ReadOnly(false)]
        public string Note { get; set; }

        /// <summary>
        /// Gets the child items (panels, loops and devices under this item)
        /// </summary>
        [Browsable(false)]
        public ObservableCollection<SummaryItem> Items { get; } = new ObservableCollection<SummaryItem>();

        /// <summary>
        /// Gets or sets the block attribute values of a device item, saved with the project
        /// </summary>
        [Browsable(false)]
        public IDictionary<object, object> Properties { get; set; } = new Dictionary<object, object>();
    }
}
