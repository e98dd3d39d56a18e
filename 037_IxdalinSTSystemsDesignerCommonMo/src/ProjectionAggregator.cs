namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// Collects the values of one property over the rows of a group and shows them in the group
    /// row: through the property's aggregation representer, or the value itself when all rows agree.
    /// </summary>
    public class ProjectionAggregator
    {
        private readonly ProjectionPropertyDefinition _property;
        private readonly ILocalizationService _localizationService;
        private readonly SortedList<object, ProjectionAggregatorValueInfo> _values = new SortedList<object, ProjectionAggregatorValueInfo>(new ValueComparer());
        private string _languageCode;
        private int _nullCount;

        public ProjectionAggregator(ProjectionPropertyDefinition property, ILocalizationService localizationService, string languageCode)
        {
            _property = property;
            _localizationService = localizationService;
            _languageCode = languageCode;
        }

        public SortedList<object, ProjectionAggregatorValueInfo> Values => _values;

        /// <summary>
        /// Gets the text shown in the group row.
        /// </summary>
        public string Info
        {
            get
            {
                var definition = _property.Definition.Definition;
                if (definition.AggragationRepresenter != null)
                {
                    return definition.AggragationRepresenter.GetResult(definition, _values, _languageCode);
                }

                if (_values.Count == 1 && _nullCount == 0)
                {
                    var value = _values.Keys[0];
                    return definition.Formatter != null ? definition.Formatter.GetString(definition, _languageCode, value) : value.ToString();
                }

                return string.Empty;
            }
        }

        public void Add(object value, int count)
        {
            if (value == null)
            {
                _nullCount += count;
                return;
            }

            if (!_values.TryGetValue(value, out var info))
            {
                info = new ProjectionAggregatorValueInfo();
                _values.Add(value, info);
            }

            info.Count += count;
        }

        public void Remove(object value, int count)
        {
            if (value == null)
            {
                _nullCount -= count;
                return;
            }

            if (_values.TryGetValue(value, out var info))
            {
                info.Count -= count;
                if (info.Count <= 0)
                {
                    _values.Remove(value);
                }
            }
        }

        public void Clear()
        {
            _values.Clear();
            _nullCount = 0;
        }

        public void SetLanguageCode(string language)
        {
            _languageCode = language;
        }

        public override string ToString()
        {
            return Info;
        }

        private class ValueComparer : IComparer<object>
        {
            public int Compare(object x, object y)
            {
                if (x is System.IComparable cx && x.GetType() == y?.GetType())
                {
                    return cx.CompareTo(y);
                }

                return string.CompareOrdinal(x?.ToString(), y?.ToString());
            }
        }
    }
}
