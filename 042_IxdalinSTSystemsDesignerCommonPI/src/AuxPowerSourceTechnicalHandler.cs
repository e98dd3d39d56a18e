/*
 * Turns the auxiliary power supply sources listed under a technical element into one
 * semicolon-separated string of short source names. The handler takes its property name and key
 * through the TechnicalHandler base constructor. It overrides only ParseValue, which reads every
 * descendant's key attribute and translates it through a fixed table.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Ixdalin.ST.SystemsDesigner.Common.PIM.Imp
{
    internal class AuxPowerSourceTechnicalHandler : TechnicalHandler
    {
        /// <summary>
        /// Maps each full selection-data key to the short name placed in the output; each short
        /// name is the text after the final "SuppTypeAuxPowerSupplySource." segment of its key.
        /// Lookups are exact and case-sensitive, so a new source needs its full key added here
        /// before it can appear in a product's data.
        /// </summary>
        private Dictionary<string, string> _sourceMappings = new Dictionary<string, string>
                                                   {
                                                       {
                                                           "custom.Ixdalin.selectiondata.electrical.SuppTypeAuxPowerSupplySource.FPP",
                                                           "FPP"
                                                           },
                                                       {
                                                           "custom.Ixdalin.selectiondata.electrical.SuppTypeAuxPowerSupplySource.LSN",
                                                           "LSN"
                                                           },
                                                       {
                                                           "custom.Ixdalin.selectiondata.electrical.SuppTypeAuxPowerSupplySource.BCM",
                                                           "BCM"
                                                           },
                                                       {
                                                           "custom.Ixdalin.selectiondata.electrical.SuppTypeAuxPowerSupplySource.Rail",
                                                           "Rail"
                                                           },
                                                       {
                                                           "custom.Ixdalin.selectiondata.electrical.SuppTypeAuxPowerSupplySource.FLM-420-4-CON",
                                                           "FLM-420-4-CON"
                                                           },
                                                       {
                                                           "custom.Ixdalin.selectiondata.electrical.SuppTypeAuxPowerSupplySource.CZM",
                                                           "CZM"
                                                           },
                                                       {
                                                           "custom.Ixdalin.selectiondata.electrical.SuppTypeAuxPowerSupplySource.FMF-ADP-TTY",
                                                           "FMF-ADP-TTY"
                                                           },
                                                       {
                                                           "custom.Ixdalin.selectiondata.electrical.SuppTypeAuxPowerSupplySource.FPP-3000",
                                                           "FPP-3000"
                                                           },
                                                       {
                                                           "custom.Ixdalin.selectiondata.electrical.SuppTypeAuxPowerSupplySource.ENO",
                                                           "ENO"
                                                           },
                                                   };

        public AuxPowerSourceTechnicalHandler(string propertyName, string propertyKey)
            : base(
                   propertyName,
                   propertyKey)
        {
        }

        /// <summary>
        /// Descendants() walks the whole subtree in document order, so nested elements are included
        /// as well as direct children. Each one must carry a key attribute whose value is in
        /// _sourceMappings, or the lookup throws. Duplicates are kept. Example: two descendants
        /// keyed ...LSN and ...Rail yield "LSN;Rail", and an element with no descendants yields an
        /// empty string.
        /// </summary>
        protected override string ParseValue(XElement element)
        {
            IEnumerable<string> res = element.Descendants().Select(d => _sourceMappings[d.Attribute("key").Value]);
            return string.Join(";", res);
        }
    }
}
