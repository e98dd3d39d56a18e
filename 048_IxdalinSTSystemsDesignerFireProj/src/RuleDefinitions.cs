/*
 * Holds string constants that name product rules. Other code can use these constants as rule keys
 * instead of repeating the literals, so changing a value here changes the key everywhere that
 * constant is used.
 */
namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI
{
    /// <summary>
    /// Definitions for all product rules.
    /// </summary>
    public class RuleDefinitions
    {
        public const string Vde0833_Transmission = "Vde0833_Transmission";
        public const string Vde0833_4Con = "Vde0833_4con";
        public const string Vde0833_ProductsNotCompliant = "Vde0833_ProductsNotCompliant";
        public const string Vde0833_Dedication = "Vde0833_Dedication";
        public const string Vde0833_Supervision = "Vde0833_Supervision";
        public const string Vde0833_Extinguishing = "Vde0833_Extinguishing";
        public const string Vde0833_SafetyFactor = "Vde0833_SafetyFactor";
        public const string FireBrigadeRedundancy = "FireBrigadeRedundancy";
        public const string Vde0833_LimitLHD_I8R1 = "Vde0833_LimitLHD_I8R1";
    }
}
