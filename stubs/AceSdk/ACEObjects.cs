// Stand-in for the ACE SDK (W32_ACEInterface): the record objects ACEPersons, ACEVisitors, ACECards and
// ACECompanies on their common base ACEObject. Each one loads a record with Get, exposes its fields as
// properties and writes them back with Add or Update, against the in-memory engine of AceEngine.cs.
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// A record of the access engine: loaded with Get, written with Add (new record) or Update, removed with Delete.
/// </summary>
public abstract class ACEObject
{
    public abstract API_RETURN_CODES_CS Get(string objectId);
    public abstract API_RETURN_CODES_CS Add();
    public abstract API_RETURN_CODES_CS Update();
    public abstract API_RETURN_CODES_CS Delete();
}

public class ACECompanies : ACEObject
{
    private readonly AccessEngine engine;
    private string companyId;

    public ACECompanies(AccessEngine ae)
    {
        engine = ae;
    }

    public string NAME { get; set; }
    public string COMPANYNO { get; set; }

    public string GetCompanyId() => companyId;

    public override API_RETURN_CODES_CS Get(string objectId)
    {
        if (engine.CheckLogged() != API_RETURN_CODES_CS.eOK)
            return API_RETURN_CODES_CS.eNotLoggedIn;
        var row = AceDatabase.Row("SELECT * FROM COMPANIES WHERE COMPANYID = @id", ("@id", objectId));
        if (row == null)
            return API_RETURN_CODES_CS.eRecordNotFound;
        companyId = objectId;
        NAME = row["NAME"];
        COMPANYNO = row["COMPANYNO"];
        return row["DATEDELETED"] == null ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eRecordDeleted;
    }

    public override API_RETURN_CODES_CS Add()
    {
        if (engine.CheckLogged() != API_RETURN_CODES_CS.eOK)
            return API_RETURN_CODES_CS.eNotLoggedIn;
        if (string.IsNullOrEmpty(NAME))
            return API_RETURN_CODES_CS.API_RC_INVALID_PARAMS;
        companyId = AceDatabase.NewId();
        AceDatabase.Execute("INSERT INTO COMPANIES (COMPANYID, COMPANYNO, NAME, DATECREATED) VALUES (@id, @no, @name, @now)",
            ("@id", companyId), ("@no", COMPANYNO), ("@name", NAME), ("@now", AceDatabase.Now));
        return API_RETURN_CODES_CS.eOK;
    }

    public override API_RETURN_CODES_CS Update()
    {
        if (engine.CheckLogged() != API_RETURN_CODES_CS.eOK)
            return API_RETURN_CODES_CS.eNotLoggedIn;
        int count = AceDatabase.Execute("UPDATE COMPANIES SET COMPANYNO = @no, NAME = @name, DATEUPDATED = @now WHERE COMPANYID = @id",
            ("@id", companyId), ("@no", COMPANYNO), ("@name", NAME), ("@now", AceDatabase.Now));
        return count == 1 ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eRecordNotFound;
    }

    public override API_RETURN_CODES_CS Delete()
    {
        if (engine.CheckLogged() != API_RETURN_CODES_CS.eOK)
            return API_RETURN_CODES_CS.eNotLoggedIn;
        int count = AceDatabase.Execute("UPDATE COMPANIES SET DATEDELETED = @now WHERE COMPANYID = @id AND DATEDELETED IS NULL",
            ("@id", companyId), ("@now", AceDatabase.Now));
        return count == 1 ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eRecordNotFound;
    }
}

public class ACECards : ACEObject
{
    private readonly AccessEngine engine;
    private string cardId;

    public ACECards(AccessEngine ae)
    {
        engine = ae;
    }

    public string CARDNO { get; set; }
    public string CODEDATA { get; set; }
    public string CODEDATA2 { get; set; }
    public string CODEDATA3 { get; set; }
    public string CODEDATA4 { get; set; }
    public short CODELEN { get; set; }
    public CardTypeE CODETYPE { get; set; }
    public CardVariationsE CODEVAR { get; set; }

    public string GetCardId() => cardId;

