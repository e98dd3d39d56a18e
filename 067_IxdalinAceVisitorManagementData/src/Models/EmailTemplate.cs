namespace Ixdalin.Ace.VisitorManagement.Data.Models;

public class EmailTemplate
{
    /// <summary>
    /// Unique Id
    /// </summary>
    public Guid EmailTemplateID { get; set; }

    /// <summary>
    /// I ntegration file with email
    /// </summary>
    public Guid? FileID { get; set; }

    /// <summary>
    /// FileID is nullable, so a template may exist with no attached File; this is its navigation.
    /// </summary>
    public File File { get; set; }

    /// <summary>
    /// Email template type id
    /// </summary>
    public int EmailTemplateTypeID { get; set; }

    /// <summary>
    /// Email subject
    /// </summary>
    public string Subject { get; set; }

    /// <summary>
    /// List of CCList
    /// </summary>
    public string CarbonCopy { get; set; }

    /// <summary>
    /// List of BCCList
    /// </summary>
    public string BindCarbonCopy { get; set; }
}
