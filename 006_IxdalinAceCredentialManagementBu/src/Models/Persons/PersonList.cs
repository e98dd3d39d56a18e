/*
 * One set of short person records plus a Count that is set separately, not computed from Persons.
 */
using System.Collections.Generic;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class PersonList
    {
        public PersonList()
        {
            Persons = new List<PersonShort>();
        }

        public IList<PersonShort> Persons { get; set; }
        public int Count { get; set; }
    }
}
