/*
 * Represents a selectable BOM grouping by one property definition and reports selection changes to
 * the BOM service.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    public class BomGrouping
    {
        private IBomService _service;

        private bool _isSelected;

        public bool GroupingRefresh { get; set; } = true;

        public BomGrouping(IBomService service, PropertyDefinition definition, bool isSelected)
        {
            _service = service;
            this.PropertyDefinition = definition;
            // The field is set directly, so construction does not notify the service.
            _isSelected = isSelected;
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                _isSelected = value;
                // Every set notifies the service, even when the value is unchanged, and passes
                // GroupingRefresh, which starts as true.
                _service.GroupingsChanged(this, this.GroupingRefresh);
            }
        }

        public PropertyDefinition PropertyDefinition { get; private set; }
    }
}