    public override API_RETURN_CODES_CS Get(string objectId)
    {
        if (engine.CheckLogged() != API_RETURN_CODES_CS.eOK)
            return API_RETURN_CODES_CS.eNotLoggedIn;
        var row = AceDatabase.Row("SELECT * FROM CARDS WHERE CARDID = @id", ("@id", objectId));
        if (row == null)
            return API_RETURN_CODES_CS.eRecordNotFound;
        cardId = objectId;
        CARDNO = row["CARDNO"];
        CODEDATA = row["CODEDATA"];
        CODEDATA2 = row["CODEDATA2"];
        CODEDATA3 = row["CODEDATA3"];
        CODEDATA4 = row["CODEDATA4"];
        CODELEN = short.Parse(row["CODELEN"] ?? "0");
        CODETYPE = (CardTypeE)int.Parse(row["CODETYPE"] ?? "0");
        CODEVAR = (CardVariationsE)int.Parse(row["CODEVAR"] ?? "0");
        return row["DATEDELETED"] == null ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eRecordDeleted;
    }

    /// <summary>Adds an active card (not yet assigned to a person); the card number must be free.</summary>
    public override API_RETURN_CODES_CS Add()
    {
        if (engine.CheckLogged() != API_RETURN_CODES_CS.eOK)
            return API_RETURN_CODES_CS.eNotLoggedIn;
        if (string.IsNullOrEmpty(CARDNO) ||
            Convert.ToInt32(AceDatabase.Scalar("SELECT COUNT(*) FROM CARDS WHERE CARDNO = @no AND DATEDELETED IS NULL", ("@no", CARDNO))) > 0)
            return API_RETURN_CODES_CS.API_RC_INVALID_PARAMS;
        cardId = AceDatabase.NewId();
        AceDatabase.Execute(@"INSERT INTO CARDS (CARDID, CARDNO, CODEDATA, CODEDATA2, CODEDATA3, CODEDATA4, CODELEN, CODETYPE, CODEVAR,
            USAGETYPEID, STATUS, DATECREATED) VALUES (@id, @no, @c1, @c2, @c3, @c4, @len, @type, @var, @usage, 1, @now)",
            ("@id", cardId), ("@no", CARDNO), ("@c1", CODEDATA), ("@c2", CODEDATA2), ("@c3", CODEDATA3), ("@c4", CODEDATA4),
            ("@len", (int)CODELEN), ("@type", (int)CODETYPE), ("@var", (int)CODEVAR), ("@usage", AceDatabase.CardUsageTypeId), ("@now", AceDatabase.Now));
        return API_RETURN_CODES_CS.eOK;
    }

    public override API_RETURN_CODES_CS Update()
    {
        if (engine.CheckLogged() != API_RETURN_CODES_CS.eOK)
            return API_RETURN_CODES_CS.eNotLoggedIn;
        int count = AceDatabase.Execute(@"UPDATE CARDS SET CARDNO = @no, CODEDATA = @c1, CODEDATA2 = @c2, CODEDATA3 = @c3, CODEDATA4 = @c4,
            CODELEN = @len, CODETYPE = @type, CODEVAR = @var, DATEUPDATED = @now WHERE CARDID = @id AND DATEDELETED IS NULL",
            ("@id", cardId), ("@no", CARDNO), ("@c1", CODEDATA), ("@c2", CODEDATA2), ("@c3", CODEDATA3), ("@c4", CODEDATA4),
            ("@len", (int)CODELEN), ("@type", (int)CODETYPE), ("@var", (int)CODEVAR), ("@now", AceDatabase.Now));
        return count == 1 ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eRecordNotFound;
    }

    public override API_RETURN_CODES_CS Delete()
    {
        if (engine.CheckLogged() != API_RETURN_CODES_CS.eOK)
            return API_RETURN_CODES_CS.eNotLoggedIn;
        int count = AceDatabase.Execute("UPDATE CARDS SET DATEDELETED = @now, STATUS = 0, PERSID = NULL WHERE CARDID = @id AND DATEDELETED IS NULL",
            ("@id", cardId), ("@now", AceDatabase.Now));
        return count == 1 ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eRecordNotFound;
    }
}

