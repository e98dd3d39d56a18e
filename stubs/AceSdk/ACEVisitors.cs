// Stand-in for the ACE SDK (W32_ACEInterface): ACEVisitors, the visitor record (Visitor Management).
// A visitor is a person of class V with a VISITORS row holding the visit's data, and is identified by that row's
// VISID; cards, photo and lockouts work as for ACEPersons.
using System;

public class ACEVisitors : ACEPersons
{
    private string visitorId;

    public ACEVisitors(AccessEngine ae) : base(ae)
    {
    }

    public string PHONEPRIVATE { get; set; }
    public string LOCATION { get; set; }
    public string NATIONALITY { get; set; }
    public string ACTIVITY { get; set; }
    public string PASSPORTNO { get; set; }
    public string REASON { get; set; }
    public ACEVisitorIdentifyT IDENTIFIEDBY { get; set; }
    public string IDENTPAPER { get; set; }
    public ACEDateT IDVALIDUNTIL { get; set; } = new ACEDateT();
    public ACEBoolT EXTOPENTIME { get; set; } = new ACEBoolT();
    public DateTime ARRIVALDATE { get; set; }
    public DateTime DEPARTDATE { get; set; }
    public DateTime ARRIVALEXPECTED { get; set; }
    public DateTime DEPARTEXPECTED { get; set; }
    public string ATTENDANTID { get; set; }
    public string VISITEDPID { get; set; }
    public new DateTime? AUTHFROM { get; set; }
    public new DateTime? AUTHUNTIL { get; set; }

    /// <summary>Person class of new visitor records: V (visitor).</summary>
    protected override string PersonClass => "V";

    public string GetVisitorId() => visitorId;

    public API_RETURN_CODES_CS SetPersClassId(string strPersClassId)
    {
        PERSCLASSID = strPersClassId;
        return API_RETURN_CODES_CS.eOK;
    }

    /// <summary>Reads the visitor by its visitor id (VISITORS.VISID, what GetVisitorId gives).</summary>
    public override API_RETURN_CODES_CS Get(string objectId)
    {
        var row = AceDatabase.Row("SELECT * FROM VISITORS V JOIN PERSONS P ON P.PERSID = V.PERSID WHERE V.VISID = @id", ("@id", objectId));
        if (row == null)
            return API_RETURN_CODES_CS.eRecordNotFound;
        var result = base.Get(row["PERSID"]);
        if (result != API_RETURN_CODES_CS.eOK)
            return result;
        visitorId = row["VISID"];
        PHONEPRIVATE = row["PHONEPRIVATE"]; LOCATION = row["LOCATION"]; NATIONALITY = row["NATIONALITY"]; ACTIVITY = row["ACTIVITY"];
        PASSPORTNO = row["PASSPORTNO"]; REASON = row["REASON"]; IDENTPAPER = row["IDENTPAPER"];
        ATTENDANTID = row["ATTENDANTID"]; VISITEDPID = row["VISITEDPID"];
        IDENTIFIEDBY = (ACEVisitorIdentifyT)int.Parse(row["IDENTIFIEDBY"] ?? "0");
        IDVALIDUNTIL = ParseDateOfBirth(row["IDVALIDUNTIL"]);
        EXTOPENTIME = new ACEBoolT(row["EXTOPENTIME"] == "1");
        ARRIVALDATE = ParseTime(row["ARRIVALDATE"]);
        DEPARTDATE = ParseTime(row["DEPARTDATE"]);
        ARRIVALEXPECTED = ParseTime(row["ARRIVALEXPECTED"]);
        DEPARTEXPECTED = ParseTime(row["DEPARTEXPECTED"]);
        AUTHFROM = row["AUTHFROM"] == null ? null : ParseTime(row["AUTHFROM"]);
        AUTHUNTIL = row["AUTHUNTIL"] == null ? null : ParseTime(row["AUTHUNTIL"]);
        return API_RETURN_CODES_CS.eOK;
    }

    /// <summary>Adds the visitor as a person of class V and its visit data.</summary>
    public override API_RETURN_CODES_CS Add()
    {
        var result = base.Add();
        if (result != API_RETURN_CODES_CS.eOK)
            return result;
        visitorId = AceDatabase.NewId();
        AceDatabase.Execute("INSERT INTO VISITORS (VISID, PERSID, DATECREATED) VALUES (@v, @id, @now)", ("@v", visitorId), ("@id", personId), ("@now", AceDatabase.Now));
        WriteVisit(false);
        return API_RETURN_CODES_CS.eOK;
    }

    public override API_RETURN_CODES_CS Update()
    {
        var result = base.Update();
        if (result != API_RETURN_CODES_CS.eOK)
            return result;
        WriteVisit(true);
        return API_RETURN_CODES_CS.eOK;
    }

    private void WriteVisit(bool stamp)
    {
        AceDatabase.Execute("UPDATE PERSONS SET PHONEPRIVATE = @phone, NATIONALITY = @nat, ACTIVITY = @act WHERE PERSID = @id", ("@id", personId),
            ("@phone", PHONEPRIVATE), ("@nat", NATIONALITY), ("@act", ACTIVITY));
        AceDatabase.Execute(@"UPDATE VISITORS SET LOCATION = @loc, PASSPORTNO = @pass, REASON = @reason,
            IDENTIFIEDBY = @idby, IDENTPAPER = @paper, IDVALIDUNTIL = @valid, EXTOPENTIME = @ext, ARRIVALDATE = @arr, DEPARTDATE = @dep,
            ARRIVALEXPECTED = @arrexp, DEPARTEXPECTED = @depexp, ATTENDANTID = @att, VISITEDPID = @visited, AUTHFROM = @from, AUTHUNTIL = @until,
            DATEUPDATED = CASE WHEN @stamp THEN @now ELSE DATEUPDATED END WHERE PERSID = @id",
            ("@id", personId), ("@loc", LOCATION), ("@pass", PASSPORTNO), ("@reason", REASON),
            ("@idby", (int)IDENTIFIEDBY), ("@paper", IDENTPAPER), ("@valid", DateText(IDVALIDUNTIL)), ("@ext", EXTOPENTIME?.m_bValue == true ? 1 : 0),
            ("@arr", Time(ARRIVALDATE)), ("@dep", Time(DEPARTDATE)), ("@arrexp", Time(ARRIVALEXPECTED)), ("@depexp", Time(DEPARTEXPECTED)),
            ("@att", ATTENDANTID), ("@visited", VISITEDPID), ("@from", AUTHFROM.HasValue ? Time(AUTHFROM.Value) : null),
            ("@until", AUTHUNTIL.HasValue ? Time(AUTHUNTIL.Value) : null), ("@stamp", stamp), ("@now", AceDatabase.Now));
    }
}
