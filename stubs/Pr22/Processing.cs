// Stand-in for the Pr22.Processing types of the Pr22 passport-reader SDK (see DocumentReaderDevice.cs): a scanned
// page and the document fields read from it. Field ids and statuses use the numbers of the project's
// ScanDataFieldId and ScanDataFieldStatus contracts, which mirror them.
using Pr22.Exceptions;
using Pr22.Imaging;
using Pr22.Task;

namespace Pr22.Processing;

public enum FieldSource
{
    Mrz,
    Viz,
    Barcode,
}

public enum FieldId
{
    All = 0,
    Composite1 = 1,
    Composite2 = 2,
    Givenname = 102,
    Surname = 103,
    BirthDate = 113,
    Nationality = 119,
    Sex = 120,
    DocumentNumber = 130,
    IssueDate = 135,
    ExpiryDate = 136,
    Face = 400,
}

public enum Status
{
    Ok = 0,
    Warning = 100,
    Error = 200,
}

/// <summary>
/// A scanned page. The stand-in has no reader, so no page is ever scanned and there is no engine to read one.
/// </summary>
public class Page
{
    internal Page()
    {
    }

    public Document Analyze(EngineTask task) =>
        throw new DeviceIsDisconnected("No document reader engine is attached");
}

public class FieldReference
{
    public FieldReference(FieldId id) => Id = id;

    public FieldId Id { get; }
}

/// <summary>
/// The fields read from a page.
/// </summary>
public class Document
{
    private readonly List<(FieldReference Reference, Field Field)> _fields = new();

    public void Add(FieldReference reference, Field field) => _fields.Add((reference, field));

    public List<FieldReference> GetFields() => _fields.Select(x => x.Reference).ToList();

    public Field GetField(FieldReference reference) =>
        _fields.Where(x => x.Reference == reference).Select(x => x.Field).FirstOrDefault()
        ?? throw new EntryNotFound($"Field {reference.Id} is not in the document");
}

/// <summary>
/// One field: a text value, a binary value or an image, with its check status.
/// </summary>
public class Field
{
    private readonly Status _status;
    private readonly string _text;
    private readonly byte[] _binary;
    private readonly RawImage _image;

    public Field(Status status, string text = null, byte[] binary = null, RawImage image = null)
    {
        _status = status;
        _text = text;
        _binary = binary;
        _image = image;
    }

    public Status GetStatus() => _status;

    /// <summary>
    /// A field without a text value (binary data, an image) throws InvalidParameter.
    /// </summary>
    public string GetBestStringValue() => _text ?? throw new InvalidParameter("The field has no text value");

    public byte[] GetBinaryValue() => _binary ?? throw new NoDataAvailable("The field has no binary value");

    public RawImage GetImage() => _image ?? throw new NoDataAvailable("The field has no image");
}