public class ACEPersons : ACEObject
{
    private readonly AccessEngine engine;
    protected string personId;
    private DateTime created, updated, deleted;

    public ACEPersons(AccessEngine ae)
    {
        engine = ae;
    }

    public string FIRSTNAME { get; set; }
    public string LASTNAME { get; set; }
    public string EMAIL { get; set; }
    public string ADDITIONALLASTNAME { get; set; }
    public ACEDateT DATEOFBIRTH { get; set; } = new ACEDateT();
    public string NUMBERPLATE { get; set; }
    public string CITY { get; set; }
    public string COUNTRY { get; set; }
    public string PERSCLASSID { get; set; }
    public string COMPANYID { get; set; }
    public string PHONEMOBILE { get; set; }
    public string GRADE { get; set; }
    public string ZIPCODE { get; set; }
    public string STREETHOUSENO { get; set; }
    public string REMARK { get; set; }
    public string DEPARTMENT { get; set; }
    public string JOB { get; set; }
    public string PERSNO { get; set; }
    public ACESexT SEX { get; set; } = ACESexT.eUnknown;
    public DateTime DATELASTCARD { get; set; }
    public DateTime AUTHFROM { get; set; }
    public DateTime AUTHUNTIL { get; set; }

    public string GetPersonId() => personId;
    public DateTime GetDateCreated() => created;
    public DateTime GetDateUpdated() => updated;
    /// <summary>DateTime.MinValue while the person is not deleted.</summary>
    public DateTime GetDateDeleted() => deleted;

    public override API_RETURN_CODES_CS Get(string objectId)
    {
        if (engine.CheckLogged() != API_RETURN_CODES_CS.eOK)
            return API_RETURN_CODES_CS.eNotLoggedIn;
        var row = AceDatabase.Row("SELECT * FROM PERSONS P LEFT JOIN ACPERSONS A ON A.PERSID = P.PERSID WHERE P.PERSID = @id", ("@id", objectId));
        if (row == null)
            return API_RETURN_CODES_CS.eRecordNotFound;
        personId = objectId;
        FIRSTNAME = row["FIRSTNAME"]; LASTNAME = row["LASTNAME"]; EMAIL = row["EMAIL"]; ADDITIONALLASTNAME = row["ADDITIONALLASTNAME"];
        NUMBERPLATE = row["NUMBERPLATE"]; CITY = row["CITY"]; COUNTRY = row["COUNTRY"]; PERSCLASSID = row["PERSCLASSID"];
        COMPANYID = row["COMPANYID"]; PHONEMOBILE = row["PHONEMOBILE"]; GRADE = row["GRADE"]; ZIPCODE = row["ZIPCODE"];
        STREETHOUSENO = row["STREETHOUSENO"]; REMARK = row["REMARK"]; DEPARTMENT = row["DEPARTMENT"]; JOB = row["JOB"]; PERSNO = row["PERSNO"];
        SEX = (ACESexT)int.Parse(row["SEX"] ?? "2");
        DATEOFBIRTH = ParseDateOfBirth(row["DATEOFBIRTH"]);
        DATELASTCARD = ParseTime(row["DATELASTCARD"]);
        AUTHFROM = ParseTime(row["AUTHFROM"]);
        AUTHUNTIL = ParseTime(row["AUTHUNTIL"]);
        created = ParseTime(row["DATECREATED"]);
        updated = ParseTime(row["DATEUPDATED"]);
        deleted = ParseTime(row["DATEDELETED"]);
        return API_RETURN_CODES_CS.eOK;
    }

    /// <summary>Person class of new records: E (employee).</summary>
    protected virtual string PersonClass => "E";

