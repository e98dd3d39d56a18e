namespace Ixdalin.Ace.PeripheralDeviceAddon.Common.Contracts;

/// <summary>
/// Values are fixed IDs, not sequential; never renumber, and append new members with their own
/// explicit values.
/// </summary>
public enum ScanDataFieldId
{
    /// <summary>
    ///     Reserved ID.
    /// </summary>
    All = 0,

    /// <summary>
    ///     MRZ 1st row.
    /// </summary>
    Composite1 = 1,

    /// <summary>
    ///     MRZ 2nd row.
    /// </summary>
    Composite2 = 2,

    /// <summary>
    ///     MRZ 3rd row.
    /// </summary>
    Composite3 = 3,

    /// <summary>
    ///     MRZ 4th row.
    /// </summary>
    Composite4 = 4,

    /// <summary>
    ///     MRZ 5th row.
    /// </summary>
    Composite5 = 5,

    /// <summary>
    ///     Combination of given name and surname.
    /// </summary>
    Name = 101,

    /// <summary>
    ///     Given name.
    /// </summary>
    Givenname = 102,

    /// <summary>
    ///     Surname.
    /// </summary>
    Surname = 103,

    /// <summary>
    ///     Second surname.
    /// </summary>
    Surname2 = 104,

    /// <summary>
    ///     Middlename or initial.
    /// </summary>
    MiddleName = 105,

    /// <summary>
    ///     Name of holder of document at birth.
    /// </summary>
    MaidenName = 107,

    /// <summary>
    ///     Given name of holder of document at birth.
    /// </summary>
    MaidenGivenname = 108,

    /// <summary>
    ///     Surname of holder of document at birth.
    /// </summary>
    MaidenSurname = 109,

    /// <summary>
    ///     Date of birth of holder of document.
    /// </summary>
    BirthDate = 113,

    /// <summary>
    ///     Place of birth of holder of document.
    /// </summary>
    BirthPlace = 114,

    /// <summary>
    ///     Country of birth of holder or money note.
    /// </summary>
    BirthCountry = 115,

    /// <summary>
    ///     Name of mother of holder of document.
    /// </summary>
    MotherName = 116,

    /// <summary>
    ///     Given name of mother of holder of document.
    /// </summary>
    MotherGivenname = 117,

    /// <summary>
    ///     Surname of mother of holder of document.
    /// </summary>
    MotherSurname = 118,

    /// <summary>
    ///     Nationality of holder of document.
    /// </summary>
    Nationality = 119,

    /// <summary>
    ///     Sex of holder of document.
    /// </summary>
    Sex = 120,

    /// <summary>
    ///     Birth Province of holder of document.
    /// </summary>
    BirthProvince = 121,

    /// <summary>
    ///     Name of parents of holder of document.
    /// </summary>
    ParentsName = 122,

    /// <summary>
    ///     Name of father of holder of document.
    /// </summary>
    FatherName = 123,

    /// <summary>
    ///     Marital status of holder of document.
    /// </summary>
    MaritalStatus = 124,

    /// <summary>
    ///     Given name of father of holder of document.
    /// </summary>
    FatherGivenname = 125,

    /// <summary>
    ///     Surname of father of holder of document.
    /// </summary>
    FatherSurname = 126,

    /// <summary>
    ///     Document Number.
    /// </summary>
    DocumentNumber = 130,

    /// <summary>
    ///     Type.
    /// </summary>
    Type = 131,

    /// <summary>
    ///     Issuing country.
    /// </summary>
    IssueCountry = 132,

    /// <summary>
    ///     Issuing place.
    /// </summary>
    IssuePlace = 133,

    /// <summary>
    ///     Issuing state or locality.
    /// </summary>
    IssueState = 134,

    /// <summary>
    ///     Issuing date of document.
    /// </summary>
    IssueDate = 135,

    /// <summary>
    ///     Expiry date of document.
    /// </summary>
    ExpiryDate = 136,

    /// <summary>
    ///     Issuing authority of document.
    /// </summary>
    IssueOrg = 137,

