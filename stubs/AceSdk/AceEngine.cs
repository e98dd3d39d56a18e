// Stand-in for the ACE SDK (W32_ACEInterface): AccessEngine, the session object every other SDK object
// is built from, and a plain in-memory access engine behind it. The real SDK connects to an ACE/AMS
// access-engine server; here the engine's tables (PERSONS, VISITORS, CARDS, COMPANIES, ...) live in a shared
// in-memory SQLite database, so ACEQuery can run the callers' SELECTs against them.
// The licence server of the engine is not rebuilt: IsLicenseActive always answers "not licensed".
using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

/// <summary>
/// A session with the access engine. Log in (Login or TokenLogin) before using the other SDK objects.
/// </summary>
public class AccessEngine
{
    private bool logged;

    public bool IsLogged()
    {
        return logged;
    }

    /// <summary>Logs in with user name and password; the stand-in keeps no password list and accepts any non-empty user.</summary>
    public API_RETURN_CODES_CS Login(string username, string password, string computer)
    {
        logged = !string.IsNullOrEmpty(username);
        return logged ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eLoginFailed;
    }

    /// <summary>Logs in with an access token issued by the identity server.</summary>
    public API_RETURN_CODES_CS TokenLogin(string accessToken, string computer)
    {
        logged = !string.IsNullOrEmpty(accessToken);
        return logged ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eLoginFailed;
    }

    public API_RETURN_CODES_CS Logout()
    {
        if (!logged)
            return API_RETURN_CODES_CS.eNotLoggedIn;
        logged = false;
        return API_RETURN_CODES_CS.eOK;
    }

    /// <summary>The licence server is not part of the stand-in: no licence key is ever active.</summary>
    public bool IsLicenseActive(string keyName)
    {
        return false;
    }

    /// <summary>No licence is active, so every licensed maximum is 0.</summary>
    public int GetMaxLicenseValue(string keyName)
    {
        return 0;
    }

    /// <summary>Current use of a licensed quantity; MaxMobileCards counts the mobile cards in the engine.</summary>
    public int GetCurrentLicenseValue(string keyName)
    {
        if (keyName != "MaxMobileCards")
            return 0;
        object count = AceDatabase.Scalar("SELECT COUNT(*) FROM CARDS WHERE USAGETYPEID = @t AND DATEDELETED IS NULL", ("@t", AceDatabase.MobileUsageTypeId));
        return Convert.ToInt32(count);
    }

    internal API_RETURN_CODES_CS CheckLogged()
    {
        return logged ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eNotLoggedIn;
    }
}

/// <summary>
/// The engine's tables, held in one shared in-memory SQLite database for the life of the process.
/// </summary>
internal static class AceDatabase
{
    public const string ConnectionString = "Data Source=W32_ACEInterface;Mode=Memory;Cache=Shared";
    public const string CardUsageTypeId = "FF00011A00000001";
    public const string MobileUsageTypeId = "FF00011A00000006";

    private static readonly object Sync = new object();
    private static SqliteConnection connection;

