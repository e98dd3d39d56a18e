using System.ComponentModel.DataAnnotations;

namespace Ixdalin.VALVOZA.Models.Devices;

/// <summary>
/// Base class for many devices model.
/// </summary>
[System.Diagnostics.DebuggerDisplay($"{{{nameof(Ip)}}} : {{{nameof(UserName)}}} / {{{nameof(Password)}}}")]
public class DeviceConnectionConfig : Checkable
{
    /// <summary>
    ///  Device Id in MAP 5000.
    /// </summary>
    public Guid? MapDeviceID { get; set; }

    /// <summary>
    /// Media IP address of device
    /// </summary>
    [MaxLength(512)]
    public string Ip { get; set; } = string.Empty;

    /// <summary>
    /// Port of device.
    /// </summary>
    public ushort Port { get; set; }

    /// <summary>
    /// Device login username  for connection
    /// </summary>
    [MaxLength(512)]
    public string UserName { get; set; } = string.Empty;

    /// <summary>
    /// Device password for connection
    /// </summary>
    [MaxLength(512)]
    public string Password { get; set; } = string.Empty;

    /// <summary>
    /// SHA256 certificate of MPC
    /// </summary>
    public string? Thumbprint { get; set; }

    /// <summary>
    /// Clear all secure data
    /// </summary>
    public void ClearsSecureData()
    {
        // Only the password and certificate thumbprint are cleared. Address, port and user name
        // remain, so the connection target is still known.
        Password = string.Empty;
        Thumbprint = null;
    }

    /// <summary>
    /// Check if password is empty
    /// </summary>
    /// <returns></returns>
    public bool IsEmptyPassword()
    {
        return IsEmptyPassword(Password);
    }

    /// <summary>
    /// Check if password is empty
    /// </summary>
    /// <returns></returns>
    public static bool IsEmptyPassword(string password)
    {
        // A password made only of whitespace counts as empty, as does a null one.
        return string.IsNullOrWhiteSpace(password);
    }
}
