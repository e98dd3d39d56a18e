/*
 * Builds the starting database schema for people, the cards assigned to them, stored files, legal
 * documents, email templates and grouped key/value configuration and text entries, along with
 * per-session preview copies of those entries. Entity Framework Core runs Up when it applies this
 * migration to a database bound to CMContext, and records the migration ID in its history table so
 * the steps run once per database. Up creates every principal table before any table whose foreign
 * key points at it. It then adds a Settings table through a guarded SQL script, seeds
 * configuration rows and two email templates, and builds indexes last, once all tables exist.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    [DbContext(typeof(CMContext))]
    [Migration("20220313133027_InitDB")]
    public partial class InitDB : Migration
    {
        /// <summary>
        /// The order of calls is load-bearing: LegalDocuments must exist before Files, Files before
        /// EmailTemplates, Persons and PersonCards, and Cards and Persons before PersonCards,
        /// because each ForeignKey call names a principal table that must already be there when the
        /// statement runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No database default is declared for CardID, so every insert must carry its own Guid.
            // Apart from the key, CredentialNumber is the only non-nullable column, so each row
            // needs an integer there; every text column accepts null.
            migrationBuilder.CreateTable(
                name: "Cards",
                columns: table => new
                {
                    CardID = table.Column<Guid>(nullable: false),
                    Type = table.Column<string>(nullable: true),
                    Format = table.Column<string>(nullable: true),
                    FacilityCode = table.Column<string>(nullable: true),
                    CardNumber = table.Column<string>(nullable: true),
                    Status = table.Column<string>(nullable: true),
                    TemporaryCardNumber = table.Column<string>(nullable: true),
                    CredentialNumber = table.Column<int>(nullable: false),
                    ACECardID = table.Column<string>(nullable: true),
                    Value = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // PersonCards.CardID references this key, so the key has to exist before that
                    // table is created.
                    table.PrimaryKey("PK_Cards", x => x.CardID);
                });

            // Group and Key are required and capped at 120 characters each. The constraints lambda
            // is empty, so no primary key or unique index is created here, and the database itself
            // will not reject a second row with the same Group and Key.
            migrationBuilder.CreateTable(
                name: "ConfigurationSystems",
                columns: table => new
                {
                    Group = table.Column<string>(maxLength: 120, nullable: false),
                    Key = table.Column<string>(maxLength: 120, nullable: false),
                    AdditionalValue = table.Column<string>(nullable: true),
                    Value = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                });

            // Texts are addressed by Group, Language and Key. Key is capped at 50 characters here
            // but at 120 in ConfigurationSystems, so a 60-character key fits that table but is too
            // long for this one. As with ConfigurationSystems, no key constraint is declared.
            migrationBuilder.CreateTable(
                name: "ConfigurationSystemTexts",
                columns: table => new
                {
                    Group = table.Column<string>(maxLength: 120, nullable: false),
                    Language = table.Column<string>(maxLength: 120, nullable: false),
                    Key = table.Column<string>(maxLength: 50, nullable: false),
                    Value = table.Column<string>(nullable: true),
                    IsSystem = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                });

            // ModificationTime and DocumentTypeID are non-nullable, so every legal document row
            // must supply both. Code and ExpiredSubscribeProcess may be null.
            migrationBuilder.CreateTable(
                name: "LegalDocuments",
                columns: table => new
                {
                    LegalDocumentID = table.Column<Guid>(nullable: false),
                    NeedToRead = table.Column<bool>(nullable: false),
                    ExpiredSubscribeProcess = table.Column<string>(nullable: true),
                    ModificationTime = table.Column<DateTimeOffset>(nullable: false),
                    Id2 = table.Column<byte[]>(nullable: true),
                    Code = table.Column<string>(nullable: true),
                    DocumentTypeID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // Files.LegalDocumentID points at this key, which is why this table is created
                    // before Files.
                    table.PrimaryKey("PK_LegalDocuments", x => x.LegalDocumentID);
                });

            // Repeats the ConfigurationSystems columns and adds a required SessionID of up to 120
            // characters, so several sessions can each hold their own row for the same Group and
            // Key. No constraint is declared, so no combination is enforced as unique.
            migrationBuilder.CreateTable(
                name: "PreviewConfigurationSystems",
                columns: table => new
                {
                    Group = table.Column<string>(maxLength: 120, nullable: false),
                    Key = table.Column<string>(maxLength: 120, nullable: false),
                    SessionID = table.Column<string>(maxLength: 120, nullable: false),
                    AdditionalValue = table.Column<string>(nullable: true),
                    Value = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                });

            // The same per-session pattern applied to ConfigurationSystemTexts. SessionID is
            // required, and the shorter 50-character limit on Key carries over.
            migrationBuilder.CreateTable(
                name: "PreviewConfigurationSystemTexts",
                columns: table => new
                {
                    Group = table.Column<string>(maxLength: 120, nullable: false),
                    Language = table.Column<string>(maxLength: 120, nullable: false),
                    Key = table.Column<string>(maxLength: 50, nullable: false),
                    SessionID = table.Column<string>(maxLength: 120, nullable: false),
                    Value = table.Column<string>(nullable: true),
                    IsSystem = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                });

            // Unlike in LegalDocuments, ModificationTime is nullable here, while Size is a
            // required 32-bit int, so sizes above int.MaxValue (about 2.1 billion) cannot be
            // stored. LegalDocumentID is nullable, so a file may exist without any legal document.
            migrationBuilder.CreateTable(
                name: "Files",
                columns: table => new
                {
                    FileID = table.Column<Guid>(nullable: false),
                    ModificationTime = table.Column<DateTimeOffset>(nullable: true),
                    Id2 = table.Column<byte[]>(nullable: true),
                    Name = table.Column<string>(nullable: true),
                    Size = table.Column<int>(nullable: false),
                    CultureCode = table.Column<string>(nullable: true),
                    DisplayName = table.Column<string>(nullable: true),
                    CreationDate = table.Column<DateTimeOffset>(nullable: true),
                    LegalDocumentID = table.Column<Guid>(nullable: true)
                },
                constraints: table =>
                {
                    // EmailTemplates.FileID, Persons.PhotoID and PersonCards.BadgeID all reference
                    // this key.
                    table.PrimaryKey("PK_Files", x => x.FileID);
                    // Restrict makes the database refuse to delete a LegalDocuments row while any
                    // Files row still points at it, so such files must be detached or removed
                    // first. Files with a null LegalDocumentID are not affected.
                    table.ForeignKey(
                        name: "FK_Files_LegalDocuments_LegalDocumentID",
                        column: x => x.LegalDocumentID,
                        principalTable: "LegalDocuments",
                        principalColumn: "LegalDocumentID",
                        onDelete: ReferentialAction.Restrict);
                });

            // FileID is optional, so a template can exist with no file attached; the seed rows
            // below rely on this by inserting null. EmailTemplateTypeID is a required integer.
            migrationBuilder.CreateTable(
                name: "EmailTemplates",
                columns: table => new
                {
                    EmailTemplateID = table.Column<Guid>(nullable: false),
                    FileID = table.Column<Guid>(nullable: true),
                    EmailTemplateTypeID = table.Column<int>(nullable: false),
                    Subject = table.Column<string>(nullable: true),
                    CarbonCopy = table.Column<string>(nullable: true),
                    BindCarbonCopy = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // The seeded templates use fixed Guids as keys, so inserting either Guid again
                    // would violate this primary key.
                    table.PrimaryKey("PK_EmailTemplates", x => x.EmailTemplateID);
                    // Restrict blocks deleting a file that a template still references. A template
                    // with a null FileID places no limit on file deletion.
                    table.ForeignKey(
                        name: "FK_EmailTemplates_Files_FileID",
                        column: x => x.FileID,
                        principalTable: "Files",
                        principalColumn: "FileID",
                        onDelete: ReferentialAction.Restrict);
                });

            // DateOfBirth and IdentificationCardValidityDate are pinned to the SQL datetime type,
            // which stores no offset, while the audit-style times use DateTimeOffset.
            // InvestigationEndTime, LastVisit, Group1, IsBlacklisted, IsForInvestigation and
            // IsDelete are non-nullable, so every insert must supply them. IgnoreAR is a nullable
            // bool and can hold true, false or null.
            migrationBuilder.CreateTable(
                name: "Persons",
                columns: table => new
                {
                    PersonID = table.Column<Guid>(nullable: false),
                    ACEPersonID = table.Column<string>(nullable: true),
                    UniqueID = table.Column<string>(nullable: true),
                    FirstName = table.Column<string>(nullable: true),
                    LastName = table.Column<string>(nullable: true),
                    Patronymic = table.Column<string>(nullable: true),
                    Title = table.Column<string>(nullable: true),
                    Salutation = table.Column<string>(nullable: true),
                    PersonnelNumber = table.Column<string>(nullable: true),
                    DateOfBirth = table.Column<DateTime>(type: "datetime", nullable: true),
                    Country = table.Column<string>(nullable: true),
                    City = table.Column<string>(nullable: true),
                    Address = table.Column<string>(nullable: true),
                    Sex = table.Column<int>(nullable: true),
                    ZipCode = table.Column<string>(nullable: true),
                    CellPhoneNumber = table.Column<string>(nullable: true),
                    LicensePlateNumber = table.Column<string>(nullable: true),
                    Email = table.Column<string>(nullable: true),
                    Company = table.Column<string>(nullable: true),
                    Position = table.Column<string>(nullable: true),
                    PhotoID = table.Column<Guid>(nullable: true),
                    Department = table.Column<string>(nullable: true),
                    OfficeAssistant = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    IdentificationCardValidityDate = table.Column<DateTime>(type: "datetime", nullable: true),
                    Group1 = table.Column<int>(nullable: false),
                    IsBlacklisted = table.Column<bool>(nullable: false),
                    BlackListedOn = table.Column<DateTimeOffset>(nullable: true),
                    InvestigationEndTime = table.Column<DateTimeOffset>(nullable: false),
                    LastVisit = table.Column<DateTimeOffset>(nullable: false),
                    BlackListReason = table.Column<string>(nullable: true),
                    BlackListedByChangedOn = table.Column<DateTimeOffset>(nullable: true),
                    BlackListedBy = table.Column<string>(nullable: true),
                    BlackListedByOnDevices = table.Column<string>(nullable: true),
                    IsForInvestigation = table.Column<bool>(nullable: false),
                    InvestigationReason = table.Column<string>(nullable: true),
                    ExemptedBy = table.Column<string>(nullable: true),
                    PersonalIdentificationNumber = table.Column<string>(nullable: true),
                    IgnoreAR = table.Column<bool>(nullable: true),
                    LogName = table.Column<string>(nullable: true),
                    CompanyGroup = table.Column<string>(nullable: true),
                    ExemptedOn = table.Column<DateTimeOffset>(nullable: true),
                    ExemptedExpirationDate = table.Column<DateTimeOffset>(nullable: true),
                    IsDelete = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    // PersonCards.PersonID references this key with cascade delete, so removing a
                    // person here also removes their card assignments.
                    table.PrimaryKey("PK_Persons", x => x.PersonID);
                    // PhotoID is optional. Restrict means a Files row used as someone's photo
                    // cannot be deleted until the person's PhotoID is cleared or changed.
                    table.ForeignKey(
                        name: "FK_Persons_Files_PhotoID",
                        column: x => x.PhotoID,
                        principalTable: "Files",
                        principalColumn: "FileID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Links persons to cards through a row with its own Guid key rather than a composite
            // key. No unique constraint covers PersonID and CardID, so the same pair may be stored
            // more than once. Id2 is a string here, whereas the other tables declare Id2 as
            // byte[].
            migrationBuilder.CreateTable(
                name: "PersonCards",
                columns: table => new
                {
                    PersonCardID = table.Column<Guid>(nullable: false),
                    PersonID = table.Column<Guid>(nullable: false),
                    CardID = table.Column<Guid>(nullable: false),
                    IsTemporary = table.Column<bool>(nullable: false),
                    ModificationTime = table.Column<DateTimeOffset>(nullable: false),
                    Id2 = table.Column<string>(nullable: true),
                    BadgeID = table.Column<Guid>(nullable: true)
                },
                constraints: table =>
                {
                    // Because the key is its own Guid, deleting one assignment never touches the
                    // Persons or Cards rows it links.
                    table.PrimaryKey("PK_PersonCards", x => x.PersonCardID);
                    // BadgeID is optional and uses Restrict, so a file serving as a badge cannot
                    // be deleted while any assignment still references it.
                    table.ForeignKey(
                        name: "FK_PersonCards_Files_BadgeID",
                        column: x => x.BadgeID,
                        principalTable: "Files",
                        principalColumn: "FileID",
                        onDelete: ReferentialAction.Restrict);
                    // Cascade removes assignments together with their card. For example, deleting
                    // a card held by three PersonCards rows deletes all three rows and leaves the
                    // persons untouched.
                    table.ForeignKey(
                        name: "FK_PersonCards_Cards_CardID",
                        column: x => x.CardID,
                        principalTable: "Cards",
                        principalColumn: "CardID",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade removes every assignment of a deleted person. The referenced Cards
                    // rows remain, because deletes do not cascade back up to Cards.
                    table.ForeignKey(
                        name: "FK_PersonCards_Persons_PersonID",
                        column: x => x.PersonID,
                        principalTable: "Persons",
                        principalColumn: "PersonID",
                        onDelete: ReferentialAction.Cascade);
                });

            // The script is plain SQL run as-is, guarded by an INFORMATION_SCHEMA lookup. If a
            // table named Settings already exists the block does nothing, so applying this
            // migration to a database that already has one does not fail at this step. The table
            // stores a Guid key and an unbounded varbinary value per setting, and no other table
            // in this migration references it.
            migrationBuilder.Sql(@"

                IF (NOT EXISTS (SELECT * 
                                    FROM INFORMATION_SCHEMA.TABLES 
                                    WHERE TABLE_NAME = 'Settings'))
                BEGIN
    
                CREATE TABLE [Settings](
	                [SettingID] [uniqueidentifier] NOT NULL,
	                [Value] [varbinary](max) NULL,
                    CONSTRAINT [PK_Settings] PRIMARY KEY CLUSTERED 
                (
	                [SettingID] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]

                END

            ");

            // Seeds one row per Group and Key with Value and AdditionalValue as strings, so
            // readers must parse numbers themselves: for example "365" in RetentionPeriodDays must
            // be converted to get 365. Each row's Key under the general group for a culture code
            // holds a JSON object with value, name and date/time format templates; only en-US and
            // de-DE carry "1" in that value field, and every other culture carries "0". Every Key
            // here fits within the 120-character column limit. Because the table declares no key,
            // running these inserts again would add duplicates rather than fail.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "operator", "CanAssignmentCard", null, "1" },
                    { "operator", "PersonOfficeAssistant", null, "1" },
                    { "operator", "PersonUniqueId", null, "1" },
                    { "operator", "PersonCompany", null, "1" },
                    { "operator", "PersonPosition", null, "1" },
                    { "operator", "PersonDepartment", null, "1" },
                    { "operator", "PersonEmail", null, "1" },
                    { "general", "Ixdalin_BackendConnectionEnabled", null, "0" },
                    { "general", "Ixdalin_BackendUrl", "1", "" },
                    { "general", "Yptokey_OrgSmartContractAddress", "1", "" },
                    { "general", "Yptokey_DelegatorAddress", "1", "" },
                    { "general", "Yptokey_RegServerAddress", "1", "" },
                    { "general", "Yptokey_CompanyName", "1", "" },
                    { "general", "Yptokey_SDKbackend", "1", "" },
                    { "general", "Yptokey_ServerPassword", "1", "" },
                    { "general", "Yptokey_Password", "1", "" },
                    { "general", "Yptokey_Account", "1", "" },
                    { "general", "Yptokey_BackendConnectionEnabled", null, "0" },
                    { "general", "EmailTemplateBindCarbonCopy", null, "" },
                    { "general", "EmailTemplateCarbonCopy", null, "" },
                    { "operator", "PersonManager", null, "1" },
                    { "general", "EmailTemplateSubject", "1", "" },
                    { "operator", "PersonUploadPhoto", null, "1" },
                    { "operator", "PersonGender", null, "1" },
                    { "operator", "PersonCardsAreaHeader", null, "1" },
                    { "operator", "PersonCardsArea", null, "1" },
                    { "operator", "PersonCapturePhoto", null, "1" },
                    { "operator", "PersonPhoto", null, "1" },
                    { "operator", "PersonCompanyDetailsAreaHeader", null, "1" },
                    { "operator", "PersonCompanyDetailsArea", null, "1" },
                    { "operator", "PersonGeneralInformationAreaHeader", null, "1" },
                    { "operator", "PersonGeneralInformationArea", null, "1" },
                    { "operator", "PersonNotes", null, "1" },
                    { "operator", "PersonLastName", "1", "1" },
                    { "operator", "PersonFirstName", null, "1" },
                    { "operator", "PersonPatronymic", null, "1" },
                    { "operator", "PersonZipCode", null, "1" },
                    { "operator", "PersonStreetAndNumber", null, "1" },
                    { "operator", "PersonCity", null, "1" },
                    { "operator", "PersonCountry", null, "1" },
                    { "operator", "PersonPhoneNumber", null, "1" },
                    { "operator", "PersonLicensePlateNumber", null, "1" },
                    { "operator", "PersonTitle", null, "1" },
                    { "operator", "PersonDateOfBirth", null, "1" },
                    { "general", "EmailTemplateOptions", null, "" },
                    { "general", "SmtpPassword", null, "" },
                    { "general", "SmtpUsername", null, "" },
                    { "operator", "PersonDeleteWarningDialogEnabled", null, "1" },
                    { "operator", "PersonDeleteSuccessDialogModaleText", null, "1" },
                    { "operator", "PersonDeleteSuccessDialogEnabled", null, "1" },
                    { "operator", "BlacklistingWarningDialogModaleText", null, "1" },
                    { "operator", "BlacklistingWarningDialogEnabled", null, "1" },
                    { "operator", "BlacklistingSuccessDialogModaleText", null, "1" },
                    { "operator", "BlacklistingSuccessDialogEnabled", null, "1" },
                    { "operator", "BlacklistingReasonDialogTextField", null, "1" },
                    { "operator", "BlacklistingReasonDialogModaleText", null, "1" },
                    { "operator", "BlacklistingReasonDialogLableText", null, "1" },
                    { "operator", "BlacklistingReasonDialogHintText", null, "1" },
                    { "operator", "BlacklistingReasonDialogEnabled", null, "1" },
                    { "operator", "BlacklistingReasonEnabled", "1", "1" },
                    { "operator", "BlacklistingCanExempt", null, "1" },
                    { "operator", "BlacklistingCanRemove", null, "1" },
                    { "operator", "BlacklistingBlacklistedBy", null, "1" },
                    { "operator", "BlacklistingExemptCalloutText", null, "1" },
                    { "operator", "BlacklistingCalloutText", null, "1" },
                    { "operator", "BlacklistingEnabled", null, "1" },
                    { "operator", "PersonDeleteWarningDialogModaleText", null, "1" },
                    { "general", "IxdalinSupergraphic", null, "1" },
                    { "general", "IxdalinLogo", null, "1" },
                    { "general", "RetentionPeriodDays", null, "365" },
                    { "general", "SmtpSecureConnectionType", null, "2" },
                    { "general", "SmtpPort", "1", "465" },
                    { "general", "SmtpServer", "1", "" },
                    { "general", "zh-TW", null, @"{""value"": ""0"", ""name"": ""Chinese (Traditional, Taiwan)"", ""templates"": { ""dateTemplate"": ""yyyy/MM/dd"", ""timeTemplate"": ""HH:mm""}}" },
                    { "general", "zh-CN", null, @"{""value"": ""0"", ""name"": ""Chinese (Simplified, China)"", ""templates"": { ""dateTemplate"": ""yyyy/MM/dd"", ""timeTemplate"": ""HH:mm""}}" },
                    { "general", "tr-TR", null, @"{""value"": ""0"", ""name"": ""Turkish (Turkey)"", ""templates"": { ""dateTemplate"": ""dd.MM.yyyy"", ""timeTemplate"": ""HH:mm""}}" },
                    { "general", "ru-RU", null, @"{""value"": ""0"", ""name"": ""Russian (Russia)"", ""templates"": {""dateTemplate"": ""dd.MM.yyyy"", ""timeTemplate"": ""HH:mm""}}" },
                    { "general", "pt-BR", null, @"{""value"": ""0"", ""name"": ""Portuguese (Brazil)"", ""templates"": {""dateTemplate"": ""dd/MM/yyyy"", ""timeTemplate"": ""HH:mm""}}" },
                    { "general", "pl-PL", null, @"{""value"": ""0"", ""name"": ""Polish (Poland)"", ""templates"": {""dateTemplate"": ""yyyy-MM-dd"", ""timeTemplate"": ""HH:mm""}}" },
                    { "general", "nl-NL", null, @"{""value"": ""0"", ""name"": ""Dutch (Netherlands)"", ""templates"": {""dateTemplate"": ""dd-MM-yyyy"", ""timeTemplate"": ""HH:mm""}}" },
                    { "general", "fr-FR", null, @"{""value"": ""0"", ""name"": ""French (France)"", ""templates"": {""dateTemplate"": ""dd/MM/yyyy"", ""timeTemplate"": ""HH:mm a""}}" },
                    { "general", "es-AR", null, @"{""value"": ""0"", ""name"": ""Spanish (Argentina)"", ""templates"": {""dateTemplate"": ""dd/MM/yyyy"", ""timeTemplate"": ""HH:mm a""}}" },
                    { "general", "en-US", null, @"{""value"":""1"", ""name"":""English (United States)"",""templates"": {""dateTemplate"":""MM/dd/yyyy"",""timeTemplate"":""hh:mm a""}}" },
                    { "general", "de-DE", null, @"{""value"": ""1"", ""name"": ""German (Germany)"", ""templates"": {""dateTemplate"": ""dd.MM.yyyy"", ""timeTemplate"": ""HH:mm""}}" },
                    { "general", "ar-EG", null, @"{""value"": ""0"", ""name"": ""Arabic (Egypt)"", ""templates"": {""dateTemplate"": ""dd/MM/yyyy"", ""timeTemplate"": ""hh:mm a""}}" },
                    { "general", "DocumentUploadMode", null, "1" },
                    { "general", "BuildingCapacity", null, "100" },
                    { "general", "DefaultDocumentWarningPeriodDays", null, "30" },
                    { "general", "DefaultDocumentExpPeriodDays", null, "365" },
                    { "general", "hu-HU", null, @"{""value"": ""0"", ""name"": ""Hungarian (Hungary)"", ""templates"": {""dateTemplate"": ""yyyy. MM. dd."", ""timeTemplate"": ""HH:mm""}}" }
                });

            // Inserts two templates with fixed Guids and type IDs 0 and 1. FileID is null, so
            // these rows do not depend on any Files row existing. Code can locate them by those
            // Guids or type IDs.
            migrationBuilder.InsertData(
                table: "EmailTemplates",
                columns: new[] { "EmailTemplateID", "BindCarbonCopy", "CarbonCopy", "EmailTemplateTypeID", "FileID", "Subject" },
                values: new object[,]
                {
                    { new Guid("8f3e4132-fcaf-417a-9e41-0b14d90fd581"), null, null, 0, null, "Invite cardholder" },
                    { new Guid("3ca66e47-f6ee-4dfa-80f8-c491ac09a063"), null, null, 1, null, "Invite installer" }
                });

            // Indexes the foreign key column so joins from templates to files, and the Restrict
            // check run when a file is deleted, can seek rather than scan EmailTemplates.
            migrationBuilder.CreateIndex(
                name: "IX_EmailTemplates_FileID",
                table: "EmailTemplates",
                column: "FileID");

            // Supports looking up the files of a legal document, and the Restrict check performed
            // when a legal document is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_Files_LegalDocumentID",
                table: "Files",
                column: "LegalDocumentID");

            // Supports the Restrict check on BadgeID when a file is deleted, and lookups of
            // assignments by badge file.
            migrationBuilder.CreateIndex(
                name: "IX_PersonCards_BadgeID",
                table: "PersonCards",
                column: "BadgeID");

            // Lets the cascade from Cards find the assignments of a deleted card without scanning
            // the whole table; it also serves card-to-person lookups.
            migrationBuilder.CreateIndex(
                name: "IX_PersonCards_CardID",
                table: "PersonCards",
                column: "CardID");

            // Lets the cascade from Persons find a deleted person's assignments quickly, and
            // serves queries listing the cards of one person.
            migrationBuilder.CreateIndex(
                name: "IX_PersonCards_PersonID",
                table: "PersonCards",
                column: "PersonID");

            // Supports the Restrict check on photo files and joins from persons to their photo.
            migrationBuilder.CreateIndex(
                name: "IX_Persons_PhotoID",
                table: "Persons",
                column: "PhotoID");

            // IsDelete leads the composite index, so a query that filters on both IsDelete and
            // ACEPersonID can seek directly. A query on ACEPersonID alone cannot use the leading
            // column to seek. The index is not unique, so duplicates are allowed.
            migrationBuilder.CreateIndex(
                name: "IX_Persons_IsDelete_ACEPersonID",
                table: "Persons",
                columns: new[] { "IsDelete", "ACEPersonID" });

            // Built the same way for UniqueID: a filter such as IsDelete = false combined with a
            // specific UniqueID uses both key columns. Because the index is not unique, the
            // database does not stop two rows from sharing a UniqueID.
            migrationBuilder.CreateIndex(
                name: "IX_Persons_IsDelete_UniqueID",
                table: "Persons",
                columns: new[] { "IsDelete", "UniqueID" });
        }
    }
}
