using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    public enum DataValidationStates
    {
        Error,
        Success
    }

    public interface IDataValidator
    {
        DataValidationStates Validate(object value, out string errorMessage);
    }

    /// <summary>One field of a registration form.</summary>
    public interface IDataItem
    {
        string Name { get; }
        object Value { get; set; }
        string ErrorMessage { get; }
        bool IsValid { get; }
    }

    /// <summary>A choice with an id (for example a country code) and the text shown.</summary>
    public class SelectableValue : BaseViewModel
    {
        private bool _isSelected;

        public SelectableValue(string id, string displayName)
        {
            Id = id;
            DisplayName = displayName;
        }

        public string Id { get; }
        public string DisplayName { get; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        public override string ToString() => DisplayName;
    }

    /// <summary>A choice whose text the user types in (the "other" entry).</summary>
    public class EditableSelectableValue : SelectableValue
    {
        private string _editableValue;

        public EditableSelectableValue(string id, string displayName) : base(id, displayName)
        {
        }

        public string EditableValue
        {
            get { return _editableValue; }
            set
            {
                if (_editableValue != value)
                {
                    _editableValue = value;
                    OnPropertyChanged("EditableValue");
                }
            }
        }
    }

    /// <summary>A field whose value is one of a list of choices; it validates on every change.</summary>
    public class SelectDataItem : BaseViewModel, IDataItem
    {
        private readonly Action _valueChanged;
        private readonly IDataValidator _validator;
        private object _value;
        private string _errorMessage;

        public SelectDataItem(string name, Action valueChanged, List<SelectableValue> possibleValues, string hint,
            IDataValidator validator, string description)
        {
            Name = name;
            _valueChanged = valueChanged;
            PossibleValues = possibleValues;
            Hint = hint;
            _validator = validator;
            Description = description;
        }

        public string Name { get; }
        public string Hint { get; }
        public string Description { get; }
        public List<SelectableValue> PossibleValues { get; }

        public object Value
        {
            get { return _value; }
            set
            {
                if (!Equals(_value, value))
                {
                    _value = value;
                    Validate();
                    OnPropertyChanged("Value");
                    _valueChanged?.Invoke();
                }
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            private set
            {
                _errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        public bool IsValid => _validator == null || _validator.Validate(_value, out _) == DataValidationStates.Success;

        private void Validate()
        {
            string message = null;
            if (_validator != null)
            {
                _validator.Validate(_value, out message);
            }
            ErrorMessage = message;
        }
    }

    /// <summary>The lists the registration forms choose from.</summary>
    public static class PossibleValuesDataProvider
    {
        /// <summary>
        /// Countries by two-letter ISO code, named in the UI language, sorted by name.
        /// </summary>
        public static List<SelectableValue> GetCountriesList()
        {
            var regions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                RegionInfo region;
                try
                {
                    region = new RegionInfo(culture.Name);
                }
                catch (ArgumentException)
                {
                    continue;
                }
                if (region.TwoLetterISORegionName.Length == 2 && !regions.ContainsKey(region.TwoLetterISORegionName))
                {
                    regions.Add(region.TwoLetterISORegionName, region.DisplayName);
                }
            }
            return regions.OrderBy(r => r.Value, StringComparer.CurrentCulture)
                .Select(r => new SelectableValue(r.Key.ToUpperInvariant(),
                    TextResources.Countries.Countries.GetName(r.Key.ToUpperInvariant()) ?? r.Value)).ToList();
        }
    }

    public static class CultureHelper
    {
        /// <summary>The UI language as two capitals, for example "EN" or "SL" (AboutViewModel maps "SL" to "SI").</summary>
        public static string GetCultureCode() => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpperInvariant();
    }
}
