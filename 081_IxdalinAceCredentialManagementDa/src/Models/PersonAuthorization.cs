/*
 * Data class linking one Person, through PersonID and its navigation, to a string AuthorizationID
 * with a name and description.
 */
#nullable disable
using System;

namespace Ixdalin.Ace.CredentialManagement.Data.Models
{
    public class PersonAuthorization
    {
        public Guid PersonAuthorizationID { get; set; }

        public Guid PersonID { get; set; }

        public Person Person { get; set; }

        public string AuthorizationID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