    /// <summary>
    ///     Provisional end date of document.
    /// </summary>
    ProvisionalEndDate = 138,

    /// <summary>
    ///     Personal number of holder of document (SSN in USA).
    /// </summary>
    PersonalNumber = 140,

    /// <summary>
    ///     Health insurance number of holder of document.
    /// </summary>
    HealthInsNumber = 141,

    /// <summary>
    ///     Registration number for foreigners of holder of document.
    /// </summary>
    RegistrationNumber = 142,

    /// <summary>
    /// Declared out of numeric order; the explicit value, not the position, decides the ID.
    /// </summary>
    CAN = 144,

    /// <summary>
    /// No value exists between this and the neighbouring IDs, so new members must avoid reusing
    /// taken numbers.
    /// </summary>
    DUFNumber = 143,
    /// <summary>
    /// Values between 144 and 149 are unused here.
    /// </summary>
    DocType = 149,
    DocPage = 150,
    /// <summary>
    /// The next member jumps to 160.
    /// </summary>
    DocTypeDisc = 151,

    /// <summary>
    ///     Optional document data, e.g. Id Number on German ID card.
    /// </summary>
    PersonalData1 = 160,

    /// <summary>
    ///     Optional document data, e.g. RUT number on Chilian ID card.
    /// </summary>
    PersonalData2 = 161,

    /// <summary>
    ///     Combination of address, zip code and city.
    /// </summary>
    Address = 200,

    /// <summary>
    ///     Zip code.
    /// </summary>
    AddressZip = 201,

    /// <summary>
    ///     City.
    /// </summary>
    AddressCity = 202,

    /// <summary>
    ///     Street.
    /// </summary>
    AddressStreet = 203,

    /// <summary>
    ///     House number.
    /// </summary>
    AddressHouse = 204,

    /// <summary>
    ///     Flat number.
    /// </summary>
    AddressFlat = 205,

    /// <summary>
    ///     Addresss date.
    /// </summary>
    AddressDate = 206,

    /// <summary>
    ///     Addresss state.
    /// </summary>
    AddressState = 209,

    /// <summary>
    /// Value 211 is skipped here; keep the gap.
    /// </summary>
    AddressProvince = 210,
    /// <summary>
    /// Follows the pattern of the address block, where 200 plus an offset gives each part.
    /// </summary>
    AddressMunicipality = 212,

    /// <summary>
    ///     Combination of temp address, zip code and city.
    /// </summary>
    TempAddress = 220,

    /// <summary>
    ///     Zip code.
    /// </summary>
    TempAddressZip = 221,

    /// <summary>
    ///     City.
    /// </summary>
    TempAddressCity = 222,

    /// <summary>
    ///     Street.
    /// </summary>
    TempAddressStreet = 223,

    /// <summary>
    ///     House number.
    /// </summary>
    TempAddressHouse = 224,

    /// <summary>
    ///     Flat number.
    /// </summary>
    TempAddressFlat = 225,

    /// <summary>
    ///     Temp Addresss date.
    /// </summary>
    TempAddressDate = 226,

    /// <summary>
    ///     Temp Endaddresss date.
    /// </summary>
    TempAddressDateEnd = 227,

    /// <summary>
    ///     Temp Addresss state.
    /// </summary>
    TempAddressState = 229,

    /// <summary>
    /// Temporary address mirrors the address block shifted by 20, for example 210 becomes 230.
    /// </summary>
    TempAddressProvince = 230,
    /// <summary>
    /// Mirrors AddressMunicipality 212 shifted by 20.
    /// </summary>
    TempAddressMunicipality = 232,

    /// <summary>
    ///     Visa valid for.
    /// </summary>
    ValidArea = 240,

    /// <summary>
    ///     Visa Start of validity.
    /// </summary>
    StartOfValidity = 241,

    /// <summary>
    ///     Number of permitted entries.
    /// </summary>
    NumberOfEntries = 242,

