namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// Person model
    /// </summary>
    public class AcePerson : AcePersonShort
    {

        /// <summary>
        /// Authorizations starts as an empty list so callers can add to it without a null check.
        /// </summary>
        public AcePerson()
        {
            Authorizations=new System.Collections.Generic.List<AceAuthorization>();
        }
        /// <summary>
        /// Person class identifier
        /// </summary>
        public string PersClassID { get; set; }

        /// <summary>
        /// Person class name
        /// </summary>
        public string PersClassName { get; set; }

        /// <summary>
        /// Person middle name
        /// </summary>
        public string Patronymic { get; set; }

        /// <summary>
        /// Company identifier
        /// </summary>
        public string CompanyID { get; set; }

        /// <summary>
        /// Company name
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Person mobile telephone number
        /// </summary>
        public string PhoneMobile { get; set; }

        /// <summary>
        /// Email field
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Person date of birth
        /// </summary>
        public System.DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Car licence number
        /// </summary>
        public string CarLicenceNumber { get; set; }

        /// <summary>
        /// Person city
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Person country
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Gender identifier:
        /// 1 - Male
        /// 2 - Female
        /// </summary>
        public int? GenderID { get; set; }

        /// <summary>
        /// Street name and house number
        /// </summary>
        public string StreetHouseNo { get; set; }

        /// <summary>
        /// Person title
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Person zipcode
        /// </summary>
        public string ZipCode { get; set; }

        /// <summary>
        /// Notes for the person
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// Person department name
        /// </summary>
        public string Department { get; set; }

        /// <summary>
        /// Person photo
        /// </summary>
        public byte[] Photo { get; set; }

        /// <summary>
        /// Person position
        /// </summary>
        public string Position { get; set; }

        /// <summary>
        /// Manager name
        /// </summary>
        public string Manager { get; set; }

        /// <summary>
        /// Office assistant name
        /// </summary>
        public string OfficeAssistant { get; set; }

        /// <summary>
        /// Person employee number
        /// </summary>
        public string EmployeeNumber { get; set; }

        /// <summary>
        /// Date of last access
        /// </summary>
        public System.DateTime? LastAccess { get; set; }

        /// <summary>
        /// Self authorised auth from date 
        /// </summary>
        public System.DateTime? AuthFrom { get; set; }

        /// <summary>
        /// Self authorised auth until date 
        /// </summary>
        public System.DateTime? AuthUntil { get; set; }

        /// <summary>
        /// Separate from EmployeeNumber; this one matches the engine's PERSNO field.
        /// </summary>
        public string PersNo { get; set; }
        /// <summary>
        /// Never null after construction unless it is set to null.
        /// </summary>
        public System.Collections.Generic.List<AceAuthorization> Authorizations { get; set; }
    }
}
