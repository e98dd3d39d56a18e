/*
 * Carries one user record's fields as settable properties and can copy itself through ICloneable.
 * Every string property starts as empty rather than null.
 */
using System;
using Ixdalin.VALVOZA.MAP5000.Client;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;

public sealed class MapUserModelPost
    : ICloneable
{
  public string Id { get; set; } = string.Empty;

  public string FirstName { get; set; } = string.Empty;

  public string LastName { get; set; } = string.Empty;

  public string Passcode { get; set; } = string.Empty;

  public Client.UserBasicDataUserType UserType { get; set; }

  public string AccessModel { get; set; } = string.Empty;

  public bool Active { get; set; }

  public string ActiveFrom { get; set; } = string.Empty;

  public string ActiveUntil { get; set; } = string.Empty;

  public MapSmartKeyAccessType? SmartkeyAccessType { get; set; }

  public string SmartkeyModelName { get; set; } = string.Empty;

  public string SmartkeyToken { get; set; } = string.Empty;

  public bool IsOiiUser { get; set; }

  public bool IsOiiUserKpUser { get; set; }

  public bool UseExtendedDelay { get; set; }

  public UserBasicDataLanguage Language { get; set; }

  public bool PasscodeChangeRequested { get; set; }

  public long UserModelSyncID { get; set; }

  /// <summary>
  /// Returns a shallow MemberwiseClone, so callers must cast the object result back to
  /// MapUserModelPost. Reassigning any property on the copy leaves the original unchanged.
  /// </summary>
  public object Clone()
  {
    return MemberwiseClone();
  }
}
