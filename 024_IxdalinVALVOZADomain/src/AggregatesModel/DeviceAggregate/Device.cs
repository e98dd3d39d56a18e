/*
 * Models a device aggregate that holds identity fields, login credentials, a position made of a
 * group and an order, a network address, a product id, a synchronization status and its
 * assignments. Every property has a private setter, so after construction all changes go through
 * the Update, Change and Exclude methods. The constructor and both UpdateCredentials overloads
 * send credentials through ValidateUsername and ValidatePassword, so the same format rules apply
 * at creation and on change. A new device always starts with Secure set to true, and only
 * ChangeToUnsecure and Update can clear it.
 */
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAssignmentAggregate;
using Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceGroupAggregate;
using Ixdalin.VALVOZA.Domain.Attributes;
using Ixdalin.VALVOZA.Domain.Exceptions.Devices;
using Ixdalin.VALVOZA.Domain.SeedWork;
using System.Text.RegularExpressions;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.DeviceAggregate;

public sealed class Device : Entity, IAggregateRoot
{
    /// <summary>
    /// Accepts 8 to 32 characters, each in the ASCII range '!' to '~' (codes 33 to 126), so spaces
    /// and non-ASCII letters are rejected. For example 'admin_01' passes and 'admin' fails on
    /// length. A match running longer than two seconds throws RegexMatchTimeoutException instead of
    /// returning.
    /// </summary>
    private static readonly Regex _usernameRegex = new("^[!-~]{8,32}$", RegexOptions.Compiled, TimeSpan.FromSeconds(2));
    /// <summary>
    /// Lookaheads demand at least one uppercase letter, one lowercase letter, one digit and one
    /// character from the listed special set. The main class then allows only those letters, digits
    /// and specials, 12 to 64 characters long. For example 'Abcdefgh1!xy' (12 characters) matches,
    /// while the same string with a space added or without the '!' does not.
    /// </summary>
    private static readonly Regex _passwordRegex = new("^(?=.*[A-Z])(?=.*[a-z])(?=.*\\d)(?=.*[~!@#\\$%\\^\\*\\(\\)\\-\\+=\\{\\}\\[\\]\\|:;\\\"\\,\\?&_])[A-Za-z\\d~!@#\\$%\\^\\*\\(\\)\\-\\+=\\{\\}\\[\\]\\|:;\\\"\\,\\?&_]{12,64}$", RegexOptions.Compiled, TimeSpan.FromSeconds(2));

    /// <summary>
    /// Sets no properties and skips all validation.
    /// </summary>
    private Device() { }

