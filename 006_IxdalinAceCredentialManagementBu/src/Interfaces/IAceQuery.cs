/*
 * Declares a disposable ACE query: Select overloads add an optional where clause and then an
 * order-by, and row data is read by column index or by column name.
 */
namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;

/// <summary>
/// Interface for Ace query
/// </summary>
public interface IAceQuery : IDisposable
{
    API_RETURN_CODES_CS Select(string selectColumns, string selectTables);

    API_RETURN_CODES_CS Select(string selectColumns, string selectTables, string whereClause);

    API_RETURN_CODES_CS Select(string selectColumns, string selectTables, string whereClause, string orderBy);

    bool FetchNextRow();

    int GetNumColumns();

    /// <summary>
    /// Returns only a status code; the value goes through the passed ACEColumnValue, unlike the
    /// typed readers below that return it.
    /// </summary>
    API_RETURN_CODES_CS GetRowData(string colName, ACEColumnValue value);

    API_RETURN_CODES_CS GetRowData(int iColumn, ACEColumnValue value);

    string GetRowStringData(int iColumn);

    byte[] GetRowByteArrayData(int iColumn);

    int GetRowIntData(int iColumn);

    API_RETURN_CODES_CS GetRowDescription(int iColumn, ACEColumnDescription description);
}
