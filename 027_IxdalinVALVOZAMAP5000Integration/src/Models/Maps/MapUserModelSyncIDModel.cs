namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;

/// <summary>
/// Represents the VALVOZA User Model.
/// </summary>
public sealed record MapUserModelSyncIDModel
{
    #region Attributes

    #endregion

    #region Properties

    /// <summary>
    /// Gets the user model synchronize id.
    /// </summary>
    /// <value>
    /// The user model synchronize id.
    /// </value>
    public long UserModelSyncID { get; init; }

    #endregion
}
