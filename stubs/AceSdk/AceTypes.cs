// Stand-in for the ACE SDK (W32_ACEInterface, the .NET API of the ACE/AMS access engine): the return
// codes, enums and value types its callers use. Written from the callers, not from the maker's SDK.
using System;

/// <summary>Result of every engine call. Both spellings of "OK" used by the callers have the same value.</summary>
public enum API_RETURN_CODES_CS
{
    eOK = 0,
    API_RC_OK = 0,
    eRecordNotFound = 1,
    eRecordDeleted = 2,
    eNotLoggedIn = 3,
    eLoginFailed = 4,
    eQueryFailed = 5,
    eNoQuery = 6,
    eColumnNotFound = 7,
    API_RC_INVALID_PARAMS = 8,
    API_RC_NOT_SPECIFIED = 9,
    eDeviceNotFound = 10,
    eOutOfMemory = 11,
    eInvalidLicense = 12,
}

/// <summary>Sex of a person, stored as 0 (male), 1 (female), 2 (unknown).</summary>
public enum ACESexT
{
    eM = 0,
    eF = 1,
    eUnknown = 2,
}

/// <summary>Card technology (ACE CODETYPE column).</summary>
public enum CardTypeE
{
    CardType_Unknown,
    CardType_MifareClassic,
    CardType_MifareDesfire,
    CardType_LegicPrime,
    CardType_LegicAdvant,
    CardType_IClass,
    CardType_HIDProx,
    CardType_EM,
    CardType_Hitag,
}

/// <summary>Card data variation (ACE CODEVAR column).</summary>
public enum CardVariationsE
{
    CardVariations_Unknown,
    CardVariations_CSN,
    CardVariations_IXDALIN,
}

/// <summary>A date without time; all fields 0 means "no date".</summary>
public class ACEDateT
{
    public uint m_iDay;
    public uint m_iMonth;
    public uint m_iYear;

    public ACEDateT()
    {
    }

    public ACEDateT(uint day, uint month, uint year)
    {
        m_iDay = day;
        m_iMonth = month;
        m_iYear = year;
    }
}

/// <summary>One column value of the current query row.</summary>
public class ACEColumnValue
{
    public bool isNull;
    public string value;
}

/// <summary>Description of one query column.</summary>
public class ACEColumnDescription
{
    public string columnName;
}

/// <summary>A lockout (blacklist entry) of a person; Id is filled by ACEPersons.AddLockout.</summary>
public class ACELockoutInfo
{
    public string Id { get; set; }
    public string Reason { get; set; }
}

/// <summary>A yes/no field of an engine record.</summary>
public class ACEBoolT
{
    public bool m_bValue;

    public ACEBoolT()
    {
    }

    public ACEBoolT(bool value)
    {
        m_bValue = value;
    }
}

/// <summary>Document a visitor was identified by.</summary>
public enum ACEVisitorIdentifyT
{
    IdentifiedNone = 0,
    IdentifiedByPassport = 1,
    IdentifiedByIdentityCard = 2,
    IdentifiedByDriverLicense = 3,
    IdentifiedByOther = 4,
}
