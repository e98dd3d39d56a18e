namespace Ixdalin.VALVOZA.Application.Synchronization.Determiners;

/// <summary>
/// An enum to represent whether to synchronize Passcode, Data or Passcode and Data.
/// </summary>
internal enum MultiDeviceUserSynchronizationActionType
{
    /// <summary>
    /// Synchronize Passcode.
    /// </summary>
    Passcode = 0,

    /// <summary>
    /// Synchronize Data.
    /// </summary>
    Data = 1,

    /// <summary>
    /// Synchronize Passcode and Data.
    /// </summary>
    PasscodeAndData = 2
}
