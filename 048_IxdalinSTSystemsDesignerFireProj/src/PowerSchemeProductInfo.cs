/*
 * Per-product power data built by PowerSchemeDataService: PIM currents after overrides, handlers,
 * output interfaces and allowed aux sources.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    internal class PowerSchemeProductInfo
    {
        public PowerSchemeCurrentData CurrentData { get; set; }

        public IPowerHandler Handler { get; set; }

        public string AuxPowerSource { get; set; }

        public IAuxPowerHandler AuxHandler { get; set; }

        /// <summary>
        /// -1 when the product has no matching down interface.
        /// </summary>
        public int PrimaryOutputInterfaceID { get; set; }

        public int AuxOutputInterfaceID { get; set; }

        /// <summary>
        /// Ids of aux provider products.
        /// </summary>
        public HashSet<int> AllowedPowerSources { get; set; }

        public decimal MinOutVolt { get; set; }

        public decimal MinOperVolt { get; set; }

        public int MinLoadRes { get; set; }

        public decimal MaxCurrConsNac { get; set; }
    }
}
