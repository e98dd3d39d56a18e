/*
 * Holds a cable conductor diameter and its cross section, and formats them for display. Setting
 * Diameter looks the cross section up in a per-instance table of standard pairs. For any other
 * diameter it computes the value and caches it, and it marks a zero diameter as a custom value.
 * ToString and ToLocalize print either the custom value text or the cross section and diameter
 * through a format resource. Equality and hashing use only the diameter.
 */
using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.TextResources;
using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Class represents diameter and cross sections metrics.
    /// </summary>
    public class CrossSectionValue : ILocalizable
    {
        /// <summary>
        /// Each instance starts with these six pairs and grows as new diameters are set.
        /// </summary>
        private readonly Dictionary<decimal, decimal> _diameterCrossSectionMapping = new Dictionary<decimal, decimal>
        {
            { 0.6M, 0.28M },
            { 0.8M, 0.5M },
            { 1M, 0.8M },
            { 1.13M, 1M },
            { 1.38M, 1.5M },
            { 1.78M, 2.5M }
        };

        private decimal _diameter;
        public decimal Diameter
        {
            get => _diameter;
            set
            {
                // Setting the current value again does nothing; the initial diameter is 0 and
                // IsCustomResistanceValue starts true, so a new instance already reads as custom.
                if (_diameter != value)
                {
                    _diameter = value;
                    CrossSection = GetCrossSectionByDiameter(_diameter);
                    IsCustomResistanceValue = _diameter == 0M;
                }
            }
        }

        public decimal CrossSection { get; private set; }

        public bool IsCustomResistanceValue { get; private set; } = true;

        public override string ToString()
        {
            return IsCustomResistanceValue
                ? Resources.CableDiameterCustomValue
                : string.Format(Resources.CableDiameterCrossSectionFormat, CrossSection, Diameter);
        }

        public string ToLocalize(ILocalizationService localizationService, string language)
        {
            ArgumentChecker.ThrowIfNullFast(localizationService);
            return IsCustomResistanceValue
                ? localizationService.GetValue(language, nameof(Resources.CableDiameterCustomValue))
                : string.Format(localizationService.GetValue(language, nameof(Resources.CableDiameterCrossSectionFormat)), CrossSection, Diameter);
        }

        public override bool Equals(object obj)
        {
            // Two values with the same diameter are equal whatever their cross sections, which
            // matches the hash below.
            return obj is CrossSectionValue csValue && Diameter == csValue.Diameter;
        }

        public override int GetHashCode()
        {
            return Diameter.GetHashCode();
        }

        private decimal GetCrossSectionByDiameter(decimal diameter)
        {
            if (!_diameterCrossSectionMapping.ContainsKey(diameter))
            {
                _diameterCrossSectionMapping[diameter] = CalculateCrossSection(diameter);
            }

            return _diameterCrossSectionMapping[diameter];
        }

        // S = pi * d^2 / 4
        // pi = 3.14159265358979;
        private decimal CalculateCrossSection(decimal diameter)
        {
            // The area is kept to two decimals by rounding through Convert.ToInt32. For d = 1.5,
            // pi * 2.25 / 4 = 1.76714..., times 100 is 176.71..., which rounds to 177 and gives
            // 1.77.
            return Convert.ToInt32(3.14159265358979M * diameter * diameter / 4 * 100) / 100M;
        }
    }
}
