/*
 * Wraps a PersonEdit together with an ACEPersonID string and an IsNewACEPersonID flag.
 */
using System;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Files;
using ZXing;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class PersonEditFromACE
    {
        public PersonEdit Person { get; }

        public PersonEditFromACE(PersonEdit person)
        {
            // A null person throws ArgumentNullException, so Person is never null after
            // construction.
            Person = person ?? throw new ArgumentNullException(nameof(person));
        }

        public bool IsNewACEPersonID { get; set; }

        public string ACEPersonID { get; set; }
    }
}
