namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// A user option (application setting) with its default value and possible values; the value
    /// the user chose is kept in the defaults storage.
    /// </summary>
    public class PropertyDefaultsDefinition : INotifyPropertyChanged
    {
        private readonly IPropertyDefaultsStorage _storage;
        private bool _visible = true;
        private bool _enabled = true;

        public PropertyDefaultsDefinition(
            ILocalizationService localizationService,
            ILanguageService languageService,
            IPropertyDefaultsStorage storage,
            string id,
            string optionsTemplate,
            string optionsLocation,
            object defaultValue,
            IStaticValuesProvider valuesProvider,
            string displayName)
        {
            _storage = storage;
            PropertyId = id;
            OptionsTemplate = optionsTemplate;
            OptionsLocation = optionsLocation;
            DefaultValue = defaultValue;
            Type = defaultValue?.GetType() ?? typeof(string);
            DisplayNameProvider = new DisplayNameProvider(localizationService, languageService, displayName ?? id);
            PossibleValues = valuesProvider?.PossibleValues.ToList() ?? new List<PossibleValue>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string PropertyId { get; }

        public Type Type { get; }

        public string OptionsTemplate { get; }

        public string OptionsLocation { get; }

        public object DefaultValue { get; }

        public DisplayNameProvider DisplayNameProvider { get; }

        public List<PossibleValue> PossibleValues { get; }

        public bool Visible
        {
            get => _visible;
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    RaisePropertyChanged(nameof(Visible));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user can change the option.
        /// </summary>
        public bool Enabled
        {
            get => _enabled;
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    RaisePropertyChanged(nameof(Enabled));
                }
            }
        }

        /// <summary>
        /// Gets or sets the chosen value (the default while none is stored).
        /// </summary>
        public object Value
        {
            get => _storage.Get(PropertyId, DefaultValue, Type);
            set => SetValue(value);
        }

        /// <summary>
        /// Stores a new value; returns false when it equals the current one.
        /// </summary>
        protected virtual bool SetValue(object value)
        {
            if (Equals(Value, value))
            {
                return false;
            }

            _storage.Set(PropertyId, value);
            RaisePropertyChanged(nameof(Value));
            return true;
        }

        protected void RaisePropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public override string ToString()
        {
            return PropertyId;
        }
    }
}
