/*
 * Says whether a multi-device user action covers the passcode, the data, or both.
 */
namespace Ixdalin.VALVOZA.Synchronization.Determiners;

internal enum MultiDeviceUserSynchronizationActionType
{
    Passcode,
    Data,
    PasscodeAndData
}