    /// <summary>Adds a new person of <see cref="PersonClass"/> from the current field values.</summary>
    public override API_RETURN_CODES_CS Add()
    {
        if (engine.CheckLogged() != API_RETURN_CODES_CS.eOK)
            return API_RETURN_CODES_CS.eNotLoggedIn;
        if (string.IsNullOrEmpty(LASTNAME))
            return API_RETURN_CODES_CS.API_RC_INVALID_PARAMS;
        personId = AceDatabase.NewId();
        created = DateTime.UtcNow;
        AceDatabase.Execute("INSERT INTO PERSONS (PERSID, PERSCLASS, DATECREATED) VALUES (@id, @class, @now)", ("@id", personId), ("@class", PersonClass), ("@now", AceDatabase.Now));
        AceDatabase.Execute("INSERT INTO ACPERSONS (PERSID, DATECREATED) VALUES (@id, @now)", ("@id", personId), ("@now", AceDatabase.Now));
        Write(false);
        return API_RETURN_CODES_CS.eOK;
    }

    public override API_RETURN_CODES_CS Update()
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        Write(true);
        return API_RETURN_CODES_CS.eOK;
    }

    /// <summary>Marks the person deleted and takes its cards back.</summary>
    public override API_RETURN_CODES_CS Delete()
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        deleted = DateTime.UtcNow;
        AceDatabase.Execute("UPDATE PERSONS SET DATEDELETED = @now WHERE PERSID = @id", ("@id", personId), ("@now", AceDatabase.Now));
        return RemoveAllCards();
    }

    public API_RETURN_CODES_CS AddCard(string cardId)
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        int count = AceDatabase.Execute("UPDATE CARDS SET PERSID = @id, DATEUPDATED = @now WHERE CARDID = @card AND DATEDELETED IS NULL AND PERSID IS NULL",
            ("@id", personId), ("@card", cardId), ("@now", AceDatabase.Now));
        if (count == 1)
            AceDatabase.Execute("UPDATE PERSONS SET DATELASTCARD = @now WHERE PERSID = @id", ("@id", personId), ("@now", AceDatabase.Now));
        return count == 1 ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eRecordNotFound;
    }

    public API_RETURN_CODES_CS RemoveCard(string cardId)
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        int count = AceDatabase.Execute("UPDATE CARDS SET PERSID = NULL, DATEUPDATED = @now WHERE CARDID = @card AND PERSID = @id",
            ("@id", personId), ("@card", cardId), ("@now", AceDatabase.Now));
        return count == 1 ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eRecordNotFound;
    }

    public API_RETURN_CODES_CS RemoveAllCards()
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        AceDatabase.Execute("UPDATE CARDS SET PERSID = NULL, DATEUPDATED = @now WHERE PERSID = @id", ("@id", personId), ("@now", AceDatabase.Now));
        return API_RETURN_CODES_CS.eOK;
    }

    /// <summary>Creates a mobile-access card for the person; its id comes back through cardId.</summary>
    public API_RETURN_CODES_CS AutoCreateMobileCard(string persId, ref string cardId)
    {
        if (engine.CheckLogged() != API_RETURN_CODES_CS.eOK)
            return API_RETURN_CODES_CS.eNotLoggedIn;
        if (AceDatabase.Row("SELECT PERSID FROM PERSONS WHERE PERSID = @id AND DATEDELETED IS NULL", ("@id", persId)) == null)
            return API_RETURN_CODES_CS.eRecordNotFound;
        cardId = AceDatabase.NewId();
        long next = Convert.ToInt64(AceDatabase.Scalar("SELECT IFNULL(MAX(CAST(CARDNO AS INTEGER)), 0) + 1 FROM CARDS WHERE USAGETYPEID = @t", ("@t", AceDatabase.MobileUsageTypeId)));
        string number = next.ToString(CultureInfo.InvariantCulture);
        AceDatabase.Execute(@"INSERT INTO CARDS (CARDID, PERSID, CARDNO, CODEDATA, CODELEN, CODETYPE, CODEVAR, USAGETYPEID, STATUS, DATECREATED)
            VALUES (@id, @pers, @no, @no, 0, 0, 0, @usage, 1, @now)",
            ("@id", cardId), ("@pers", persId), ("@no", number), ("@usage", AceDatabase.MobileUsageTypeId), ("@now", AceDatabase.Now));
        return API_RETURN_CODES_CS.eOK;
    }

    public API_RETURN_CODES_CS AddAuthorization(string authId)
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        if (AceDatabase.Row("SELECT AUTHID FROM AUTHORIZATIONS WHERE AUTHID = @a AND DATEDELETED IS NULL", ("@a", authId)) == null)
            return API_RETURN_CODES_CS.eRecordNotFound;
        AceDatabase.Execute("INSERT OR IGNORE INTO AUTHPERPERSON (PERSID, AUTHID) VALUES (@id, @a)", ("@id", personId), ("@a", authId));
        Touch();
        return API_RETURN_CODES_CS.eOK;
    }

    public API_RETURN_CODES_CS RemoveAuthorization(string authId)
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        int count = AceDatabase.Execute("DELETE FROM AUTHPERPERSON WHERE PERSID = @id AND AUTHID = @a", ("@id", personId), ("@a", authId));
        Touch();
        return count == 1 ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eRecordNotFound;
    }

    /// <summary>Adds a lockout (blacklist entry) to the person; its new id is set on lockoutInfo.</summary>
    public API_RETURN_CODES_CS AddLockout(ACELockoutInfo lockoutInfo)
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        lockoutInfo.Id = AceDatabase.NewId();
        AceDatabase.Execute("INSERT INTO LOCKOUTS (LOCKOUTID, PERSID, REASON) VALUES (@l, @id, @r)", ("@l", lockoutInfo.Id), ("@id", personId), ("@r", lockoutInfo.Reason));
        return API_RETURN_CODES_CS.eOK;
    }

    public API_RETURN_CODES_CS DeleteLockout(string lockoutId)
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        int count = AceDatabase.Execute("DELETE FROM LOCKOUTS WHERE LOCKOUTID = @l AND PERSID = @id", ("@l", lockoutId), ("@id", personId));
        return count == 1 ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eRecordNotFound;
    }

    /// <summary>Fills lockoutIds with up to size ids of the person's lockouts; size returns how many were written.</summary>
    public API_RETURN_CODES_CS GetAllLockoutIds(string[] lockoutIds, ref int size)
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        var (_, rows) = AceDatabase.Query("SELECT LOCKOUTID FROM LOCKOUTS WHERE PERSID = @id ORDER BY LOCKOUTID", ("@id", personId));
        int count = Math.Min(Math.Min(size, lockoutIds.Length), rows.Count);
        for (int i = 0; i < count; i++)
            lockoutIds[i] = rows[i][0];
        size = count;
        return API_RETURN_CODES_CS.eOK;
    }

    public API_RETURN_CODES_CS SetPhoto(byte[] picture, int size, string imageType)
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        if (picture == null || size <= 0 || size > picture.Length)
            return API_RETURN_CODES_CS.API_RC_INVALID_PARAMS;
        string hex = Convert.ToHexString(picture, 0, size);
        AceDatabase.Execute("INSERT OR REPLACE INTO PHOTOS (PERSID, IMAGE, IMAGETYPE, DATECREATED, DATEUPDATED) VALUES (@id, @img, @type, @now, @now)",
            ("@id", personId), ("@img", hex), ("@type", imageType), ("@now", AceDatabase.Now));
        return API_RETURN_CODES_CS.eOK;
    }

    public API_RETURN_CODES_CS GetPhotoSize(ref int size)
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        var photo = AceDatabase.Scalar("SELECT IMAGE FROM PHOTOS WHERE PERSID = @id", ("@id", personId)) as string;
        size = (photo?.Length ?? 0) / 2;
        return API_RETURN_CODES_CS.eOK;
    }

    public API_RETURN_CODES_CS GetPhoto(byte[] picture, ref int size)
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        var photo = AceDatabase.Scalar("SELECT IMAGE FROM PHOTOS WHERE PERSID = @id", ("@id", personId)) as string;
        if (photo == null)
            return API_RETURN_CODES_CS.eRecordNotFound;
        byte[] bytes = Convert.FromHexString(photo);
        size = Math.Min(bytes.Length, picture.Length);
        Array.Copy(bytes, picture, size);
        return API_RETURN_CODES_CS.eOK;
    }

    public API_RETURN_CODES_CS DeletePhoto()
    {
        var found = Loaded();
        if (found != API_RETURN_CODES_CS.eOK)
            return found;
        int count = AceDatabase.Execute("DELETE FROM PHOTOS WHERE PERSID = @id", ("@id", personId));
        return count == 1 ? API_RETURN_CODES_CS.eOK : API_RETURN_CODES_CS.eRecordNotFound;
    }

    protected API_RETURN_CODES_CS Loaded()
    {
        if (engine.CheckLogged() != API_RETURN_CODES_CS.eOK)
            return API_RETURN_CODES_CS.eNotLoggedIn;
        return personId == null ? API_RETURN_CODES_CS.eRecordNotFound : API_RETURN_CODES_CS.eOK;
    }

    private void Touch()
    {
        AceDatabase.Execute("UPDATE ACPERSONS SET DATEUPDATED = @now WHERE PERSID = @id", ("@id", personId), ("@now", AceDatabase.Now));
    }

    private void Write(bool stamp)
    {
        string dob = DateText(DATEOFBIRTH);
        AceDatabase.Execute(@"UPDATE PERSONS SET PERSNO = @persno, PERSCLASSID = @classid, FIRSTNAME = @first, LASTNAME = @last,
            ADDITIONALLASTNAME = @add, EMAIL = @email, DATEOFBIRTH = @dob, NUMBERPLATE = @plate, CITY = @city, COUNTRY = @country,
            COMPANYID = @company, PHONEMOBILE = @phone, GRADE = @grade, ZIPCODE = @zip, STREETHOUSENO = @street, REMARK = @remark,
            DEPARTMENT = @dep, JOB = @job, SEX = @sex, DATEUPDATED = CASE WHEN @stamp THEN @now ELSE DATEUPDATED END WHERE PERSID = @id",
            ("@id", personId), ("@persno", PERSNO), ("@classid", PERSCLASSID), ("@first", FIRSTNAME), ("@last", LASTNAME),
            ("@add", ADDITIONALLASTNAME), ("@email", EMAIL), ("@dob", dob), ("@plate", NUMBERPLATE), ("@city", CITY), ("@country", COUNTRY),
            ("@company", string.IsNullOrEmpty(COMPANYID) ? null : COMPANYID), ("@phone", PHONEMOBILE), ("@grade", GRADE), ("@zip", ZIPCODE),
            ("@street", STREETHOUSENO), ("@remark", REMARK), ("@dep", DEPARTMENT), ("@job", JOB), ("@sex", (int)SEX), ("@stamp", stamp),
            ("@now", AceDatabase.Now));
        AceDatabase.Execute("UPDATE ACPERSONS SET AUTHFROM = @from, AUTHUNTIL = @until, DATEUPDATED = CASE WHEN @stamp THEN @now ELSE DATEUPDATED END WHERE PERSID = @id",
            ("@id", personId), ("@from", Time(AUTHFROM)), ("@until", Time(AUTHUNTIL)), ("@stamp", stamp), ("@now", AceDatabase.Now));
    }

    internal static string Time(DateTime value) =>
        value == DateTime.MinValue ? null : value.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

    internal static DateTime ParseTime(string value) =>
        value == null ? DateTime.MinValue : DateTime.Parse(value, CultureInfo.InvariantCulture);

    internal static string DateText(ACEDateT date) => date == null || date.m_iYear == 0
        ? "00/00/0000"
        : $"{date.m_iMonth:00}/{date.m_iDay:00}/{date.m_iYear:0000}";

    internal static ACEDateT ParseDateOfBirth(string value)
    {
        if (value == null || value == "00/00/0000")
            return new ACEDateT();
        var date = DateTime.ParseExact(value, "MM/dd/yyyy", CultureInfo.InvariantCulture);
        return new ACEDateT((uint)date.Day, (uint)date.Month, (uint)date.Year);
    }
}
