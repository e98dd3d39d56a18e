using System;
using System.Collections.Generic;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// Persons to create, grouped by authorisation id; Guid.Empty collects persons with no
    /// authorisation.
    /// </summary>
    public class ResultSyncDataFromACE
    {
        public ResultSyncDataFromACE()
        {
            //we need to initiate dictionary with empty Guid key because aces without authorisation should be added with emptyautorisationrequest in AceAuthorisationAssignment
            this.NeedToCreatePersons = new Dictionary<Guid?, List<AceUpdatePerson>>();
            // This key is present from the start, so lookups on Guid.Empty never need to check for
            // it.
            this.NeedToCreatePersons.Add(Guid.Empty, new List<AceUpdatePerson>());
        }
        public Dictionary<Guid?, List<AceUpdatePerson>> NeedToCreatePersons { get; set; }
        /// <summary>
        /// True when local data no longer matches the engine, so a write-back is needed.
        /// </summary>
        public bool DataDiffersFromAceData { get; set; }
    }
}
