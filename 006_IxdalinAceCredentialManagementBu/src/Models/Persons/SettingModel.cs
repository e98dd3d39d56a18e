/*
 * Groups lookup lists of person titles, companies, person classes and ACE authorizations, each
 * null until assigned.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK;
using System.Collections.Generic;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class SettingModel
    {
        public IList<string> PersonTitles { get; set; }
        public IList<Company> Companies { get; set; }
        public IList<PersonClass> PersonClasses { get; set; }
        public List<AceAuthorization> Authorizations { get; set; }
    }
}
