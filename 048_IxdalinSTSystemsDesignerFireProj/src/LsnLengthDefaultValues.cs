namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI;

/// <summary>
/// Including two rule constants for lsn length calculation of lsn_0300 and lsn_1500
/// </summary>
internal static class LsnLengthDefaultValues
{
    /// <summary>
    /// Declares the initial default value for the input voltage when the n-th device in the line is = 1 {V}
    /// </summary>
    public static readonly decimal U0 = 30M;

    /// <summary>
    /// Declares the initial default minimum voltage for the end device [V]
    /// </summary>
    public static readonly decimal Uend = 15M;

    /// <summary>
    /// Declares the default transmission current {A}
    /// </summary>
    public static readonly decimal Itr = 0.012M;

    /// <summary> Declares the default idle current or in otherwords constant current {A} </summary>
    public static readonly decimal Ifl = 0.018M;

    /// <summary>
    /// Declares the LSN0300 (500 Kbit) maximum voltage drop per device (defined how many devices can be connected until the minimum voltage is reached)
    /// in [V] before safety factor
    /// </summary>
    public static readonly decimal Lsn0300DropElement = 205M;

    /// <summary>
    /// Declares the LSN0300 (500 Kbit) maximum voltage drop per meters (defined how many meters can be connected until the minimum voltage is reached)
    /// in [V] before safety factor
    /// </summary>
    public static readonly decimal Lsn0300DropMeters = 400M;

    /// <summary>
    /// Declares the LSN0300 (500 Kbit) the difference value of the input voltage [V] before safety factor
    /// </summary>
    public static readonly decimal Lsn0300Diff = 50M;

    /// <summary>
    /// Declares the LSN1500, 3000 (1000 Kbit) maximum voltage drop per device (defined how many devices can be connected until the minimum voltage is reached)
    /// in [V] before safety factor</summary>
    public static readonly decimal Lsn1500DropElement = 33M;

    /// <summary>
    /// Declares the LSN1500, 3000 (1000 Kbit) maximum voltage drop per meter (defined how many meters can be connected until the minimum voltage is reached)
    /// in [V] before safety factor</summary>
    public static readonly decimal Lsn1500DropMeters = 1800M;

    /// <summary>
    /// Declares the LSN1500, 3000 (1000 Kbit) the difference value of the input voltage [V] before safety factor</summary>
    public static readonly decimal Lsn1500Diff = 220M;

    /// <summary> Declares the safety factor by the calculation </summary>
    public static readonly decimal SafetyFactorDiff = 0.4M;

    /// <summary>
    /// Declares the default of the cables resistance value in ohm
    /// </summary>
    public static readonly decimal DefaultCableResistance = 0.0178M;

    /// <summary>
    /// Declares the default of the FET resistance value in ohm
    /// </summary>
    public static readonly decimal DefaultResistanceFet = 0.35M;

    /// <summary>
    /// Declares the default important length value.<br />
    /// A lsn length value below this value does not cause troubles.
    /// </summary>
    public static readonly decimal StandardLsnLengthValue = 1600M;

    /// <summary>
    /// Declares the constant for formula division 1/2
    /// </summary>
    public static readonly decimal RepInFormulaDivision1By2 = 0.5M;
}
