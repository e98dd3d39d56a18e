/*
 * A user whose JSON form holds only first and last name, because JsonIgnore drops the other
 * members. The constructor starts the rights list empty.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    public class AceUser
    {
        public AceUser()
        {
            UserRights=new List<UserRight>();
        }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        [JsonIgnore]
        public string LogoName { get; set; }
        [JsonIgnore]
        public string UserID { get; set; }
        [JsonIgnore]
        public string PersonID { get; set; }
        [JsonIgnore]
        public List<UserRight> UserRights { get; set; }
    }
}
