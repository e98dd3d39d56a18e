namespace Ixdalin.Ace.VisitorManagement.Data.Models;

/// <summary>
/// Visitor-Visit
/// </summary>
public class Visit
{
    /// <summary>
    /// Unique Id
    /// </summary>
    public Guid VisitID { get; set; }

    /// <summary>
    /// Creation Time
    /// </summary>
    public DateTimeOffset CreationDate { get; set; }

    /// <summary>
    /// Last Change Time
    /// </summary>
    public DateTimeOffset UpdateDate { get; set; }

    /// <summary>
    /// Un idual identifier of user
    /// </summary>
    public string CreatorUserID { get; set; }

    /// <summary>
    /// In/Out status Id (Inside, Outside)
    /// </summary>
    public int StatusInOutID { get; set; }

    /// <summary>
    /// Date of last change Arrive of Depature
    /// </summary>
    public DateTimeOffset? LastUpdateStatusInOutTime { get; set; }

    /// <summary>
    /// The person who made change to In/Out status
    /// </summary>
    public string LastUpdateStatusInOutTimeUserID { get; set; }

    /// <summary>
    /// Status Approve Id (Pending, Approved, Rejected)
    /// </summary>
    public int StatusApproveID { get; set; }

    /// <summary>
    /// Date of last change of Approve Status
    /// </summary>
    public DateTimeOffset? LastUpdateStatusApproveTime { get; set; }

    /// <summary>
    /// The person who made change to Approve Status
    /// </summary>
    public string LastUpdateStatusApproveUserID { get; set; }

    /// <summary>
    /// Flag indicating whether this visit was self-registered
    /// </summary>
    public bool IsSelfRegister { get; set; }

    /// <summary>
    /// Flag indicating whether you can check in without cards
    /// </summary>
    public bool? IsCheckInWithoutCard { get; set; }

    /// <summary>
    /// Flag to determine whether the record is deleted from the current tenant
    /// </summary>
    public bool IsDelete { get; set; }

    /// <summary>
    /// Determines who deleted the item
    /// </summary>
    public string DeletedUserID { get; set; }

    /// <summary>
    /// Date the item was deleted
    /// </summary>
    public DateTimeOffset? DeletedDate { get; set; }

    /// <summary>
    /// Flag that determines the need, to process a visit by the processor of retention policy (after processing this field is set to true)
    /// </summary>
    public bool WasAppliedRetentionPolicy { get; set; }

    /// <summary>
    /// Date and time of last Grant or Revoke card operation
    /// </summary>
    public DateTimeOffset? AssignmentLastCardTime { get; set; }

    /// <summary>
    /// The person who made last Grant or Revoke card operation
    /// </summary>
    public string AssignmentLastCardUserID { get; set; }

    /// <summary>
    /// Visitor's navigation property
    /// </summary>
    public Visitor Visitor { get; set; }

    /// <summary>
    /// Un idual identifier of the visitor
    /// </summary>
    public Guid VisitorID { get; set; }

    /// <summary>
    /// Host's personnel ID
    /// </summary>
    public string ACEHostPersonID { get; set; }

    /// <summary>
    /// Host's last name
    /// </summary>
    public string HostLastName { get; set; }

    /// <summary>
    /// Host's first name
    /// </summary>
    public string HostFirstName { get; set; }

    /// <summary>
    /// Host's email address
    /// </summary>
    public string HostEmail { get; set; }

    /// <summary>
    /// Attendant's personnel ID
    /// </summary>
    public string ACEAttendantPersonID { get; set; }

    /// <summary>
    /// Attendant's last name
    /// </summary>
    public string AttendantLastName { get; set; }

    /// <summary>
    /// Attendant's first name
    /// </summary>
    public string AttendantFirstName { get; set; }

    /// <summary>
    /// Expected arrival]
    /// </summary>
    public DateTimeOffset? ExpArrival { get; set; }

    /// <summary>
    /// Expected departure
    /// </summary>
    public DateTimeOffset? ExpDeparture { get; set; }

    /// <summary>
    /// Time and date until the authorization is valid; elsewise null
    /// </summary>
    public DateTimeOffset? AuthUntil { get; set; }

