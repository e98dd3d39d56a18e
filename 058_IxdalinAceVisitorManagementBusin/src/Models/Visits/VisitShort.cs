/*
 * Summary of one visit with its visitor and host, and the base class of VisitFull. The constructor
 * starts both card sequences empty. Expected arrival and departure are stored as JSON-ignored
 * offsets and exposed as offset-free DateTime values. IsReadonly combines the retention and delete
 * flags. IconStatus derives a status key string from the approval and in/out status IDs plus
 * card-assignment expiry, and it is recomputed against the current time on every read.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class VisitShort
    {
        public VisitShort()
        {
            Cards = new List<VisitCard>();
            TempCards = new List<VisitCard>();
        }

        public Guid? VisitID { get; set; }

        public int StatusInOutID { get; set; }

        public int StatusApproveID { get; set; }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public string Patronymic { get; set; }

        public string ACEHostPersonID { get; set; }

        public string HostLastName { get; set; }

        public string HostFirstName { get; set; }

        public string HostEmail { get; set; }

        public string Email { get; set; }

        [JsonIgnore]
        public DateTimeOffset? ExpArrivalOffset { get; set; }

        [JsonIgnore]
        public DateTimeOffset? ExpDepartureOffset { get; set; }

        /// <summary>
        /// Null when the offset is null; otherwise it is the offset's clock time, with no time-zone
        /// conversion.
        /// </summary>
        public DateTime? ExpArrival => ExpArrivalOffset?.DateTime;


        public DateTime? ExpDeparture => ExpDepartureOffset?.DateTime;

        public DateTimeOffset? Arrival { get; set; }

        public DateTimeOffset? Departure { get; set; }
        public DateTimeOffset? AuthUntil { get; set; }
        public DateTimeOffset? AuthFrom { get; set; }

        public IEnumerable<VisitCard> Cards { get; set; }

        public IEnumerable<VisitCard> TempCards { get; set; }

        public string Reason { get; set; }


        public bool IsBlacklist { get; set; }

        public string BlacklistReason { get; set; }

        [JsonIgnore]
        public bool IsBlacklistVisitor { get; set; }


        [JsonIgnore]
        public bool WasAppliedRetentionPolicy { get; set; }

        [JsonIgnore]
        public bool IsDelete { get; set; }


        public Guid VisitorID { get; set; }

        /// <summary>
        /// True when the retention policy was applied or the record is deleted. Both inputs are
        /// JSON-ignored, but this result is serialized.
        /// </summary>
        public bool IsReadonly
        {
            get { return WasAppliedRetentionPolicy || IsDelete; }
        }

        [JsonIgnore]
        public string ACELockoutID { get; set; }

        public string VisitorUniqueID { get; set; }

        public string CompanyName { get; set; }

        public string ACEVisitorID { get; set; }

        /// <summary>
        /// Kept as a plain int here, whereas VisitSelfRegistration.ToModel sets the VisitEdit value
        /// from WrongFillDataEnum flags.
        /// </summary>
        public int WrongFillData { get; set; }

        public bool AdvancedAccessNeeded { get; set; }

        public Guid? ActiveVisitID { get; set; }

        public DateTimeOffset? AssignmentLastCardTime { get; set; }

        /// <summary>
        /// The checks run in order. A denied approval wins, then a departed visit. In-house or
        /// out-of-house visits then split into overdue or assigned by expiry. Next comes arriving
        /// and approved, and every other combination gives VisitorExpected. For example, InHouse
        /// with an expected departure an hour past gives CardOverdue, but the same visit with a
        /// denied approval gives VisitorDenied.
        /// </summary>
        public string IconStatus
        {
            get
            {
                // Expired when the expected departure offset is already past, or when there is no
                // expected departure and the last card assignment is over 24 hours old. For
                // example, with no ExpDeparture, a card assigned 25 hours ago counts as expired
                // and one assigned 23 hours ago does not.
                var isAssignmentExpired = (ExpDepartureOffset != null && ExpDepartureOffset < DateTimeOffset.Now) ||
                                          (ExpDeparture == null && AssignmentLastCardTime != null &&
                                           AssignmentLastCardTime.Value.AddHours(24) < DateTimeOffset.Now);

                if (StatusApproveID == (int)StatusApproveEnum.Deny)
                {
                    return "VisitorDenied";
                }
                else if (StatusInOutID == (int)StatusInOutEnum.Departured)
                {
                    return "VisitorLeft";
                }
                else if ((StatusInOutID == (int)StatusInOutEnum.InHouse || StatusInOutID == (int)StatusInOutEnum.OutHouse) && isAssignmentExpired)
                {
                    return "CardOverdue";
                }
                else if ((StatusInOutID == (int)StatusInOutEnum.InHouse || StatusInOutID == (int)StatusInOutEnum.OutHouse) && !isAssignmentExpired)
                {
                    return "CardAssigned";
                }
                else if (StatusInOutID == (int)StatusInOutEnum.Arriving && StatusApproveID == (int)StatusApproveEnum.Approve)
                {
                    return "VisitorApproved";
                }
                else if (StatusInOutID == (int)StatusInOutEnum.Arriving && StatusApproveID == (int)StatusApproveEnum.Waiting ||
                         StatusInOutID == (int)StatusInOutEnum.Arriving && StatusApproveID == (int)StatusApproveEnum.Waiting)
                {
                    return "VisitorExpected";
                }
                else 
                {
                    return "VisitorExpected";
                }
            }
        }
    }
}
