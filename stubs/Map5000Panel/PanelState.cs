// Stand-in for a MAP5000 panel: its in-memory data (users, profiles, multi-user ranges, clock) and
// the sync ids it counts up on each change. See Map5000PanelHost.cs.
using System.Globalization;
using System.Text.Json.Nodes;

namespace Stubs.Map5000Panel;

/// <summary>
/// The panel's data. Every change of a user or of the multi-user ranges takes the next sync id.
/// </summary>
public sealed class PanelState
{
    private readonly object _gate = new();
    private readonly Dictionary<string, (JsonObject User, long SyncId)> _users = new(StringComparer.Ordinal);
    private readonly JsonArray _accessModels = new();
    private readonly JsonArray _smartkeyModels = new();
    private readonly string _serialNumber;
    private JsonArray _multiUserGroups = new();
    private long _syncId;
    private long _userSyncId;
    private long _multiUserGroupSyncId;

    public PanelState(IConfiguration configuration)
    {
        _serialNumber = configuration["SerialNumber"] ?? "MAP5000";
        foreach (var model in configuration.GetSection("AccessModels").GetChildren())
        {
            _accessModels.Add(new JsonObject
            {
                ["accessModelID"] = model["accessModelID"],
                ["accessProfileLevel"] = int.Parse(model["accessProfileLevel"] ?? "0", CultureInfo.InvariantCulture),
            });
        }

        foreach (var model in configuration.GetSection("SmartkeyModels").GetChildren())
        {
            _smartkeyModels.Add(new JsonObject { ["smartkeyModelID"] = model.Value });
        }
    }

    /// <summary>The panel clock's offset from this machine's clock.</summary>
    public TimeSpan ClockOffset { get; private set; }

    public JsonObject Description() => new() { ["udn"] = _serialNumber, ["deviceType"] = "MAP5000" };

    public JsonObject SyncStatus()
    {
        lock (_gate)
        {
            return new JsonObject
            {
                ["userModelSyncID"] = _userSyncId,
                ["dayModelSyncID"] = 0,
                ["timeModelSyncID"] = 0,
                ["specialDayModelSyncID"] = 0,
                ["areaAndTimeModelSyncID"] = 0,
                ["smartkeyModelSyncID"] = 0,
                ["accessModelSyncID"] = 0,
                ["permissionModelSyncID"] = 0,
                ["mumusergroupSyncID"] = _multiUserGroupSyncId,
            };
        }
    }

    /// <summary>The users changed after <paramref name="afterSyncId"/> (-1: all), with their passcodes (VALVOZA's
    /// synchronization compares them with its own and adopts one changed at a keypad).</summary>
    public JsonObject Users(long afterSyncId, bool idsOnly)
    {
        lock (_gate)
        {
            var list = new JsonArray();
            foreach (var (user, syncId) in _users.Values.Where(u => u.SyncId > afterSyncId).OrderBy(u => u.SyncId))
            {
                list.Add(idsOnly ? new JsonObject { ["id"] = (string?)user["id"] } : user.DeepClone());
            }

            return new JsonObject { ["userModelSyncID"] = _userSyncId, ["list"] = list };
        }
    }

    public JsonObject? User(string id)
    {
        lock (_gate)
        {
            return _users.TryGetValue(id, out var entry) ? WithoutPasscode(entry.User) : null;
        }
    }

    /// <summary>The stored passcode of a user (what the panel checks at its keypads).</summary>
    public string? Passcode(string id)
    {
        lock (_gate)
        {
            return _users.TryGetValue(id, out var entry) ? (string?)entry.User["passcode"] : null;
        }
    }

    /// <summary>Creates, updates or deletes a user; answers an HTTP status and the new user sync id.</summary>
    public (int Status, long SyncId) PostUser(JsonObject body)
    {
        var id = (string?)body["id"];
        var command = ((string?)body["cmd"])?.ToUpperInvariant();
        body.Remove("cmd");
        body.Remove("userModelSyncID");
        lock (_gate)
        {
            if (string.IsNullOrEmpty(id))
            {
                return (StatusCodes.Status400BadRequest, _userSyncId);
            }

            var exists = _users.TryGetValue(id, out var entry);
            switch (command)
            {
                case "CREATE" when !exists:
                    _userSyncId = ++_syncId;
                    _users[id] = (body, _userSyncId);
                    break;
                case "UPDATE" when exists:
                    foreach (var (name, value) in body.ToList())
                    {
                        body.Remove(name);
                        entry.User[name] = value;
                    }

                    _userSyncId = ++_syncId;
                    _users[id] = (entry.User, _userSyncId);
                    break;
                case "DELETE" when exists:
                    _users.Remove(id);
                    _userSyncId = ++_syncId;
                    break;
                case "CREATE":
                    return (StatusCodes.Status409Conflict, _userSyncId);
                case "UPDATE" or "DELETE":
                    return (StatusCodes.Status404NotFound, _userSyncId);
                default:
                    return (StatusCodes.Status400BadRequest, _userSyncId);
            }

            return (StatusCodes.Status200OK, _userSyncId);
        }
    }

    public JsonObject AccessModels()
    {
        lock (_gate)
        {
            return new JsonObject { ["accessModelSyncID"] = 0, ["list"] = _accessModels.DeepClone() };
        }
    }

    public JsonObject SmartkeyModels()
    {
        lock (_gate)
        {
            return new JsonObject { ["smartkeyModelSyncID"] = 0, ["list"] = _smartkeyModels.DeepClone() };
        }
    }

    public JsonObject MultiUserGroups()
    {
        lock (_gate)
        {
            return new JsonObject { ["userIds"] = _multiUserGroups.DeepClone(), ["mumusergroupSyncID"] = _multiUserGroupSyncId };
        }
    }

    public void SetMultiUserGroups(JsonObject body)
    {
        lock (_gate)
        {
            _multiUserGroups = body["userIds"]?.DeepClone() as JsonArray ?? new JsonArray();
            _multiUserGroupSyncId = (long?)body["mumusergroupSyncID"] ?? ++_syncId;
        }
    }

    public bool SetTime(string? utcDateTime)
    {
        if (!DateTimeOffset.TryParse(utcDateTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out var time))
        {
            return false;
        }

        ClockOffset = time - DateTimeOffset.UtcNow;
        return true;
    }

    private static JsonObject WithoutPasscode(JsonObject user)
    {
        var copy = (JsonObject)user.DeepClone();
        copy.Remove("passcode");
        return copy;
    }
}
