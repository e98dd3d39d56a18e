using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.VALVOZA.Domain.Exceptions.Persons;

[Serializable]
[ExcludeFromCodeCoverage]
public sealed class PersonLoginIDInUseException : Exception
{
    public string LoginID { get; }

    public string DeviceName { get; }

    public PersonLoginIDInUseException(string loginID, string deviceName)
        : base($"The login ID '{loginID}' is already in use on the device '{deviceName}'.")
    {
        LoginID = loginID;
        DeviceName = deviceName;
    }
}