    /// <summary>
    /// Required strings are checked for null or empty first, then the four reference arguments
    /// through null-coalescing throws, each with its own exception type so the failing argument can
    /// be told apart. description and deviceGroup are stored without checks and may be null.
    /// </summary>
    public Device(string name,
                  string description,
                  int order,
                  string thumbprint,
                  string username,
                  string password,
                  DeviceGroup deviceGroup,
                  DeviceNetworkAddress networkAddress,
                  DeviceProductId productId,
                  DeviceSynchronizationStatus synchronizationStatus,
                  IReadOnlyCollection<DeviceAssignment> deviceAssignments)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new DeviceBadNameException();
        }

        if (string.IsNullOrEmpty(thumbprint))
        {
            throw new DeviceBadThumbprintException();
        }

        if (string.IsNullOrEmpty(username))
        {
            throw new DeviceBadUsernameException();
        }

        if (string.IsNullOrEmpty(password))
        {
            throw new DeviceBadPasswordException();
        }

        NetworkAddress = networkAddress ?? throw new DeviceBadNetworkAddressException();
        ProductId = productId ?? throw new DeviceBadProductIdException();
        SynchronizationStatus = synchronizationStatus ?? throw new DeviceBadSychronizationStatusException();
        DeviceAssignments = deviceAssignments ?? throw new DeviceBadDeviceAssignmentsException();

        Name = name;
        Description = description;
        Order = order;
        Thumbprint = thumbprint;
        // Format checks run only after the emptiness checks above. An empty username therefore
        // raises the parameterless exception, while a malformed one raises the exception carrying
        // the format message.
        Username = ValidateUsername(username);
        Password = ValidatePassword(password);
        DeviceGroup = deviceGroup;
        Secure = true;
    }

    public string Name { get; private set; }

    public string Description { get; private set; }

    public int Order { get; private set; }

    public string Thumbprint { get; private set; }

    public string Username { get; private set; }

    [EncryptColumn]
    public string Password { get; private set; }

    public bool Secure { get; private set; }

    public DeviceGroup DeviceGroup { get; private set; }

    public DeviceNetworkAddress NetworkAddress { get; private set; }

    public DeviceProductId ProductId { get; private set; }

    public DeviceSynchronizationStatus SynchronizationStatus { get; private set; }

    public IReadOnlyCollection<DeviceAssignment> DeviceAssignments { get; private set; }

    /// <summary>
    /// Requires a non-empty name and thumbprint and a non-null address. The status goes through
    /// ChangeSynchronizationStatus so it gets the same null check. Credentials, order, group and
    /// product id are not touched here.
    /// </summary>
    public void Update(string name,
                       string description,
                       bool secure,
                       string thumbprint,
                       DeviceNetworkAddress address,
                       DeviceSynchronizationStatus synchronizationStatus)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new DeviceBadNameException("name cannot be null or empty.");
        }

        if (string.IsNullOrEmpty(thumbprint))
        {
            throw new DeviceBadThumbprintException("thumbprint cannot be null or empty.");
        }

        Description = description;
        Name = name;
        NetworkAddress = address ?? throw new DeviceBadNetworkAddressException("address cannot be null.");
        ChangeSynchronizationStatus(synchronizationStatus);
        Secure = secure;
        Thumbprint = thumbprint;
    }

    public void UpdateNetworkAddress(DeviceNetworkAddress networkAddress)
    {
        NetworkAddress = networkAddress ?? throw new DeviceBadNetworkAddressException("networkAddress cannot be null.");
    }

    public void UpdatePosition(int order, DeviceGroup parentDeviceGroup)
    {
        Order = order;
        DeviceGroup = parentDeviceGroup;
    }

    /// <summary>
    /// Replaces both credentials, and each must pass its own pattern.
    /// </summary>
    public void UpdateCredentials(string username, string password)
    {
        Username = ValidateUsername(username);
        Password = ValidatePassword(password);
    }

    /// <summary>
    /// Changes only the username and leaves the stored password as it is.
    /// </summary>
    public void UpdateCredentials(string username)
    {
        Username = ValidateUsername(username);
    }

    public void ChangeOrder(int order)
    {
        Order = order;
    }

    public void ChangeSynchronizationStatus(DeviceSynchronizationStatus synchronizationStatus)
    {
        SynchronizationStatus = synchronizationStatus ?? throw new DeviceBadSychronizationStatusException("synchronizationStatus cannot be null.");
    }

    /// <summary>
    /// The group is stored as given, null included; UpdatePosition sets the same property together
    /// with Order.
    /// </summary>
    public void ChangeDeviceGroup(DeviceGroup deviceGroup)
    {
        DeviceGroup = deviceGroup;
    }

    public void ChangeToUnsecure()
    {
        Secure = false;
    }

    // Excludes the password from a payload, leaving an empty string in its place.
    public void ExcludePassword()
    {
        // The empty string is assigned directly and does not pass through ValidatePassword.
        Password = string.Empty;
    }

    /// <summary>
    /// Returns the input unchanged when it matches the username pattern. Null is tested first
    /// because Regex.IsMatch throws ArgumentNullException on a null input.
    /// </summary>
    private static string ValidateUsername(string username)
    {
        if (username is not null && _usernameRegex.IsMatch(username))
        {
            return username;
        }

        throw new DeviceBadUsernameException("Username must be at least 8, but no more than 32 characters. Username should consist of characters with ASCII code in the range [33, 126].");
    }

    /// <summary>
    /// Returns the input unchanged on a match; any failure, null included, throws the exception
    /// carrying the format message.
    /// </summary>
    private static string ValidatePassword(string password)
    {
        if (password is not null && _passwordRegex.IsMatch(password))
        {
            return password;
        }

        throw new DeviceBadPasswordException("Password must contain a minimum of 12 characters and a maximum of 16. It must contain at least one uppercase letter, one lowercase letter, one digit and one special character.");
    }
}
