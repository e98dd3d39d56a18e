namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    /// <summary>
    /// One property of one node as the selector or the list shows it: reads the value and sets it
    /// in a runtime transaction, with its possible values.
    /// </summary>
    public class PropertyDescriptor : INotifyPropertyChanged
    {
        private readonly IRuntime _runtime;
        private readonly ILogger _logger;

        public PropertyDescriptor(Node node, PropertyDecriptorDefinition definition, bool selector, IRuntime runtime, DisplayNameProvider displayNameProvider, ILogger logger)
        {
            Node = node;
            Definition = definition;
            IsSelector = selector;
            _runtime = runtime;
            DisplayNameProvider = displayNameProvider;
            _logger = logger;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Node Node { get; }

        public PropertyDecriptorDefinition Definition { get; }

        public bool IsSelector { get; }

        public DisplayNameProvider DisplayNameProvider { get; }

        public string PropertyId => Definition.Definition.PropertyId;

        public bool Enabled => Node.PropertyBag.IsPropertyEnabled(PropertyId);

        public bool IsReadOnly => Definition.IsReadOnly;

        public bool HasErrors => Node.Errors.HasPropertyErrors(PropertyId);

        public object Value
        {
            get => Node.PropertyBag.GetProperty(PropertyId);
            set
            {
                if (!Equals(value, Value))
                {
                    _logger?.UserAction(new Lazy<string>(() => $"Property {PropertyId} -> {value}"));
                    _runtime.DoTransaction((r, c) => Node.PropertyBag.SetProperty(PropertyId, value), "ImmediateSavingTransactionName");
                    RaiseUpdate();
                }
            }
        }

        public IEnumerable<PossibleValue> PossibleValues =>
            Definition.TemplateDefinition?.PossibleValuesProvider?.GetPossibleValues(Node, Definition.Definition);

        public PossibleValue PossibleValue
        {
            get
            {
                var value = Value;
                return PossibleValues?.FirstOrDefault(s => Equals(s.Value, value));
            }

            set
            {
                if (value != null)
                {
                    Value = value.Value;
                }
            }
        }

        public void RaiseUpdate()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PossibleValue)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Enabled)));
        }

        public override string ToString()
        {
            return Value?.ToString() ?? string.Empty;
        }
    }
}
