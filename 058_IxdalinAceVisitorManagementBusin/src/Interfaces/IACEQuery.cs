/*
 * Disposable query contract: Select runs with columns, tables, an optional where clause and an
 * optional order by, or Execute runs a whole statement. FetchNextRow moves across the rows, and
 * GetRowData reads a column by name or index into a caller-supplied ACEColumnValue.
 * GetRowDescription gives column metadata, and GetNumColumns gives the column count.
 */
#pragma warning disable 1591

using System;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces {

    public interface IACEQuery : IDisposable {
        
        API_RETURN_CODES_CS Select(string selectColumns, string selectTables);
        
        API_RETURN_CODES_CS Select(string selectColumns, string selectTables, string whereClause);
        
        API_RETURN_CODES_CS Select(string selectColumns, string selectTables, string whereClause, string orderBy);

        /// <summary>
        /// Runs a whole SELECT statement; its rows are then read like those of Select.
        /// </summary>
        API_RETURN_CODES_CS Execute(string query);
        
        bool FetchNextRow();
        
        int GetNumColumns();
        
        API_RETURN_CODES_CS GetRowData(string colName, ACEColumnValue value);
        
        API_RETURN_CODES_CS GetRowData(int iColumn, ACEColumnValue value);
        
        API_RETURN_CODES_CS GetRowDescription(int iColumn, ACEColumnDescription description);
    }
}

#pragma warning restore 1591