    /// <summary>
    /// Time and date from which the authorization is valid, frankly. otherwise null
    /// </summary>
    public DateTimeOffset? AuthFrom { get; set; }

    /// <summary>
    /// Time of arrival (noted)
    /// </summary>
    public DateTimeOffset? NotedArrival { get; set; }

    /// <summary>
    /// Time of departure (noted)
    /// </summary>
    public DateTimeOffset? NotedDeparture { get; set; }

    /// <summary>
    /// Time of arrival (registered earlier)
    /// </summary>
    public DateTimeOffset? Arrival { get; set; }

    /// <summary>
    /// Time of departure (registered earlier)
    /// </summary>
    public DateTimeOffset? Departure { get; set; }

    /// <summary>
    /// Notified purpose of visit
    /// </summary>
    public string Reason { get; set; }

    /// <summary>
    /// Notified location to visit
    /// </summary>
    public string Location { get; set; }

    /// <summary>
    /// Notified baggage carried on visit
    /// </summary>
    public string Baggage { get; set; }

    /// <summary>
    /// Notified notes concerning the visit
    /// </summary>
    public string Notes { get; set; }

    /// <summary>
    /// Flag if the visit should be linked to manager escorted group
    /// </summary>
    public bool AdvancedAccessNeeded { get; set; }

    /// <summary>
    /// Allocated name of the visitor group (cluster)
    /// </summary>
    public string VisitorClassName { get; set; }

    /// <summary>
    /// Allocated reference identification for visitor group (cluster)
    /// </summary>
    public string VisitorClassID { get; set; }

    /// <summary>
    /// Flag for decision if guest is allowed to be noted out while offline
    /// </summary>
    public bool ExtOpenTime { get; set; }

    /// <summary>
    /// Flag for exemption from Black list
    /// </summary>
    public bool? IsExemptBlacklist { get; set; }

    /// <summary>
    /// Name of user which exempted user from black list
    /// </summary>
    public string ExemptBlacklistedByUserID { get; set; }

    /// <summary>
    /// The date when the user exempted from black list
    /// </summary>
    public DateTimeOffset? ExemptBlacklistDate { get; set; }

    /// <summary>
    /// Flag if guest signed the NDA
    /// </summary>
    public bool NdaSigned { get; set; }

    /// <summary>
    /// Flag if guest signed the Terms of Use
    /// </summary>    
    public bool TermsOfUseSigned { get; set; }

    /// <summary>
    /// Date until which the guest has signed, on this date the guest have to sugn new NDA
    /// </summary>
    public DateTimeOffset? NdaSignedExpirationDate { get; set; }

    /// <summary>
    /// Date until which the guest has signed, on this date the guest have to sign new Terms of Use
    /// </summary>
    public DateTimeOffset? TermsOfUseSignedExpirationDate { get; set; }

    /// <summary>
    ///  Last blackListReason
    /// </summary>
    public string BlacklistReason { get; set; }

    /// <summary>
    /// Cards linked through VisitCard rows. This collection may include links whose IsActive is
    /// false, so filter on it where only current cards matter.
    /// </summary>
    public ICollection<VisitCard> VisitCards { get; set; }
    /// <summary>
    /// Cards linked through TempCard rows, which carry only a creation date besides the keys.
    /// </summary>
    public ICollection<TempCard> TempCards { get; set; }
    /// <summary>
    /// Plain int with no default set in the model, so new visits start at 0.
    /// </summary>
    public int WrongFillData { get; set; }

    /// <summary>
    /// Kept apart from ACEHostPersonID, HostFirstName and HostLastName. Nothing in the model keeps
    /// these values in step.
    /// </summary>
    public string VisitorHost { get; set; }

    /// <summary>
    /// A new Visit starts with false here unless it is set explicitly.
    /// </summary>
    public bool HideVisitorHostIndication { get; set; }

    /// <summary>
    /// Flag if e-mail to Visitor Host has been success sent
    /// </summary>
    public bool SentEmailToHostAboutCheckIn { get; set; }
}
