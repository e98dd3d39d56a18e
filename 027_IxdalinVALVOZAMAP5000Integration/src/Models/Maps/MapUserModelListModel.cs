using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ixdalin.VALVOZA.MAP5000.Integration.Models.Maps;

/// <summary>
/// Represents the VALVOZA User Model.
/// </summary>
public sealed record MapUserModelListModel
{
    #region Attributes

    /// <summary>
    /// Initializes a new instance of the <see cref="MapUserModelListModel"/> class.
    /// </summary>
    public MapUserModelListModel()
    {
        // Every string property starts as an empty string rather than null, so a new record or one
        // deserialized from JSON with fields missing has no null strings. An explicit JSON null or
        // a setter can still store null. Enum and bool properties keep their default values.
        this.Id = string.Empty;
        this.FirstName = string.Empty;
        this.LastName = string.Empty;
        // Passcode is marked JsonIgnore, so serialized JSON never includes it and deserialized
        // records keep it empty. It has to be assigned in code.
        this.Passcode = string.Empty;
        this.AccessModel = string.Empty;
        // The active period is plain text with no parsing or format check here. Both ends start
        // empty.
        this.ActiveFrom = string.Empty;
        this.ActiveUntil = string.Empty;
        // Smartkey name and token start empty, the same as the other strings. The access type
        // keeps its enum default.
        this.SmartkeyModelName = string.Empty;
        this.SmartkeyToken = string.Empty;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the identifier.
    /// </summary>
    /// <value>
    /// The identifier.
    /// </value>
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the type of the user.
    /// </summary>
    /// <value>
    /// The type of the user.
    /// </value>
    [JsonConverter(typeof(StringEnumConverter))]
    public MapUserType UserType { get; set; }

    /// <summary>
    /// Gets or sets the first name.
    /// </summary>
    /// <value>
    /// The first name.
    /// </value>
    public string FirstName { get; set; }

    /// <summary>
    /// Gets or sets the last name.
    /// </summary>
    /// <value>
    /// The last name.
    /// </value>
    public string LastName { get; set; }

    /// <summary>
    /// Gets or sets the passcode.
    /// </summary>
    /// <value>
    /// The passcode.
    /// </value>
    [JsonIgnore]
    public string Passcode { get; set; }

    /// <summary>
    /// Gets or sets the access model.
    /// </summary>
    /// <value>
    /// The access model.
    /// </value>
    public string AccessModel { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="MapUserModelListModel"/> is active.
    /// </summary>
    /// <value>
    ///   <c>true</c> if active; otherwise, <c>false</c>.
    /// </value>
    public bool Active { get; set; }

    /// <summary>
    /// Gets or sets the active from.
    /// </summary>
    /// <value>
    /// The active from.
    /// </value>
    public string ActiveFrom { get; set; }

    /// <summary>
    /// Gets or sets the active until.
    /// </summary>
    /// <value>
    /// The active until.
    /// </value>
    public string ActiveUntil { get; set; }

    /// <summary>
    /// Gets or sets the smartkey model.
    /// </summary>
    /// <value>
    /// The smartkey model.
    /// </value>
    public string SmartkeyModelName { get; set; }

    /// <summary>
    /// Smartkey access type
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public MapSmartKeyAccessType SmartkeyAccessType { get; set; }

    /// <summary>
    /// Gets or sets the smartkey token.
    /// </summary>
    /// <value>
    /// The smartkey token.
    /// </value>
    public string SmartkeyToken { get; set; }

    /// <summary>
    /// OII User
    /// </summary>
    public bool IsOiiUser { get; set; }

    /// <summary>
    /// OII User KP User
    /// </summary>
    public bool IsOiiUserKpUser { get; set; }

    /// <summary>
    /// OII User extended delay
    /// </summary>
    public bool UseExtendedDelay { get; set; }

    /// <summary>
    /// Gets or sets the language
    /// </summary>
    /// <value>
    /// The user language.
    /// </value>
    [JsonConverter(typeof(StringEnumConverter))]
    public MapUserLanguage Language { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this User need reset PassCode.
    /// </summary>
    public bool PasscodeChngRqd {  get; set; }

    #endregion
}
