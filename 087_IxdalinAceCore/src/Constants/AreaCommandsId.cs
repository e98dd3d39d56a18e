namespace Ixdalin.Ace.Core.Constants
{
    /// <summary>
    /// Command types implemented by Area Access Controllers.
    /// </summary>
    public static class AreaCommandsId
    {
        /// <summary>
        /// Command type strings for area commands. These have no class prefix, so each string must
        /// stay unique across all the command id classes.
        /// </summary>
        public const string SetPersonArea = "SetPersonArea";
        public const string SetAllPersonsArea = "SetAllPersonsArea";
        public const string GetAreaCounter = "GetAreaCounter";
        public const string GetPersonArea = "GetPersonArea";
    }
}
