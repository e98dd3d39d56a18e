/*
 * Holds a device serial number, limited to 512 characters by data-annotation validation, and an
 * optional thumbprint that may be null.
 */
using System.ComponentModel.DataAnnotations;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Devices;

public sealed class DeviceInfo
{
  [MaxLength(512)] public string SerialNumber { get; set; } = string.Empty;

  public string? Thumbprint { get; set; }
}
