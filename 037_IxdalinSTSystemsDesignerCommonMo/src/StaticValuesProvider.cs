namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A fixed list of option values; each value's display name is the text of its key.
    /// </summary>
    public class StaticValuesProvider : IStaticValuesProvider
    {
        public StaticValuesProvider(ILocalizationService localizationService, ILanguageService languageService, params object[] values)
        {
            PossibleValues = values.Select(v => new PossibleValue
            {
                Value = v,
                DisplayNameProvider = new DisplayNameProvider(localizationService, languageService, v?.ToString())
            }).ToList();
        }

        public IEnumerable<PossibleValue> PossibleValues { get; }
    }
}
