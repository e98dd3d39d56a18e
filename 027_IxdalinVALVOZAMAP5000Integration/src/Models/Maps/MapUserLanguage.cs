namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps
{
    /// <summary>
    /// Defines the available locations of the MAP user.
    /// </summary>
    public enum MapUserLanguage
    {
        /// <summary>
        /// Locate for United States of America.
        /// </summary>
        EnUS,

        /// <summary>
        /// Locate for Germany.
        /// </summary>
        DeDE,

        /// <summary>
        /// Locate for France.
        /// </summary>
        FrFR,

        /// <summary>
        /// Locate for Netherlands.
        /// </summary>
        NlNL,

        /// <summary>
        /// Locate for Hungaria.
        /// </summary>
        HuHU,

        /// <summary>
        /// Locate for Poland.
        /// </summary>
        PlPL,

        /// <summary>
        /// Locate for Italy.
        /// </summary>
        ItIT,

        /// <summary>
        /// Locate for Russia.
        /// </summary>
        RuRU,

        /// <summary>
        /// Locate for Spain.
        /// </summary>
        EsES,

        /// <summary>
        /// Locate for Czech Republic.
        /// </summary>
        CsCZ,

        /// <summary>
        /// Locate for Portugal.
        /// </summary>
        PtPT,

        /// <summary>
        /// Locate for Latvia.
        /// </summary>
        LvLV,

        /// <summary>
        /// Locate for Romania.
        /// </summary>
        RoRO,

        /// <summary>
        /// Locate for Lithuania.
        /// </summary>
        LtLT

    }
}
