using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    /// Represents a cell of the projection i.e. a peers ObjectsBag Property hold in the Columns Collection.
    /// </summary>
    public class ProjectionPropertyDescriptor : INotifyPropertyChanged
    {
        /// <summary>
        /// This is a cached list, and null means not yet loaded. RaiseUpdate clears it so the next
        /// read reloads.
        /// </summary>
        private IEnumerable<PossibleValue> _possibleValues;

        /// <summary>
        /// Initializes a new instance of the ProjectionPropertyDescriptor class.
        /// </summary>
        /// <param name="node">the associated node</param>
        /// <param name="definition">the projection property definition</param>
        /// <param name="available">if available for this node</param>
        /// <param name="cachedValue">the cached real value</param>
        public ProjectionPropertyDescriptor(ProjectionNode node, ProjectionPropertyDefinition definition, bool available, object cachedValue)
        {
            this.Node = node;
            this.Definition = definition;
            this.Available = available;
            this.CachedValue = cachedValue;
        }

        /// <summary>
        /// Indicator for property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the locly cached value.
        /// </summary>
        public object CachedValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the node is available in the current callstack.
        /// </summary>
        public bool Available { get; set; }

        /// <summary>
        /// Gets the column  description.
        /// </summary>
        public ProjectionPropertyDefinition Definition { get; }

        /// <summary>
        /// Gets or sets the associated hierarchical node.
        /// </summary>
        public ProjectionNode Node { get; set; }

        /// <summary>
        /// Gets a value indicating whether the column is enabled.
        /// </summary>
        public bool Enabled
        {
            // Both conditions must hold. When the cell is unavailable, the property bag is not
            // queried.
            get { return this.Available && this.Node.Node.PropertyBag.IsPropertyEnabled(this.Definition.PropertyId); }
        }

        /// <summary>
        /// Gets a value indicating whether the cell is readonly.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                bool storageProp = this.Definition.Definition.IsReadOnly;
                // A per-node override is stored under the id plus a suffix, e.g. property "Length"
                // uses key "LengthIsReadOnly". The node can only add read-only state. It cannot
                // make a read-only definition writable.
                string key = this.Definition.PropertyId + "IsReadOnly";
                // The key is checked first so a node without the override reads as false.
                bool nodeProp = this.Node.Node.PropertyBag.InternalStorage.ContainsKey(key) && this.Node.Node.PropertyBag.GetProperty<bool>(key);
                return storageProp || nodeProp;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the cell has errors.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return this.Node.Node.Errors.HasPropertyErrors(this.Definition.PropertyId);
            }
        }

        /// <summary>
        /// Gets or sets the cell value.
        /// </summary>
        public object Value
        {
            get
            {
                // Disabled cells show null instead of the stored value.
                if (Enabled)
                {
                    return this.Node.Node.PropertyBag.GetProperty(this.Definition.PropertyId);
                }

                return null;
            }

            set
            {
                // The comparison uses the raw stored value, not the Enabled-gated getter.
                // Assigning an equal value, including null to null, skips logging and the
                // transaction.
                if (!object.Equals(value, this.Node.Node.PropertyBag.GetProperty(this.Definition.PropertyId)))
                {
                    var runtimeContext = this.Node.Node.RuntimeContext;
                    runtimeContext.Logger.UserAction(new Lazy<string>(() => $"Grid - Property {this.Definition.PropertyId} -> {value}"));
                    runtimeContext.PropertyService.GetProperties(this.Node.Node, null, true);
                    runtimeContext.Runtime.DoTransaction((r, c) => this.Node.Node.PropertyBag.SetProperty(this.Definition.PropertyId, value), "ImmediateSavingTransactionName");
                }
            }
        }

        /// <summary>
        /// Gets or sets possible value for the column.
        /// </summary>
        public PossibleValue PossibleValue
        {
            get
            {
                // Reloading first means the first read fills the cache.
                ReloadPossibleValues();
                if (_possibleValues != null && Enabled)
                {
                    var val = this.Value;
                    // Returns null when the current value matches no entry.
                    return _possibleValues.FirstOrDefault(s => s.Value.Equals(val));
                }

                return null;
            }

            set
            {
                // A null selection is ignored, so it never clears the value.
                if (value != null)
                {
                    this.Value = value.Value;
                }
            }
        }

        /// <summary>
        /// Gets the possible values of the column.
        /// </summary>
        public IEnumerable<PossibleValue> PossibleValues
        {
            get
            {
                ReloadPossibleValues();

                // This can be null when there is no provider or the cell is disabled.
                return _possibleValues;
            }
        }

        /// <summary>
        /// Method that raises all possible property changes that are valid when
        /// the value however has not changed.
        /// </summary>
        public void RaiseUpdate()
        {
            this.Notify(this.PropertyChanged, nameof(Value));
            this.Notify(this.PropertyChanged, nameof(Enabled));
            this.Notify(this.PropertyChanged, nameof(HasErrors));
            this.Notify(this.PropertyChanged, nameof(IsReadOnly));

            // Cells without a provider have no possible values, so only provider cells reset the
            // cache and raise these.
            if (this.Definition.Definition.TemplateDefinition.PossibleValuesProvider != null)
            {
                this._possibleValues = null;
                this.Notify(this.PropertyChanged, nameof(PossibleValue));
                this.Notify(this.PropertyChanged, nameof(PossibleValues));
            }
        }

        /// <summary>
        ///  Reloads the possiblevalues if changed
        /// </summary>
        private void ReloadPossibleValues()
        {
            // The cache is filled only while enabled. Reads while disabled leave it null, so
            // values load once the cell becomes enabled.
            if (this.Definition.Definition.TemplateDefinition.PossibleValuesProvider != null &&
                _possibleValues == null && Enabled)
            {
                _possibleValues = this.Definition.Definition.TemplateDefinition.PossibleValuesProvider.GetPossibleValues(this.Node.Node, this.Definition.Definition.Definition);
            }
        }
    }
}
