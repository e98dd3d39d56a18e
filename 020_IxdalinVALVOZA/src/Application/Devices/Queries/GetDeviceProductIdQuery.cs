namespace Ixdalin.VALVOZA.Application.Devices.Queries;

/// <summary>
/// The connection data needed to ask a panel for its product id (address, login, device).
/// </summary>
internal sealed record GetDeviceProductIdQuery(string IPV4, string LoginId, Guid? DeviceId, string? Passcode, ushort Port);
