using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// ProjectCountryValidator 
    /// This validator is only working for the property ProjectCountry!!!!
    /// </summary>
    internal class ProjectCountryValidator : IPropertyValidator
    {
        private const string FallbackProjectCountry = "EmeaPortfolio";
        /// <summary>
        /// Any value not in CountriesList is replaced by the fallback; validation never fails.
        /// </summary>
        public bool ValidateValue(Node node, PropertyDefinition propertyDefinition, ref object value)
        {
            if (!PropertyDefinitions.CountriesList.Contains(value))
            {
                value = FallbackProjectCountry;
            }

            return true;
        }
    }
}
