/*
 * Translates St4 codes into the country names used by the availability handler: status codes read
 * from a VkORG attribute go through one table, and region codes through another. Both methods
 * return a new list, so callers may extend it without changing the tables.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal static class CountryProvider
    {
        /// <summary>
        /// Map St4 regions to countries
        /// </summary>
        private static readonly Dictionary<string, List<string>> MappingCountriesFromRegions =
            new Dictionary<string, List<string>>
                {
                    {"10CBT-DE", new List<string> {"GermanySTIE", "NetherlandsSTIE"} }
                };

        /// <summary>
        /// Map St4 countries to Systems Designer countries
        /// </summary>
        private static readonly Dictionary<string, List<string>> MappingCountriesFromStatus =
            new Dictionary<string, List<string>>
                {
                    { "0049", new List<string> { "Denmark", "Estonia", "Latvia", "Lithuania", "Sweden" } },
                    { "0059", new List<string> { "Spain" } },
                    { "0569", new List<string> { "Albania", "Argentina", "Bolivia", "BosniaAndHerzegovina", "Brazil", "Bulgaria", "Chile", "Colombia", "CostaRica", "Croatia", "Ecuador", "Georgia", "Greece", "Guatemala", "Hungary", "Israel", "Kazakhstan", "Kosovo", "Macedonia", "Malta", "Mexico", "Montenegro", "Nicaragua", "Panama", "Paraguay", "Peru", "Poland", "Romania", "Serbia", "Slovenia", "Ukraine", "Uruguay", "Uzbekistan", "Venezuela" } },
                    { "0599", new List<string> { "CzechRepublic", "Slovakia" } },
                    { "0625", new List<string> { "Cambodia", "HongKong", "Indonesia", "Myanmar", "Vietnam" } },
                    { "0629", new List<string> { "Singapore" } },
                    { "15B9", new List<string> { "Azerbaijan", "Cameroon", "Egypt", "Morocco", "Namibia", "Nigeria", "SouthAfrica", "Turkey" } },
                    { "2F09", new List<string> { "Portugal" } },
                    { "3A19", new List<string> { "Italy" } },
                    { "44F9", new List<string> { "Thailand" } },
                    { "48F9", new List<string> { "Belarus", "RussianFederation" } },
                    { "54F9", new List<string> { "Bangladesh", "India", "Malaysia", "Maldives", "SriLanka" } },
                    { "59C9", new List<string> { "Iraq", "Jordan", "Lebanon", "Oman", "Pakistan", "Qatar", "SaudiArabia", "UnitedArabEmirates" } },
                    { "60F9", new List<string> { "Philippines" } },
                    { "6789", new List<string> { "Austria", "Germany", "Switzerland" } },
                    { "7989", new List<string> { "Belgium", "Luxemburg" } },
                    { "5109", new List<string> { "Netherlands" } },
                };

        /// <summary>
        /// Looks up one status code by exact, case-sensitive match. An unknown code gives an empty
        /// list, which the availability handler treats as nothing to record. Example: "0599" gives
        /// CzechRepublic and Slovakia.
        /// </summary>
        public static List<string> ConvertToCountriesFromSt4Status(string st4CodeCountry)
        {
            var result = new List<string>();
            if (MappingCountriesFromStatus.ContainsKey(st4CodeCountry))
            {
                result.AddRange(MappingCountriesFromStatus[st4CodeCountry].ToList());
            }

            return result;
        }

        /// <summary>
        /// Each region is looked up on its own and unknown regions are skipped. Results are
        /// concatenated in input order with no de-duplication, so a region listed twice contributes
        /// its countries twice. Example: ["10CBT-DE", "X"] gives GermanySTIE and NetherlandsSTIE.
        /// Matching is exact, so surrounding spaces prevent a match.
        /// </summary>
        public static List<string> ConvertToCountriesFromSt4Regions(List<string> regions)
        {
            var result = new List<string>();
            foreach (var region in regions)
            {
                if (MappingCountriesFromRegions.ContainsKey(region))
                {
                    result.AddRange(MappingCountriesFromRegions[region].ToList());
                }
            }

            return result;
        }
    }
}
