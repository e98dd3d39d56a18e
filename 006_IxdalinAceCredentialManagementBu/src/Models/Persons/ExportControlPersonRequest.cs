/*
 * Bundles a person filter, a numeric offset and the chosen export format into one export request.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class ExportControlPersonRequest
    {
        public FilterControlPerson Filter { get; set; }
        public int Offset { get; set; }

        public ExportEnum ExportType { get; set; }
    }
}
