using System.Text.Json.Serialization;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// Operator profile; only the name fields and Email are serialised to JSON, the rest is marked
    /// JsonIgnore.
    /// </summary>
    public class AceUser
    {
        public AceUser()
        {
            // Starts with an empty list so callers can add rights without a null check.
            UserRights = new List<UserRight>();
        }

        /// <summary>
        /// Имя
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Фамилия
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Marked JsonIgnore, so it never appears in serialised output.
        /// </summary>
        [JsonIgnore]
        public string LogoName { get; set; }

        /// <summary>
        /// ID ACE
        /// </summary>
        [JsonIgnore]
        public string UserID { get; set; }

        /// <summary>
        /// PERSON ID
        /// </summary>
        [JsonIgnore]
        public string PersonID { get; set; }

        /// <summary>
        /// Права пользователя
        /// </summary>
        [JsonIgnore]
        public List<UserRight> UserRights { get; set; }
    }
}
