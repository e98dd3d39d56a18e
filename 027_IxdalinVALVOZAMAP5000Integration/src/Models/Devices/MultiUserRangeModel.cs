namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;

/// <summary>
/// Represents a model with multi-user range of values.
/// </summary>
public sealed record MultiUserRangeModel
{
    #region Attributes

    /// <summary>
    /// Both ends are inclusive bounds fixed at construction.
    /// </summary>
    private readonly uint initialValue;
    private readonly uint finalValue;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="MultiUserRangeModel"/> class.
    /// </summary>
    /// <param name="initialValue">The initial value.</param>
    /// <param name="finalValue">The final value.</param>
    public MultiUserRangeModel(uint initialValue, uint? finalValue = null)
    {
        this.initialValue = initialValue;
        // When no final value is given, the range covers one value. For example, new
        // MultiUserRangeModel(5) gives 5 to 5. The two ends are stored as given, in either order.
        this.finalValue = finalValue.HasValue ? finalValue.Value : initialValue;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the initial value.
    /// </summary>
    /// <value>
    /// The initial value.
    /// </value>
    public uint InitialValue => this.initialValue;

    /// <summary>
    /// Gets the final value.
    /// </summary>
    /// <value>
    /// The final value.
    /// </value>
    public uint FinalValue => this.finalValue;

    #endregion
}