    private const string Schema = @"
CREATE TABLE IF NOT EXISTS PERSONS (PERSID TEXT PRIMARY KEY, PERSNO TEXT, PERSCLASS TEXT, PERSCLASSID TEXT, FIRSTNAME TEXT,
  LASTNAME TEXT, ADDITIONALLASTNAME TEXT, EMAIL TEXT, DATEOFBIRTH TEXT, NUMBERPLATE TEXT, CITY TEXT, COUNTRY TEXT, COMPANYID TEXT,
  PHONEMOBILE TEXT, PHONEPRIVATE TEXT, GRADE TEXT, ZIPCODE TEXT, STREETHOUSENO TEXT, REMARK TEXT, DEPARTMENT TEXT, JOB TEXT,
  SEX INTEGER, STATUS INTEGER, NATIONALITY TEXT, ACTIVITY TEXT, DATELASTCARD TEXT, DATECREATED TEXT, DATEUPDATED TEXT, DATEDELETED TEXT);
CREATE TABLE IF NOT EXISTS VISITORS (VISID TEXT PRIMARY KEY, PERSID TEXT, LOCATION TEXT, PASSPORTNO TEXT,
  REASON TEXT, REMARKS TEXT, IDENTIFIEDBY INTEGER, IDENTPAPER TEXT, IDVALIDUNTIL TEXT, EXTOPENTIME INTEGER, ARRIVALDATE TEXT,
  DEPARTDATE TEXT, ARRIVALEXPECTED TEXT, DEPARTEXPECTED TEXT, ATTENDANTID TEXT, VISITEDPID TEXT, AUTHFROM TEXT, AUTHUNTIL TEXT,
  DATECREATED TEXT, DATEUPDATED TEXT);
CREATE TABLE IF NOT EXISTS ACPERSONS (PERSID TEXT PRIMARY KEY, AUTHFROM TEXT, AUTHUNTIL TEXT, DATECREATED TEXT, DATEUPDATED TEXT);
CREATE TABLE IF NOT EXISTS PHOTOS (PERSID TEXT PRIMARY KEY, IMAGE TEXT, IMAGETYPE TEXT, DATECREATED TEXT, DATEUPDATED TEXT);
CREATE TABLE IF NOT EXISTS CARDS (CARDID TEXT PRIMARY KEY, PERSID TEXT, CARDNO TEXT, CODEDATA TEXT, CODEDATA2 TEXT, CODEDATA3 TEXT,
  CODEDATA4 TEXT, CODELEN INTEGER, CODETYPE INTEGER, CODEVAR INTEGER, USAGETYPEID TEXT, STATUS INTEGER, VALIDFROM TEXT, VALIDUNTIL TEXT, DATECREATED TEXT,
  DATEUPDATED TEXT, DATEDELETED TEXT);
CREATE TABLE IF NOT EXISTS CARDUSAGETYPES (USAGETYPEID TEXT PRIMARY KEY, VALUE TEXT);
CREATE TABLE IF NOT EXISTS COMPANIES (COMPANYID TEXT PRIMARY KEY, COMPANYNO TEXT, NAME TEXT, DATECREATED TEXT, DATEUPDATED TEXT, DATEDELETED TEXT);
CREATE TABLE IF NOT EXISTS AUTHORIZATIONS (AUTHID TEXT PRIMARY KEY, SHORTNAME TEXT, NAME TEXT, DATECREATED TEXT, DATEUPDATED TEXT, DATEDELETED TEXT);
CREATE TABLE IF NOT EXISTS AUTHPERPERSON (PERSID TEXT, AUTHID TEXT, PRIMARY KEY (PERSID, AUTHID));
CREATE TABLE IF NOT EXISTS PERSCLASSES (PERSCLASSID TEXT PRIMARY KEY, PERSCLASSTYPE TEXT, DISPLAYTEXT TEXT, DISPLAYTEXTCUSTOMER TEXT,
  ORDERNO INTEGER, PROFILEISLOCKED INTEGER, ISCUSTOMERCLASS INTEGER, ISDISABLED INTEGER, DATEDELETED TEXT);
CREATE TABLE IF NOT EXISTS USERS (USERID TEXT PRIMARY KEY, PERSID TEXT, LOGONNAME TEXT);
CREATE TABLE IF NOT EXISTS USERSTOPROFILES (USERID TEXT, UPROFILEID TEXT);
CREATE TABLE IF NOT EXISTS USERRIGHTS (USRID TEXT, UPROFILEID TEXT, ITEMID TEXT, RIGHTS TEXT);
CREATE TABLE IF NOT EXISTS LOCKOUTS (LOCKOUTID TEXT PRIMARY KEY, PERSID TEXT, REASON TEXT);
INSERT OR IGNORE INTO CARDUSAGETYPES VALUES ('FF00011A00000001','1'),('FF00011A00000002','2'),('FF00011A00000003','3'),
  ('FF00011A00000004','4'),('FF00011A00000005','5'),('FF00011A00000006','6');";

    private static SqliteConnection Connection
    {
        get
        {
            if (connection == null)
            {
                connection = new SqliteConnection(ConnectionString);
                connection.Open();
                using var command = connection.CreateCommand();
                command.CommandText = Schema;
                command.ExecuteNonQuery();
                // The engine's own records (users and their rights, persons, cards ...) can be
                // loaded at start from a SQL script named by the ACESDK_SEED_SQL setting.
                string seed = Environment.GetEnvironmentVariable("ACESDK_SEED_SQL");
                if (!string.IsNullOrEmpty(seed))
                {
                    command.CommandText = System.IO.File.ReadAllText(seed);
                    command.ExecuteNonQuery();
                }
            }
            return connection;
        }
    }

    /// <summary>Text form of a time stamp as the engine stores it (sorts and compares as text).</summary>
    public static string Now => DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff");

    /// <summary>A new 16-digit hexadecimal object id.</summary>
    public static string NewId() => Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();

    public static int Execute(string sql, params (string, object)[] parameters)
    {
        lock (Sync)
        {
            using var command = Create(sql, parameters);
            return command.ExecuteNonQuery();
        }
    }

    public static object Scalar(string sql, params (string, object)[] parameters)
    {
        lock (Sync)
        {
            using var command = Create(sql, parameters);
            return command.ExecuteScalar();
        }
    }

    /// <summary>Runs a query and returns the column names and every row (values as text, null for NULL).</summary>
    public static (List<string> Columns, List<string[]> Rows) Query(string sql, params (string, object)[] parameters)
    {
        lock (Sync)
        {
            using var command = Create(sql, parameters);
            using var reader = command.ExecuteReader();
            var columns = new List<string>();
            for (int i = 0; i < reader.FieldCount; i++)
                columns.Add(reader.GetName(i));
            var rows = new List<string[]>();
            while (reader.Read())
            {
                var row = new string[reader.FieldCount];
                for (int i = 0; i < reader.FieldCount; i++)
                    row[i] = reader.IsDBNull(i) ? null : Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture);
                rows.Add(row);
            }
            return (columns, rows);
        }
    }

    /// <summary>One row as column name to value, or null when no row matches.</summary>
    public static Dictionary<string, string> Row(string sql, params (string, object)[] parameters)
    {
        var (columns, rows) = Query(sql, parameters);
        if (rows.Count == 0)
            return null;
        var row = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < columns.Count; i++)
            row[columns[i]] = rows[0][i];
        return row;
    }

    private static SqliteCommand Create(string sql, (string, object)[] parameters)
    {
        var command = Connection.CreateCommand();
        command.CommandText = sql;
        foreach (var (name, value) in parameters)
            command.Parameters.AddWithValue(name, value ?? DBNull.Value);
        return command;
    }
}
