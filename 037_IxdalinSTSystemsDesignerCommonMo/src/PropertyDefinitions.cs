/*
 * Gathers the string keys that identify properties, plus a set of country identifiers, so that
 * code storing or reading a property uses one shared literal. Lookups match the string values, not
 * the field names: renaming a field is harmless, but editing a value changes which property is
 * addressed. Most keys are const and are compiled into the calling code, while the few static
 * readonly ones are read at run time. CountriesList arranges a selection of the country constants
 * in a fixed, read-only order.
 */
using System.Collections.ObjectModel;

namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    /// <summary>
    ///     Constants that indicate which property ID of a <see cref="DevicePropertityValue" />
    ///     is used.
    /// </summary>
    public static class PropertyDefinitions
    {
        /// <summary>
        /// Because this is static readonly rather than const, it can't be a switch case or an
        /// attribute argument, and callers read it at run time instead of compiling its value in.
        /// </summary>
        public static readonly string PanelCategory = "PanelCategory";
        /// <summary>
        /// These values are "Lev1" to "Lev4", which are separate keys from the "Level1" and
        /// "Level2" values below.
        /// </summary>
        public const string Level1 = "Lev1";
        public const string Level2 = "Lev2";
        public const string Level3 = "Lev3";
        public const string Level4 = "Lev4";
        /// <summary>
        /// The key "Level1" belongs to ParentLevel1, not to Level1, whose key is "Lev1".
        /// </summary>
        public const string ParentLevel1 = "Level1";
        public const string ParentLevel2 = "Level2";
        public const string Category = "Category";
        /// <summary>
        /// String equality and the default dictionary comparer are case-sensitive, so this key
        /// matches only the uppercase "CTN".
        /// </summary>
        public const string Ctn = "CTN";
        public const string FullName = "FullName";
        public const string IsSelected = "IsSelected";
        public const string IsCopied = "IsCopied";
        public const string GivenName = "GivenName";
        public const string IsExpanded = "IsExpanded";
        /// <summary>
        /// The values carry a "BOM" prefix that the field names show only in part: SortingOrder's
        /// key is "BOMSortingOrder".
        /// </summary>
        public const string BomProductName = "BOMProductName";
        public const string SortingOrder = "BOMSortingOrder";
        public const string GroupPosition = "GroupPosition";
        public const string Count = "Count";
        public const string ProjectName = "ProjectName";
        public const string JustAdded = "JustAdded";
        public const string UniqueName = "UniqueName";
        public const string NavigateToChild = "NavigateToChild";
        public const string TestName = "TestName";
        public const string ProjectCountry = "ProjectCountry";
        public const string RegistrationCountry = "RegistrationCountry";
        public const string PortfolioMarker = "PortfolioMarker";
        public const string BlockSelector = "BlockSelector";
        public const string SAPNumber = "SAPNumber";
        public const string SAPMatDescription = "SAPMatDescription";
        public const string RedundancyAccordingToEN54 = "RedundancyAccordingToEN54";
        public const string DeviceType = "DeviceType";
        public const string Type = "Type";
        public const string Design = "Design";
        public const string DetectionType = "DetectionType";
        public const string Technology = "Technology";
        public const string Characteristics = "Characteristics";
        public const string DetectorHead = "DetectorHead";
        public const string AlarmDisplay = "AlarmDisplay";
        public const string Title = "Title";
        public const string Photo = "Photo";
        public const string Icon = "Icon";
        public const string TaxonomySelection = "TaxonomySelection";
        public const string CtnSuffix = "CtnSuffix";
        public const string TaxonomySuffix = "TaxonomySuffix";
        /// <summary>
        /// The values shorten the field names: "OPCExtensions" and "VAExtensions" drop the word
        /// Interface and use uppercase prefixes.
        /// </summary>
        public const string OpcExtensionsInterface = "OPCExtensions";
        public const string VaExtensionsInterface = "VAExtensions";
        public const string PanelNetworkingElementsInterface = "PanelNetworkingElements";
        /// <summary>
        /// Like PanelCategory, this is static readonly, so it is evaluated at run time and can't be
        /// used where a constant is required.
        /// </summary>
        public static readonly string NetworkingExtensionsInterface = "NetworkingExtensions";
        /// <summary>
        /// The trailing Property in the field name is not part of the key
        /// "DisplaysTextNotAllowedByNorm".
        /// </summary>
        public const string DisplaysTextNotAllowedByNormProperty = "DisplaysTextNotAllowedByNorm";
        public const string Vde0833Norm = "Vde0833Norm";
        public const string IsRedundant = "IsRedundant";
        public const string NeedsRedundancy = "NeedsRedundancy";
        public const string RedundancyManuallyRemoved = "RedundancyManuallyRemoved";
        /// <summary>
        /// The underscores are part of this key and must appear in any lookup.
        /// </summary>
        public const string Vde0833_Extinguishing_Common = "Vde0833_Extinguishing_Common";
        /// <summary>
        /// The key "EmeaPortfolio" differs from the field name, and it is the first entry of
        /// CountriesList.
        /// </summary>
        public const string ProjectCountryBUPortfolio = "EmeaPortfolio";
        /// <summary>
        /// The STIE keys are distinct from the plain country keys, so "AustriaSTIE" never equals
        /// ProjectCountryAustria. Only the Germany and Netherlands variants appear in
        /// CountriesList.
        /// </summary>
        public const string ProjectCountryAustriaSTIE = "AustriaSTIE";
        public const string ProjectCountryGermanySTIE = "GermanySTIE";
        public const string ProjectCountryNetherlandsSTIE = "NetherlandsSTIE";
        public const string ProjectCountrySwitzerlandSTIE = "SwitzerlandSTIE";

        /// <summary>
        /// Holds 82 entries in a fixed order: the portfolio key, the Germany and Netherlands STIE
        /// keys, a mostly alphabetical run of countries, then six Asian countries at the end. It
        /// references constants declared further down, which works because const values exist at
        /// compile time. A referenced field changed to static readonly below this line would still
        /// be null when this initializer runs, since static fields initialize in textual order.
        /// Callers can't add, remove or replace entries through the ReadOnlyCollection.
        /// </summary>
        public static readonly ReadOnlyCollection<string> CountriesList = new ReadOnlyCollection<string>(new[]
        {
            ProjectCountryBUPortfolio,
            ProjectCountryGermanySTIE,
            ProjectCountryNetherlandsSTIE,
            ProjectCountryAlbania,
            ProjectCountryArgentina,
            ProjectCountryAustria,
            ProjectCountryAzerbaijan,
            ProjectCountryBelgium,
            
            ProjectCountryBosniaAndHerzegovina,
            ProjectCountryBolivia,
            ProjectCountryBrazil,
            ProjectCountryBulgaria,
            ProjectCountryCameroon,
            ProjectCountryChile,
            ProjectCountryColombia,
            ProjectCountryCostaRica,
            ProjectCountryCroatia,
            ProjectCountryCzechRepublic,
            ProjectCountryDenmark,
            ProjectCountryEcuador,
            ProjectCountryEgypt,
            ProjectCountryEstonia,
            ProjectCountryGeorgia,
            ProjectCountryGermany,
            ProjectCountryGreece,
            ProjectCountryGuatemala,
            ProjectCountryHungary,
            ProjectCountryIndia,
            ProjectCountryIndonesia,
            ProjectCountryIraq,
            ProjectCountryIsrael,
            ProjectCountryItaly,
            ProjectCountryJordan,
            ProjectCountryKazakhstan,
            ProjectCountryKosovo,
            ProjectCountryLatvia,
            ProjectCountryLebanon,
            ProjectCountryLithuania,
            ProjectCountryLuxemburg,
            ProjectCountryMacedonia,
            ProjectCountryMalaysia,
            ProjectCountryMalta,
            ProjectCountryMexico,
            ProjectCountryMontenegro,
            ProjectCountryMorocco,
            ProjectCountryNamibia,
            ProjectCountryNetherlands,
            ProjectCountryNicaragua,
            ProjectCountryNigeria,
            ProjectCountryOman,
            ProjectCountryPakistan,
            ProjectCountryPanama,
            ProjectCountryParaguay,
            ProjectCountryPeru,
            ProjectCountryPhilippines,
            ProjectCountryPoland,
            ProjectCountryPortugal,
            ProjectCountryQatar,
            ProjectCountryRomania,
            ProjectCountrySaudiArabia,
            ProjectCountrySerbia,
            ProjectCountrySingapore,
            ProjectCountrySlovakia,
            ProjectCountrySlovenia,
            ProjectCountrySouthAfrica,
            ProjectCountrySpain,
            ProjectCountrySweden,
            ProjectCountrySwitzerland,
            ProjectCountryThailand,
            ProjectCountryTurkey,
            ProjectCountryUkraine,
            ProjectCountryUnitedArabEmirates,
            ProjectCountryUruguay,
            ProjectCountryUzbekistan,
            ProjectCountryVenezuela,
            ProjectCountryVietnam,
            ProjectCountryHongKong,
            ProjectCountryCambodia,
            ProjectCountryMaldives,
            ProjectCountryMyanmar,
            ProjectCountrySriLanka,
            ProjectCountryBangladesh
        });

        /// <summary>
        /// These static readonly keys sit between the list and the country constants, and their
        /// field names end in Property while their values don't.
        /// </summary>
        public static readonly string TreeViewMeasurerProperty = "TreeViewMeasurer";
        public static readonly string DrawingMeasurerProperty = "DrawingMeasurer";

        /// <summary>
        /// The constants are not declared in list order: Austria heads this block but comes after
        /// Argentina in CountriesList.
        /// </summary>
        public const string ProjectCountryAustria = "Austria";
        public const string ProjectCountryAlbania = "Albania";
        public const string ProjectCountryArgentina = "Argentina";
        public const string ProjectCountryAzerbaijan = "Azerbaijan";
        /// <summary>
        /// Belarus is declared but not included in CountriesList, and neither are Iran,
        /// RussianFederation and Senegal. A country appears in the list only when it has both a
        /// constant and a list entry.
        /// </summary>
        public const string ProjectCountryBelarus = "Belarus";
        public const string ProjectCountryBelgium = "Belgium";
        /// <summary>
        /// In CountriesList this entry comes before Bolivia, so the list order is not strictly
        /// alphabetical.
        /// </summary>
        public const string ProjectCountryBosniaAndHerzegovina = "BosniaAndHerzegovina";
        public const string ProjectCountryBolivia = "Bolivia";
        public const string ProjectCountryBrazil = "Brazil";
        public const string ProjectCountryBulgaria = "Bulgaria";
        public const string ProjectCountryCameroon = "Cameroon";
        public const string ProjectCountryChile = "Chile";
        public const string ProjectCountryColombia = "Colombia";
        /// <summary>
        /// Multi-word countries join their words without spaces, as in "CostaRica" and
        /// "UnitedArabEmirates".
        /// </summary>
        public const string ProjectCountryCostaRica = "CostaRica";
        public const string ProjectCountryCroatia = "Croatia";
        public const string ProjectCountryCzechRepublic = "CzechRepublic";
        public const string ProjectCountryDenmark = "Denmark";
        public const string ProjectCountryEcuador = "Ecuador";
        public const string ProjectCountryEgypt = "Egypt";
        public const string ProjectCountryEstonia = "Estonia";
        public const string ProjectCountryGeorgia = "Georgia";
        /// <summary>
        /// Germany and Netherlands each appear twice in CountriesList: once as the STIE key near
        /// the top and once as the plain key in the alphabetical run.
        /// </summary>
        public const string ProjectCountryGermany = "Germany";
        public const string ProjectCountryGreece = "Greece";
        public const string ProjectCountryGuatemala = "Guatemala";
        public const string ProjectCountryHungary = "Hungary";
        public const string ProjectCountryIndia = "India";
        public const string ProjectCountryIndonesia = "Indonesia";
        public const string ProjectCountryIran = "Iran";
        public const string ProjectCountryIraq = "Iraq";
        public const string ProjectCountryIsrael = "Israel";
        public const string ProjectCountryItaly = "Italy";
        public const string ProjectCountryJordan = "Jordan";
        public const string ProjectCountryKazakhstan = "Kazakhstan";
        public const string ProjectCountryKosovo = "Kosovo";
        public const string ProjectCountryLatvia = "Latvia";
        public const string ProjectCountryLebanon = "Lebanon";
        public const string ProjectCountryLithuania = "Lithuania";
        public const string ProjectCountryLuxemburg = "Luxemburg";
        public const string ProjectCountryMacedonia = "Macedonia";
        public const string ProjectCountryMalaysia = "Malaysia";
        public const string ProjectCountryMalta = "Malta";
        public const string ProjectCountryMexico = "Mexico";
        public const string ProjectCountryMontenegro = "Montenegro";
        public const string ProjectCountryMorocco = "Morocco";
        public const string ProjectCountryNamibia = "Namibia";
        public const string ProjectCountryNetherlands = "Netherlands";
        public const string ProjectCountryNicaragua = "Nicaragua";
        public const string ProjectCountryNigeria = "Nigeria";
        public const string ProjectCountryOman = "Oman";
        public const string ProjectCountryPakistan = "Pakistan";
        public const string ProjectCountryPanama = "Panama";
        public const string ProjectCountryParaguay = "Paraguay";
        public const string ProjectCountryPeru = "Peru";
        public const string ProjectCountryPhilippines = "Philippines";
        public const string ProjectCountryPoland = "Poland";
        public const string ProjectCountryPortugal = "Portugal";
        public const string ProjectCountryQatar = "Qatar";
        public const string ProjectCountryRomania = "Romania";
        public const string ProjectCountryRussianFederation = "RussianFederation";
        public const string ProjectCountrySaudiArabia = "SaudiArabia";
        public const string ProjectCountrySenegal = "Senegal";
        public const string ProjectCountrySerbia = "Serbia";
        public const string ProjectCountrySingapore = "Singapore";
        public const string ProjectCountrySlovakia = "Slovakia";
        public const string ProjectCountrySlovenia = "Slovenia";
        public const string ProjectCountrySouthAfrica = "SouthAfrica";
        public const string ProjectCountrySpain = "Spain";
        public const string ProjectCountrySweden = "Sweden";
        /// <summary>
        /// Only the plain key is in CountriesList; SwitzerlandSTIE, like AustriaSTIE, is not.
        /// </summary>
        public const string ProjectCountrySwitzerland = "Switzerland";
        public const string ProjectCountryThailand = "Thailand";
        public const string ProjectCountryTurkey = "Turkey";
        public const string ProjectCountryUkraine = "Ukraine";
        public const string ProjectCountryUnitedArabEmirates = "UnitedArabEmirates";
        public const string ProjectCountryUruguay = "Uruguay";
        public const string ProjectCountryUzbekistan = "Uzbekistan";
        public const string ProjectCountryVenezuela = "Venezuela";
        public const string ProjectCountryVietnam = "Vietnam";
        /// <summary>
        /// These six follow Vietnam both here and at the end of CountriesList, in the same order
        /// and outside the alphabetical run.
        /// </summary>
        public const string ProjectCountryHongKong = "HongKong";
        public const string ProjectCountryCambodia = "Cambodia";
        public const string ProjectCountryMaldives = "Maldives";
        public const string ProjectCountryMyanmar = "Myanmar";
        public const string ProjectCountrySriLanka = "SriLanka";
        public const string ProjectCountryBangladesh = "Bangladesh";
    }
}
