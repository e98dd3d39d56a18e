using System.ComponentModel.DataAnnotations.Schema;

namespace Ixdalin.Ace.VisitorManagement.Data.Models;

/// <summary>
/// Visitor/Employee
/// </summary>
public class Visitor
{
    /// <summary>
    /// Unique Id
    /// </summary>
    public Guid VisitorID { get; set; }

    /// <summary>
    /// Id of the Visitor in the ACE system
    /// </summary>
    public string ACEVisitorID { get; set; }

    /// <summary>
    /// Visitor's personal unique identifier of the country-specific (eg, Social Security number, passport number and so on) 
    /// Such a personal ID that is valid on all tenants must not be defined
    /// </summary>
    public string UniqueID { get; set; }

    /// <summary>
    /// Visits navigation property
    /// </summary>
    public ICollection<Visit> Visits { get; set; }

    /// <summary>
    /// Corresponding ID of the active Visit of this visitor
    /// </summary>
    public Guid? ActiveVisitID { get; set; }

    /// <summary>
    /// Flag to determine whether the record is deleted from the current tenant
    /// </summary>
    public bool IsDelete { get; set; }

    /// <summary>
    /// Date the item was deleted
    /// </summary>
    public DateTimeOffset? DeletedDate { get; set; }

    /// <summary>
    /// Determines who deleted the item
    /// </summary>
    public string DeletedUserID { get; set; }

    /// <summary>
    /// Flag indicating whether this visitor is in black list
    /// </summary>
    public bool IsBlacklist { get; set; }

    /// <summary>
    /// Reason why the visitor is in black list
    /// </summary>
    public string BlacklistReason { get; set; }

    /// <summary>
    /// The person who blocked the people in black list
    /// </summary>
    public string BlacklistedByUserID { get; set; }
    /// <summary>
    /// The user name of person who blocked user in black list
    /// </summary>
    public string BlacklistedByUserFullName { get; set; }

    /// <summary>
    /// Date of adding to black list
    /// </summary>
    public DateTimeOffset? BlacklistDate { get; set; }

    /// <summary>
    /// Notes
    /// </summary>
    public string Notes { get; set; }

    /// <summary>
    /// List of files
    /// </summary>
    public ICollection<VisitorFile> VisitorFiles { get; set; }

    /// <summary>
    /// Lockout ID to integrate then Visitor can not be visit
    /// </summary>
    public string ACELockoutID { get; set; }

    /// <summary>
    /// Last update date from ACE Server 
    /// </summary>
    public string ACEUpdateDate { get; set; }

    /// <summary>
    /// Name fields are plain optional strings with no length limit set in the model.
    /// </summary>
    public string LastName { get; set; }
    public string FirstName { get; set; }
    public string Patronymic { get; set; }
    public string MaidenName { get; set; }
    public string Title { get; set; }
    /// <summary>
    /// Null means no value was given; the model attaches no lookup table to these ids.
    /// </summary>
    public int? GenderID { get; set; }
    public string CompanyName { get; set; }

    /// <summary>
    /// Unlike the DateTimeOffset columns, this value keeps no offset, and the SQLite converter in
    /// VMContext does not apply to it. On SQL Server, datetime only accepts years 1753 to 9999.
    /// </summary>
    [Column(TypeName = "datetime")]
    public DateTime? DateOfBirth { get; set; }

    public string StreetHouseNo { get; set; }
    public string ZipCode { get; set; }
    public string City { get; set; }
    public string Country { get; set; }
    public string Nationality { get; set; }
    public string PhoneMobile { get; set; }
    public string Email { get; set; }
    public string CarLicenceNumber { get; set; }
    public int? DocumentTypeID { get; set; }
    public string DocumentNumber { get; set; }

    /// <summary>
    /// Same datetime mapping and year range as DateOfBirth.
    /// </summary>
    [Column(TypeName = "datetime")]
    public DateTime? DocumentDateOfIssue { get; set; }

    /// <summary>
    /// Same datetime mapping and year range as DateOfBirth.
    /// </summary>
    [Column(TypeName = "datetime")]
    public DateTime? DocumentDateOfExpiry { get; set; }
    public string DocumentOtherName { get; set; }
    /// <summary>
    /// PhotoID is nullable, so a visitor may have no photo; Photo is its File navigation.
    /// </summary>
    public Guid? PhotoID { get; set; }
    public File Photo { get; set; }
}