    /// <summary>
    ///     Duration of stay on each entry.
    /// </summary>
    DurationOfStay = 243,

    /// <summary>
    ///     bank account number.
    /// </summary>
    BankAccount = 302,

    /// <summary>
    ///     From address of barcode.
    /// </summary>
    FromAddress = 320,

    /// <summary>
    ///     To address of barcode.
    /// </summary>
    DestAddress = 321,

    /// <summary>
    /// Lies in the barcode range starting at 320.
    /// </summary>
    FlightNo = 322,

    /// <summary>
    ///     Compartment on barcode.
    /// </summary>
    Compartment = 323,

    /// <summary>
    ///     Seat on barcode.
    /// </summary>
    SeatNo = 324,

    /// <summary>
    /// Last member of the barcode range before 400.
    /// </summary>
    CheckInSequenceNo = 325,

    /// <summary>
    ///     Holder picture.
    /// </summary>
    Face = 400,

    /// <summary>
    ///     MRZ.
    /// </summary>
    CompositeMrz = 410,

    /// <summary>
    ///     Signature.
    /// </summary>
    Signature = 420,

    /// <summary>
    ///     Fingerprint.
    /// </summary>
    Fingerprint = 430,

    /// <summary>
    ///     Iris.
    /// </summary>
    Iris = 440,

    /// <summary>
    ///     Biometric template.
    /// </summary>
    BiometricData = 450,

    /// <summary>
    ///     Height.
    /// </summary>
    Height = 490,

    /// <summary>
    ///     Weight.
    /// </summary>
    Weight = 491,

    /// <summary>
    ///     EyeColor.
    /// </summary>
    EyeColor = 492,

    /// <summary>
    ///     HairColor.
    /// </summary>
    HairColor = 493,

    /// <summary>
    ///     All authenticity results combined in a string (see Authenticity Result File Structure).
    /// </summary>
    Authenticity = 500,

    /// <summary>
    ///     Authenticity result when accessed with Test ID #1.
    /// </summary>
    Authenticity1 = 501,

    /// <summary>
    ///     Authenticity result when accessed with Test ID #2.
    /// </summary>
    Authenticity2 = 502,

    /// <summary>
    ///     Authenticity result when accessed with Test ID #3.
    /// </summary>
    Authenticity3 = 503,

    /// <summary>
    ///     Authenticity result when accessed with Test ID #4.
    /// </summary>
    Authenticity4 = 504,

    /// <summary>
    ///     Authenticity result when accessed with Test ID #5.
    /// </summary>
    Authenticity5 = 505,

    /// <summary>
    ///     Telephone number.
    /// </summary>
    Telephone = 600,

    /// <summary>
    ///     Profession of holder of document.
    /// </summary>
    Profession = 601,

    /// <summary>
    ///     title of holder of document.
    /// </summary>
    Title = 602,

    /// <summary>
    ///     personal summary.
    /// </summary>
    PersonalSummary = 603,

    /// <summary>
    ///     proof of citizenship.
    /// </summary>
    ProofOfCitizenship = 604,

    /// <summary>
    ///     other TD numbers.
    /// </summary>
    OtherTdNumbers = 605,

    /// <summary>
    ///     custody information.
    /// </summary>
    CustodyInformation = 606,

    /// <summary>
    ///     other name.
    /// </summary>
    OtherName = 607,

    /// <summary>
    ///     other people.
    /// </summary>
    OtherPeople = 608,

    /// <summary>
    ///     observations.
    /// </summary>
    Observations = 609,

    /// <summary>
    ///     tax or exit requirements.
    /// </summary>
    Tax = 610,

    /// <summary>
    ///     optional front side full document image.
    /// </summary>
    FrontImage = 611,

    /// <summary>
    ///     optional rear side full document image.
    /// </summary>
    RearImage = 612,

    /// <summary>
    ///     date of issue.
    /// </summary>
    PersonalizationDate = 613,

    /// <summary>
    ///     processing system.
    /// </summary>
    PersonalizationSystem = 614,

