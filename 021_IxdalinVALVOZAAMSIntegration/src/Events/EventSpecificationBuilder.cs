using Ixdalin.MessageBroker.Contracts.Payloads;
using Ixdalin.MessageBroker.Contracts.Payloads.Factories;

namespace Ixdalin.VALVOZA.AMS.Integration.Events;

/// <summary>
/// Provides a builder to create a <see cref="EventSpecification"/> instance.
/// </summary>
public sealed class EventSpecificationBuilder
{
    /// <summary>
    /// The common division id. It indicates the device or person is visible in the scope of the common division.
    /// </summary>
    private const string _commonDivisionId = "FF0000D300000002";

    private readonly Dictionary<string, string> _properties;
    private readonly string _eventTypeId;
    private readonly string _domainId;
    private string _eventMsg;
    private string? _externId;
    private bool _persistance;
    private string? _userName;
    private string? _wsName;
    private string? _personId;
    private string? _personNo;
    private string? _personLastName;
    private string? _personFirstName;
    private string? _personDivisionId;
    private string? _deviceId;
    private string? _deviceName;
    private string? _deviceDivisionId;
    private string? _areaId;
    private string? _areaName;
    private string? _areaDivisionId;
    private string? _credentialId;
    private string? _credentialNo;
    private string? _credentialDivisionId;

    /// <summary>
    /// Creates a new instance of <see cref="EventSpecificationBuilder"/>.
    /// </summary>
    /// <param name="eventTypeId">The event type identifier, e.g. "eventTypeId.1234567890".</param>
    /// <param name="eventMsg">The event message.</param>
    /// <param name="domainId">The domain identifier, e.g. "VALVOZA".</param>
    public EventSpecificationBuilder(string eventTypeId, string? eventMsg = null, string? domainId = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(eventTypeId, nameof(eventTypeId));
        _eventTypeId = eventTypeId;
        // The message may stay null here until WithText is called; EventText then returns null
        // despite its non-nullable type.
        _eventMsg = eventMsg!;
        // Without a domain the builder uses "VALVOZA", matching the domain of every event type
        // registered in EventTypeProvider.
        _domainId = domainId ?? "VALVOZA";
        // Events are persisted unless a caller opts out explicitly.
        _persistance = true;
        _properties = [];
    }

    /// <summary>
    /// Gets the event type identifier.
    /// </summary>
    public string EventTypeId => _eventTypeId;

    /// <summary>
    /// Gets the event message.
    /// </summary>
    public string EventText => _eventMsg;

