/*
 * Flat view of a full visit for export; its read-only properties rename or combine inherited
 * fields.
 */
using System.Linq;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class VisitExport : VisitFull
    {
        public string Status => IconStatus;

        /// <summary>
        /// Trim drops the space when a part is missing: a null first name with "Smith" gives
        /// "Smith", and two nulls give an empty string.
        /// </summary>
        public string Host => (HostFirstName + " " + HostLastName).Trim();
        public string Attendant => (AttendantFirstName + " " + AttendantLastName).Trim();

        /// <summary>
        /// Joins with commas and no spaces; for example, cards "1001" and "1002" give "1001,1002".
        /// </summary>
        public string CardNumbers => string.Join(",", Cards.Select(c => c.CardNumber));
        public string VisitorId => VisitorUniqueID;
        public int? Gender => GenderID;
        public string PatronymicName => Patronymic;
        public string Company => CompanyName;
        public string StreetAndNumber => StreetHouseNo;
        public string PhoneNumber => PhoneMobile;
        public int? Document => DocumentTypeID;
        public string VisitorClass => VisitorClassName;
        public string LicencePlateNumber => CarLicenceNumber;
        public string Notes => VisitorNotes;
    }
}
