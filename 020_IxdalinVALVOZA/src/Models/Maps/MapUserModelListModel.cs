using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixdalin.VALVOZA.Models.Maps;

/// <summary>
/// This model is used to provide attributes of a user to maintain on the device via MAP 5000 commands.
/// </summary>
internal sealed record MapUserModelListModel()
{
    /// <summary>
    /// Gets or sets the user identifier.
    /// </summary>
    public string Id { get; set; } = String.Empty;

    /// <summary>
    /// Gets or sets the user type, which can be either <see cref="MapUserType.Physical"/> or <see cref="MapUserType.Cloud"/>.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public MapUserType UserType { get; set; } = default!;

    /// <summary>
    /// Gets or sets the user first name.
    /// </summary>
    public string FirstName { get; set; } = String.Empty;

    /// <summary>
    /// Gets or sets the user last name.
    /// </summary>
    public string LastName { get; set; } = String.Empty;

    /// <summary>
    /// Gets or sets the user passcode.
    /// </summary>
    [JsonIgnore]
    public string Passcode { get; set; } = String.Empty;

    /// <summary>
    /// Gets or sets the user access model.
    /// </summary>
    public string AccessModel { get; set; } = String.Empty;

    /// <summary>
    /// Gets or sets a value indicating whether the user is active or not.
    /// </summary>
    public bool Active { get; set; }

    /// <summary>
    /// Gets or sets the user's active from date.
    /// </summary>
    public string ActiveFrom { get; set; } = String.Empty;

    /// <summary>
    /// Gets or sets the user's active until date.
    /// </summary>
    public string ActiveUntil { get; set; } = String.Empty;

    /// <summary>
    /// Gets or sets the smart key model name.
    /// </summary>
    public string SmartkeyModelName { get; set; } = String.Empty;

    /// <summary>
    /// Gets or sets the smart key access type.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public MapSmartKeyAccessType SmartkeyAccessType { get; set; } = default!;

    /// <summary>
    /// Gets or sets the smart key token.
    /// </summary>
    public string SmartkeyToken { get; set; } = String.Empty;

    /// <summary>
    /// Gets or sets a value indicating whether the user of "ONVIF Interoperability Interface" (OII)
    /// is allowed to access KEMs.
    /// </summary>
    public bool IsOiiUser { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the special KP user for "ONVIF Interoperability Interface" (OII)
    /// is allowed to access KEMs.
    /// </summary> 
    public bool IsOiiUserKpUser { get; set; }

    /// <summary>
    /// The user shall get a longer time to enter the code on the keypad.
    /// This option can be used for users that are e.g. handicaped.
    /// </summary>
    public bool UseExtendedDelay { get; set; }

    /// <summary>
    /// Gets or sets the language of the user.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public MapUserLanguage Language { get; set; } = default!;

    /// <summary>
    /// Gets or sets a value indicating whether the change of the passwording code is required.
    /// </summary>
    public bool PasscodeChngRqd { get; set; }
}