    /// <summary>
    /// Sets the event message.
    /// </summary>
    /// <param name="text">The event message text. Must not be empty or whitespace.</param>
    /// <returns>The current builder instance.</returns>
    public EventSpecificationBuilder WithText(string text)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(text, nameof(text));
        _eventMsg = text;
        return this;
    }

    /// <summary>
    /// Sets a value indicating if the event shall be persisted.
    /// </summary>
    /// <param name="persist">The value.</param>
    /// <returns>The current builder instance.</returns>
    public EventSpecificationBuilder WithPersistEvent(bool persist = true)
    {
        _persistance = persist;
        return this;
    }

    /// <summary>
    /// Sets an extern id to the instance.
    /// </summary>
    /// <param name="externId">The extern id.</param>
    /// <returns>The current builder instance.</returns>
    public EventSpecificationBuilder WithExternId(string externId)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(externId, nameof(externId));
        _externId = externId;
        return this;
    }

    /// <summary>
    /// Sets the context meta data to the instance.
    /// </summary>
    /// <param name="userName">The user name, e.g. "admin".</param>
    /// <param name="workStationName">The workstation name, e.g. "valvoza".</param>
    /// <returns>The current builder instance.</returns>
    public EventSpecificationBuilder WithContext(string userName, string workStationName)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(userName, nameof(userName));
        ArgumentException.ThrowIfNullOrWhiteSpace(workStationName, nameof(workStationName));
        _userName = userName;
        _wsName = workStationName;
        return this;
    }

    /// <summary>
    /// Sets the context meta data to the instance.
    /// </summary>
    /// <param name="context">The user context.</param>
    /// <returns>The current builder instance.</returns>
    public EventSpecificationBuilder WithContext(UserContext context)
    {
        ArgumentNullException.ThrowIfNull(context, nameof(context));
        // This goes through the string overload, so a blank user or workstation name in the
        // context throws here too.
        return WithContext(context.UserName, context.WorkstationName);
    }

    /// <summary>
    /// Sets the person information to the instance.
    /// </summary>
    /// <param name="lastName">The last name.</param>
    /// <param name="firstName">The first name.</param>
    /// <param name="personNo">The person number.</param>
    /// <param name="personId">The person id.</param>
    /// <param name="personDivisionId">The person's division id.</param>
    /// <returns>The current builder instance.</returns>
    public EventSpecificationBuilder WithPerson(string lastName, string firstName,
        string? personNo = null, string? personId = null, string? personDivisionId = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(lastName, nameof(lastName));
        ArgumentException.ThrowIfNullOrWhiteSpace(firstName, nameof(firstName));

        // An empty person id counts as absent and is stored as null, not rejected. Any other value
        // must be exactly 16 characters, the same length as the common division id.
        if (string.IsNullOrEmpty(personId))
        {
            personId = null;
        }
        else if (personId.Length != 16)
        {
            throw new ArgumentException("Person identifier must have 16 characters.", nameof(personId));
        }
        _personId = personId;
        _personLastName = lastName;
        _personFirstName = firstName;
        _personNo = personNo;
        // Without a division, the person falls back to the common division and is visible in that
        // scope; the same fallback applies to device, area and credential.
        _personDivisionId = personDivisionId ?? _commonDivisionId;
        return this;
    }

    /// <summary>
    /// Sets the device information to the instance.
    /// </summary>
    /// <param name="deviceName">The device name.</param>
    /// <param name="deviceId">The device id.</param>
    /// <param name="deviceDivisionId">The device's division id.</param>
    /// <returns>The current builder instance.</returns>
    public EventSpecificationBuilder WithDevice(string deviceName,
        string? deviceId = null, string? deviceDivisionId = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(deviceName, nameof(deviceName));
        // The device id is optional and not validated, so it may be null, empty or of any length.
        _deviceId = deviceId;
        _deviceName = deviceName;
        _deviceDivisionId = deviceDivisionId ?? _commonDivisionId;
        return this;
    }

    /// <summary>
    /// Sets the area information to the instance.
    /// </summary>
    /// <param name="areaName">The area name.</param>
    /// <param name="areaId">The area id.</param>
    /// <param name="areaDivisionId">The area's division id.</param>
    /// <returns>The current builder instance.</returns>
    public EventSpecificationBuilder WithArea(string areaName,
        string? areaId = null, string? areaDivisionId = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(areaName, nameof(areaName));
        _areaId = areaId;
        _areaName = areaName;
        _areaDivisionId = areaDivisionId ?? _commonDivisionId;
        return this;
    }

    /// <summary>
    /// Sets the credential information to the instance.
    /// </summary>
    /// <param name="credentialNo">The credential number.</param>
    /// <param name="credentialId">The credential id.</param>
    /// <param name="credentialDivisionId">The credential's division id.</param>
    /// <returns>The current builder instance.</returns>
    public EventSpecificationBuilder WithCredential(string credentialNo,
        string? credentialId = null, string? credentialDivisionId = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(credentialNo, nameof(credentialNo));
        _credentialId = credentialId;
        _credentialNo = credentialNo;
        _credentialDivisionId = credentialDivisionId ?? _commonDivisionId;
        return this;
    }

    /// <summary>
    /// Sets the persisting flag to the instance.
    /// </summary>
    /// <param name="persistance">When to true the persisting flag will be set, otherwise not.</param>
    /// <returns>The current builder instance.</returns>
    public EventSpecificationBuilder WithPersistance(bool persistance)
    {
        _persistance = persistance;
        return this;
    }

    /// <summary>
    /// Sets a set of s key-value pairs to the instance.
    /// </summary>
    /// <param name="properties">The key-value pairs.</param>
    /// <returns>The current builder instance.</returns>
    public EventSpecificationBuilder WithProperties(IDictionary<string, string> properties)
    {
        ArgumentNullException.ThrowIfNull(properties, nameof(properties));
        // An empty dictionary adds nothing. Each entry still passes the key and value checks in
        // WithProperty, so one blank value throws part-way, leaving the earlier entries already
        // stored.
        if (properties.Count > 0)
        {
            foreach (var keyValuePair in properties)
            {
                WithProperty(keyValuePair.Key, keyValuePair.Value);
            }
        }
        return this;
    }

    /// <summary>
    /// Sets a key-value information to the instance.
    /// </summary>
    /// <param name="key">The key. When the key already exists, the value will be updated.</param>
    /// <param name="value">The value.</param>
    /// <returns>The current builder instance.</returns>
    public EventSpecificationBuilder WithProperty(string key, string value)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(key, nameof(key));
        ArgumentException.ThrowIfNullOrWhiteSpace(value, nameof(value));
        // Assigning by indexer means a duplicate key overwrites the earlier value, so the last
        // write wins.
        _properties[key] = value;
        return this;
    }

    /// <summary>
    /// Builds the <see cref="EventSpecification"/> object.
    /// </summary>
    /// <returns>The instance of <see cref="EventSpecification"/>.</returns>
    public EventSpecification Build()
    {
        // Each call draws a fresh sequence number and a UTC timestamp, so building twice from one
        // builder gives two distinct events. When no extern id was set, a new GUID is used, so an
        // unset extern id differs per build too.
        return EventSpecificationFactory.CreateEventSpecification(
            eventGuid: Guid.NewGuid(),
            eventTypeId: _eventTypeId,
            text: _eventMsg,
            externId: _externId ?? Guid.NewGuid().ToString(),
            domainId: _domainId,
            creationTime: DateTimeOffset.UtcNow,
            deviceId: _deviceId,
            deviceName: _deviceName,
            deviceDivisionId: _deviceName != null ? _deviceDivisionId : null,
            personId: _personId,
            personFirstName: _personFirstName,
            personLastName: _personLastName,
            personNo: _personNo,
            personDivisionId: _personLastName != null ? _personDivisionId : null,
            credentialId: _credentialId,
            credentialNo: _credentialNo,
            credentialDivisionId: _credentialNo != null ? _credentialDivisionId : null,
            areaId: _areaId,
            areaName: _areaName,
            areaDivisionId: _areaName != null ? _areaDivisionId : null,
            userName: _userName,
            workstationName: _wsName,
            properties: _properties,
            ignorePersist: !_persistance);
    }
}
