/*
 * Record bundling a list of persons with a cursor string and a total count; the constructor starts
 * the list empty.
 */
namespace Ixdalin.VALVOZA.Models.Persons;

public sealed record PersonListModel
{
    public List<PersonBasicInformationModel> Persons { get; init; }
    public string NextCursor { get; init; }
    public int TotalNumberOfRecords { get; init; }

    public PersonListModel()
    {
        Persons = new List<PersonBasicInformationModel>();
    }
}
