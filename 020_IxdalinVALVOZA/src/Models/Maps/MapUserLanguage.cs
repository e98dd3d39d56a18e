namespace Ixdalin.VALVOZA.Models.Maps;

/// <summary>
/// An enum containing the Map UserLanguage.
/// </summary>
internal enum MapUserLanguage
{
    /// <summary>
    /// English(US).
    /// </summary>
    EnUS,

    /// <summary>
    /// German(DE).
    /// </summary>
    DeDE,
    /// <summary>
    /// French(FR).
    /// </summary>
    FrFR,

    /// <summary>
    /// Dutch(NL).
    /// </summary>
    NlNL,

    /// <summary>
    /// Hungarian(HU).
    /// </summary>
    HuHU,

    /// <summary>
    /// Polish(PL).
    /// </summary>
    PlPL,

    /// <summary>
    /// Italian(IT).
    /// </summary>
    ItIT,

    /// <summary>
    /// Russian(RU).
    /// </summary>
    RuRU,

    /// <summary>
    /// Spanish(ES).
    /// </summary>
    EsES,

    /// <summary>
    /// Czech(CZ).
    /// </summary>
    CsCZ,

    /// <summary>
    /// Portuguese(PT).
    /// </summary>
    PtPT,

    /// <summary>
    /// Latvian(LV).
    /// </summary>
    LvLV,

    /// <summary>
    /// Romanian(RO).
    /// </summary>
    RoRO,

    /// <summary>
    /// Lithuanian(LT).
    /// </summary>
    LtLT
}
