// Stand-in for the ACE SDK (W32_ACEInterface): ACEQuery, a read-only SELECT (or a whole SELECT statement) on the access engine's tables.
// The callers write the clauses in SQL Server's dialect; the few T-SQL forms they use (TOP n, N'..',
// ISNULL, CAST('date' AS datetime), CONVERT(VARCHAR[(max)], x, style), + on strings, OFFSET n ROWS FETCH NEXT m ROWS ONLY) are turned into SQLite's
// before the engine runs the query.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class ACEQuery : IDisposable
{
    private readonly AccessEngine engine;
    private List<string> columns = new List<string>();
    private List<string[]> rows = new List<string[]>();
    private int current = -1;

    public ACEQuery(AccessEngine ae)
    {
        engine = ae;
    }

    public void Dispose()
    {
        rows.Clear();
    }

    public API_RETURN_CODES_CS Select(string selectColumns, string selectTables)
    {
        return Select(selectColumns, selectTables, null, null);
    }

    public API_RETURN_CODES_CS Select(string selectColumns, string selectTables, string whereClause)
    {
        return Select(selectColumns, selectTables, whereClause, null);
    }

    /// <summary>Runs SELECT columns FROM tables [WHERE where] [ORDER BY orderBy]; rows are then read with FetchNextRow.</summary>
    public API_RETURN_CODES_CS Select(string selectColumns, string selectTables, string whereClause, string orderBy)
    {
        var logged = engine.CheckLogged();
        if (logged != API_RETURN_CODES_CS.eOK)
            return logged;
        if (string.IsNullOrWhiteSpace(selectColumns) || string.IsNullOrWhiteSpace(selectTables))
            return API_RETURN_CODES_CS.API_RC_INVALID_PARAMS;

        string limit = null;
        var top = Regex.Match(selectColumns, @"\bTOP\s+(\d+)\s", RegexOptions.IgnoreCase);
        if (top.Success)
        {
            limit = top.Groups[1].Value;
            selectColumns = selectColumns.Remove(top.Index, top.Length);
        }

        string sql = "SELECT " + selectColumns + " FROM " + selectTables;
        if (!string.IsNullOrWhiteSpace(whereClause))
            sql += " WHERE " + whereClause;
        if (!string.IsNullOrWhiteSpace(orderBy))
            sql += " ORDER BY " + orderBy;
        if (limit != null)
            sql += " LIMIT " + limit;

        return Run(sql);
    }

    /// <summary>Runs a whole SELECT statement; rows are then read with FetchNextRow.</summary>
    public API_RETURN_CODES_CS Execute(string query)
    {
        var logged = engine.CheckLogged();
        if (logged != API_RETURN_CODES_CS.eOK)
            return logged;
        if (string.IsNullOrWhiteSpace(query))
            return API_RETURN_CODES_CS.API_RC_INVALID_PARAMS;
        var top = Regex.Match(query, @"^\s*SELECT\s+TOP\s+(\d+)\s", RegexOptions.IgnoreCase);
        if (top.Success)
            query = "SELECT " + query.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
        return Run(query);
    }

    private API_RETURN_CODES_CS Run(string sql)
    {
        try
        {
            (columns, rows) = AceDatabase.Query(ToSqlite(sql));
            current = -1;
            return API_RETURN_CODES_CS.eOK;
        }
        catch (Microsoft.Data.Sqlite.SqliteException)
        {
            columns = new List<string>();
            rows = new List<string[]>();
            return API_RETURN_CODES_CS.eQueryFailed;
        }
    }

    public bool FetchNextRow()
    {
        if (current + 1 >= rows.Count)
            return false;
        current++;
        return true;
    }

    public int GetNumColumns()
    {
        return columns.Count;
    }

    public API_RETURN_CODES_CS GetRowData(string colName, ACEColumnValue value)
    {
        int index = columns.FindIndex(c => string.Equals(c, colName, StringComparison.OrdinalIgnoreCase));
        return index < 0 ? API_RETURN_CODES_CS.eColumnNotFound : GetRowData(index, value);
    }

    public API_RETURN_CODES_CS GetRowData(int iColumn, ACEColumnValue value)
    {
        if (current < 0 || current >= rows.Count)
            return API_RETURN_CODES_CS.eNoQuery;
        if (iColumn < 0 || iColumn >= columns.Count)
            return API_RETURN_CODES_CS.eColumnNotFound;
        value.value = rows[current][iColumn];
        value.isNull = value.value == null;
        return API_RETURN_CODES_CS.eOK;
    }

    /// <summary>Name of a column: its alias, else the column name without table and brackets.</summary>
    public API_RETURN_CODES_CS GetRowDescription(int iColumn, ACEColumnDescription description)
    {
        if (iColumn < 0 || iColumn >= columns.Count)
            return API_RETURN_CODES_CS.eColumnNotFound;
        string name = columns[iColumn];
        var plain = Regex.Match(name, @"^(?:\[?\w+\]?\.)?\[?(\w+)\]?$");
        description.columnName = plain.Success ? plain.Groups[1].Value : name;
        return API_RETURN_CODES_CS.eOK;
    }

    /// <summary>Turns the T-SQL forms the callers use into SQLite's.</summary>
    internal static string ToSqlite(string sql)
    {
        sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
        sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
        // A date literal cast to datetime stays the text it is (SQLite would turn it into a number).
        sql = Regex.Replace(sql, @"\bCAST\s*\(\s*('[^']*')\s+AS\s+datetime\s*\)", "$1", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"(?<=[)'])\s*\+\s*(?=['\[(A-Za-z])", " || ");
        int start;
        while ((start = Regex.Match(sql, @"\bCONVERT\s*\(\s*VARCHAR\s*(\(\s*max\s*\)\s*)?,", RegexOptions.IgnoreCase) is var m && m.Success ? m.Index : -1) >= 0)
        {
            var head = Regex.Match(sql.Substring(start), @"^CONVERT\s*\(\s*VARCHAR\s*(\(\s*max\s*\)\s*)?,", RegexOptions.IgnoreCase);
            int depth = 1, i = start + head.Length, argStart = i, lastComma = -1;
            for (; i < sql.Length && depth > 0; i++)
            {
                if (sql[i] == '(') depth++;
                else if (sql[i] == ')') depth--;
                else if (sql[i] == ',' && depth == 1) lastComma = i;
            }
            int argEnd = lastComma >= 0 ? lastComma : i - 1;
            sql = sql.Substring(0, start) + "(" + sql.Substring(argStart, argEnd - argStart) + ")" + sql.Substring(i);
        }
        sql = Regex.Replace(sql, @"\bOFFSET\s+(\d+)\s+ROWS\s+FETCH\s+NEXT\s+(\d+)\s+ROWS\s+ONLY", "LIMIT $2 OFFSET $1", RegexOptions.IgnoreCase);
        return sql;
    }
}