    /// <summary>
    ///     organ donor.
    /// </summary>
    OrganDonor = 615,

    /// <summary>
    ///     remarks.
    /// </summary>
    Remarks = 616,

    /// <summary>
    ///     blood type.
    /// </summary>
    BloodType = 617,

    /// <summary>
    ///     military rank.
    /// </summary>
    Rank = 618,

    /// <summary>
    ///     military branch.
    /// </summary>
    ServiceBranch = 619,

    /// <summary>
    ///     Car.
    /// </summary>
    CAR = 620,

    /// <summary>
    /// Follows CAR at 620 in sequence.
    /// </summary>
    CHR = 621,

    /// <summary>
    ///     Low-level: Line detection, char segmentation (no OCR).
    /// </summary>
    LowLevel = 997,

    /// <summary>
    ///     Line format check.
    /// </summary>
    FormatCheck = 998,

    /// <summary>
    ///     Document descriptor text information.
    /// </summary>
    DocumentDescriptor = 999,

    /// <summary>
    ///     Template specific elements.
    /// </summary>
    B900 = 1551,

    /// <summary>
    /// Starts a separate range well above the 1551 template entry.
    /// </summary>
    CompositeVizAuth = 2500,
    /// <summary>
    /// Value 2552 is skipped between this and the next member.
    /// </summary>
    DullCheck = 2551,
    /// <summary>
    /// Last member of the range before the large data-group IDs.
    /// </summary>
    SecurityFibres = 2553,

    /// <summary>
    ///     COM (LDS Common Data Set).
    /// </summary>
    COM = 4194804,

    /// <summary>
    ///     DG1
    /// </summary>
    DG1 = 4194805,


    /// <summary>
    ///     DG2 - Face.
    /// </summary>
    DG2 = 4194806,


    /// <summary>
    ///     DG3 - Fingerprint.
    /// </summary>
    DG3 = 4194807,

    /// <summary>
    ///     DG4 - Iris.
    /// </summary>
    DG4 = 4194808,
    /// <summary>
    /// Data-group IDs continue one apart from DG4, so DG16 ends at 4194820.
    /// </summary>
    DG5 = 4194809,
    DG6 = 4194810,
    DG7 = 4194811,
    DG8 = 4194812,
    DG9 = 4194813,
    DG10 = 4194814,
    DG11 = 4194815,
    DG12 = 4194816,
    DG13 = 4194817,
    DG14 = 4194818,
    DG15 = 4194819,
    /// <summary>
    /// Value 4194821 up to 4194831 is unused before CardAccess.
    /// </summary>
    DG16 = 4194820,

    /// <summary>
    ///     EF.CardAccess (necessary to authenticate with PACE).
    /// </summary>
    CardAccess = 4194832,

    /// <summary>
    ///     EF.CardSecurity (signed pendant to EF.CardAccess).
    /// </summary>
    CardSecurity = 4194833,

    /// <summary>
    ///     Card Verifiable Certificate (only for EACInfo and PrivilegedTerminalInfo) .
    /// </summary>
    CVCA = 4194834,

    /// <summary>
    ///     EF.SOD (Document security object).
    /// </summary>
    SOD = 4194835,
    /// <summary>
    /// Continues one apart from SOD at 4194835.
    /// </summary>
    CertDS = 4194836,
    CertCSCA = 4194837,
    /// <summary>
    /// Values from 4194838 to 4194854 are skipped before the authentication block.
    /// </summary>
    AuthPassive = 4194855,
    AuthTerminal = 4194856,
    AuthPACE = 4194857,
    AuthBAC = 4194858,
    AuthChip = 4194859,
    AuthActive = 4194860,
    AuthSelectApp = 4194861,
    AuthBAP = 4194862,
    AuthBlock = 4194863,
    AuthInitTerminal = 4194864,
    AuthCompleteTerminal = 4194865,
    /// <summary>
    /// The authentication block runs one apart from 4194855 to 4194866; add new entries after it.
    /// </summary>
    AuthStorageCard = 4194866
}
