/*
 * Adds a nullable bit column IsCheckInWithoutCard to Visits and one ConfigurationSystems row,
 * ("receptionist", "VisitCheckInWithoutCard") with Value "0". Down removes both, in the reverse
 * order. EF Core finds the class through its Migration attribute and ties it to VMContext through
 * DbContext, then calls Up when applying the migration and Down when reverting it.
 * BuildTargetModel sends no SQL; it records the whole model as it stands once Up has run,
 * including the full seed list. Its Visit entity and its seed list already contain the column and
 * row that Up creates, so the three methods have to stay in step.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// The identifier in the Migration attribute decides where this migration sorts among the
    /// context's migrations, and it is the value written to the migrations history table once Up
    /// succeeds. Renaming it makes EF Core treat the migration as not yet applied, so it would try
    /// to add the column and insert the row a second time. DbContext binds the class to VMContext,
    /// so only that context's migrator applies or reverts it.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20220203125705_VisitorCheckInWithoutCard")]
    public class VisitorCheckInWithoutCard : Migration
    {
        /// <summary>
        /// Applies two independent steps, one schema change on Visits and one data row in
        /// ConfigurationSystems. EF Core runs a migration's commands in a transaction by default on
        /// SQL Server. So if the insert fails, for example on a primary-key clash because the
        /// (Group, Key) pair already exists, the column addition is rolled back as well and the
        /// history entry is not written.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable with no default value, so every Visits row that exists when this runs gets
            // NULL here, not false. Readers of the column therefore face three states, true, false
            // and NULL, and NULL covers at least every row that predates the column. The Visit
            // entity in BuildTargetModel declares the property as bool? mapped to bit, which
            // matches this column.
            migrationBuilder.AddColumn<bool>(
                name: "IsCheckInWithoutCard",
                table: "Visits",
                nullable: true);

            // Inserts exactly one row, keyed by the composite primary key (Group, Key) =
            // ("receptionist", "VisitCheckInWithoutCard"). AdditionalValue is passed as null and
            // is stored as NULL. Value is the string "0", not a number, because the Value column
            // is nvarchar(max) and every configuration value is kept as text. The seed list in
            // BuildTargetModel holds an entry with the same key and the same Value. The two agree,
            // so the recorded model describes what the table holds after Up.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "receptionist", "VisitCheckInWithoutCard", null, "0" }
                );
        }

        /// <summary>
        /// Undoes Up in the opposite order: the configuration row goes first, then the column. The
        /// two steps touch different tables, so neither depends on the other. Keeping the mirror
        /// order lets each Down step be checked against its Up counterpart.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Matches on both key columns, so it removes at most one row, the one Up inserted. A
            // VisitCheckInWithoutCard key under another group, or any other receptionist key, is
            // left in place because the composite key must match in full.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "receptionist", "VisitCheckInWithoutCard" }
                );

            // Dropping the column discards every stored IsCheckInWithoutCard value. If Up is
            // applied again afterwards, the column comes back as NULL for all rows, not with the
            // values it held before.
            migrationBuilder.DropColumn(
                name: "IsCheckInWithoutCard",
                table: "Visits");
        }
        /// <summary>
        /// Describes the complete model after Up, not only the parts this migration changes, and
        /// issues no SQL. Editing anything here changes no table or row; only Up and Down touch the
        /// database. Entities are named by string rather than by CLR type, so this description
        /// doesn't depend on the current shape of the model classes. Entities and their columns are
        /// declared first. The relationships are added afterwards in a second pass over the same
        /// entity names, and the builder merges them into the entities declared earlier.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // These are model-wide annotations. The first records the tooling version that
            // produced this description. The second caps generated identifiers such as table, key,
            // index and constraint names at 128 characters. The third makes IdentityColumn the
            // default SQL Server value-generation strategy, which only affects integer keys. Every
            // primary key in this model is a Guid or a string, so it has no effect on any entity
            // shown.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.11")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn);

            // Cards has a Guid key and string columns, all of them optional. Every string column
            // is nvarchar(max), so none of them can serve as an index key column in SQL Server as
            // declared. Cards are the parent of VisitCards through CardID, with cascade delete,
            // which is configured in the relationship pass near the end of this method.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd marks the key as produced when a new entity is added, so
                    // inserting code doesn't need to assign it. Every Guid primary key in this
                    // model follows the same pattern: CardID, FileID, LegalDocumentID, SettingID,
                    // VisitID, VisitCardID, VisitorID and VisitorFileID.
                    b.Property<System.Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // An unbounded optional string with no index. Looking cards up by this value
                    // means scanning the table, since nvarchar(max) can't be an index key column.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    // The four CODEDATA columns have the same shape: optional nvarchar(max)
                    // strings with no index. Nothing in this model links them to each other or to
                    // another table, so each may be NULL independently of the rest.
                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    // Same shape as CODEDATA. An entity may hold a value here while CODEDATA is
                    // NULL, because no constraint ties the columns together.
                    b.Property<string>("CODEDATA2")
                        .HasColumnType("nvarchar(max)");

                    // Same shape again: optional, unbounded and unindexed.
                    b.Property<string>("CODEDATA3")
                        .HasColumnType("nvarchar(max)");

                    // The last of the four columns. All four store text exactly as written and are
                    // compared as strings.
                    b.Property<string>("CODEDATA4")
                        .HasColumnType("nvarchar(max)");

                    // Number is stored as text, so values compare and sort as strings. In an ORDER
                    // BY on this column, "10" comes before "9" because '1' sorts before '9'.
                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // A single-column key. Any number of VisitCards may point at the same CardID;
                    // the Card.VisitCards collection declared in the relationship pass is their
                    // inverse.
                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });
            // This is the configuration store. Each row is addressed by a Group and a Key and
            // carries a string Value plus an optional AdditionalValue. Values of every kind are
            // kept as text, whether single digits, counts such as "365" or "100", or JSON
            // documents, so reading code has to parse them itself. Up inserts into this table and
            // Down deletes from it. This entity is the only one here that carries seed data.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key are each capped at 120 characters, and together they form the
                    // primary key. That key spans 2 × 120 characters × 2 bytes = 480 bytes, within
                    // SQL Server's 900-byte limit for a clustered index key. A longer value is
                    // rejected on insert rather than cut short.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // The same 120-character cap as Group. A Key is unique only within its Group,
                    // not across the table.
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Optional and unbounded. Most seed rows leave it out, so it holds NULL. A few
                    // rows set it to "1", among them the receptionist rows
                    // BlacklistingReasonEnabled and PersonalDataLastName and the visitor row
                    // VisitorReceptionBlacklistEnabled.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Nothing makes this column required, since string properties are nullable
                    // unless configured otherwise, although every seed row supplies a value. The
                    // rows keyed by culture names such as de-DE or en-US hold JSON text with
                    // value, name and templates fields. The database treats that text as a plain
                    // string. Spacing differs between these rows (compare en-US with the rest),
                    // which a JSON parser ignores.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Composite primary key. The same Key can appear under several groups, for
                    // example PersonalDataPhoto under both receptionist and host, but each (Group,
                    // Key) pair can appear only once. That is why Up's insert of ("receptionist",
                    // "VisitCheckInWithoutCard") fails if the pair is already present.
                    b.HasKey("Group", "Key");

                    // The table name must match the one that Up's InsertData and Down's DeleteData
                    // address, "ConfigurationSystems".
                    b.ToTable("ConfigurationSystems");

                    #region SeedData
                    // Seed rows are given as anonymous objects. Each object must supply both key
                    // properties, Group and Key. No two objects may share a (Group, Key) pair, or
                    // EF Core rejects the model when it builds it. Properties left out of an
                    // object, such as AdditionalValue in most rows, count as null. The list
                    // describes the expected rows only. In this migration the sole write to the
                    // table is the InsertData call in Up, and its row appears here under
                    // receptionist with Value "0".
                    b.HasData(
                        new
                        {
                            Group = "general",
                            Key = "ReceptionistFirstSave",
                            Value = "0"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "CanAssignmentCard",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "CanAssignmentCard",
                            Value = "0"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingCalloutText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingExemptCalloutText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingBlacklistedBy",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingCanRemove",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingCanExempt",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingReasonEnabled",
                            Value = "1",
                            AdditionalValue = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingReasonDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingReasonDialogHintText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingReasonDialogLableText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingReasonDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingReasonDialogTextField",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingSuccessDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingSuccessDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingWarningDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "BlacklistingWarningDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDeleteSuccessDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDeleteSuccessDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDeleteWarningDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDeleteWarningDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "IxdalinSupergraphic",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "IxdalinLogo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "RetentionPeriodDays",
                            Value = "365"
                        },
                        new
                        {
                            Group = "general",
                            Key = "DefaultDocumentExpPeriodDays",
                            Value = "365"
                        },
                        new
                        {
                            Group = "general",
                            Key = "DefaultDocumentWarningPeriodDays",
                            Value = "30"
                        },
                        new
                        {
                            Group = "general",
                            Key = "BuildingCapacity",
                            Value = "100"
                        },
                        new
                        {
                            Group = "general",
                            Key = "DocumentUploadMode",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "ar-EG",
                            Value = "{\"value\": \"0\", \"name\": \"Arabic (Egypt)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "de-DE",
                            Value = "{\"value\": \"1\", \"name\": \"German (Germany)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "en-US",
                            Value = "{\"value\":\"1\", \"name\":\"English (United States)\",\"templates\": {\"dateTemplate\":\"MM/dd/yyyy\",\"timeTemplate\":\"hh:mm a\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "es-AR",
                            Value = "{\"value\": \"0\", \"name\": \"Spanish (Argentina)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "fr-FR",
                            Value = "{\"value\": \"0\", \"name\": \"French (France)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "hu-HU",
                            Value = "{\"value\": \"0\", \"name\": \"Hungarian (Hungary)\", \"templates\": {\"dateTemplate\": \"yyyy. MM. dd.\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "nl-NL",
                            Value = "{\"value\": \"0\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"dd-MM-yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "pl-PL",
                            Value = "{\"value\": \"0\", \"name\": \"Polish (Poland)\", \"templates\": {\"dateTemplate\": \"yyyy-MM-dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "pt-BR",
                            Value = "{\"value\": \"0\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "ru-RU",
                            Value = "{\"value\": \"0\", \"name\": \"Russian (Russia)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "tr-TR",
                            Value = "{\"value\": \"0\", \"name\": \"Turkish (Turkey)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "zh-CN",
                            Value = "{\"value\": \"0\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "zh-TW",
                            Value = "{\"value\": \"0\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataPhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataUploadPhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataCapturePhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataIdentityDocumentArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataIdentityDocumentAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataScanDocument",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDocument",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDocumentNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataNationality",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDateOfIssue",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDateOfExpiry",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataGeneralInformationArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataGeneralInformationAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataTitle",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataGender",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataFirstName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataLastName",
                            Value = "1",
                            AdditionalValue = "1"
                        },
                        new

                        {
                            Group = "receptionist",
                            Key = "PersonalDataPatronymic",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataCompany",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDateOfBirth",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataLicensePlateNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataStreetAndNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataZipCode",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataCity",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataCountry",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataPhoneNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataEmail",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataNotes",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDocumentArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataDocumentAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataNdaSigned",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataOtherDocsSigned",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "PersonalDataTermsOfUseSigned",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitCurrentVisitArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitCurrentVisitAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitAccessProfile",
                            Value = "1",
                            AdditionalValue = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitHost",
                            Value = "1"
                        },

                        new
                        {
                            Group = "receptionist",
                            Key = "VisitExpectedArrival",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitExpectedDeparture",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitLocation",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitBaggage",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitReason",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitExtendedDoorOpeningTimes",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitAttendant",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitArrival",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitDeparture",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitNotes",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitVisitorCardsArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitVisitorCardsAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "receptionist",
                            Key = "VisitCheckInWithoutCard",
                            Value = "0"
                        },
                         new
                         {
                            Group = "receptionist",
                            Key = "VisitShowAllVisits",
                            Value = "1"
                         },
                         new
                         {
                            Group = "receptionist",
                            Key = "VisitShowListedCards",
                            Value = "1"
                         },
                     new
                     {
                         Group = "host",
                         Key = "PersonalDataPhoto",
                         Value = "1"
                     },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataUploadPhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataCapturePhoto",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataIdentityDocumentArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataIdentityDocumentAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataScanDocument",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDocument",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDocumentNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataNationality",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDateOfIssue",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDateOfExpiry",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataGeneralInformationArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataGeneralInformationAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataTitle",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataGender",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataFirstName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataLastName",
                            Value = "1",
                            AdditionalValue = "1"
                        },
                        new

                        {
                            Group = "host",
                            Key = "PersonalDataPatronymic",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataCompany",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDateOfBirth",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataLicensePlateNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataStreetAndNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataZipCode",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataCity",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataCountry",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataPhoneNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataEmail",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataNotes",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDocumentArea",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataDocumentAreaHeader",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataNdaSigned",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataOtherDocsSigned",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "PersonalDataTermsOfUseSigned",
                            Value = "0"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitCurrentVisitArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitCurrentVisitAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitAccessProfile",
                            Value = "1",
                            AdditionalValue = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitHost",
                            Value = "1"
                        },

                        new
                        {
                            Group = "host",
                            Key = "VisitExpectedArrival",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitExpectedDeparture",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitLocation",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitBaggage",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitReason",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "VisitExtendedDoorOpeningTimes",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "HostDashboard",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "HostPreRegistrationWithVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "host",
                            Key = "HostPreRegistrationWithoutVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorAdvAuthDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorAdvAuthEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorAdvAuthQuestion",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorAdvAuthNoteTitle",
                            Value = "0"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorAdvAuthNoteHelpText",
                            Value = "0"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorScanOptionEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorScanOptionTitle",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorScanOptionScanBtnHelpText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorScanOptionManualEnterHelpText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCheckInCounterEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCheckInCounterInfo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCheckInEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCheckInHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCheckInSelfEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCheckInSelfInfo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionAdvAuthCallout",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionAdvAuthEnabled",
                            Value = "1",
                            AdditionalValue = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionAdvAuthInfo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionBlacklistEnabled",
                            Value = "1",
                            AdditionalValue = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionBlacklistCallout",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionBlacklistInfo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionVisitorEnabled",
                            Value = "1",
                            AdditionalValue = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionCheckInCallout",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionCheckInInfo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorReceptionEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbyeEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbyeCallout",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbyeBadgeReception",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbyeGoodDay",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbyeInfo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbye",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorGoodbyePrintoutReception",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCapturePhotoEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCapturePhotoHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorCapturePhotoNextButtonHover",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataCapturePhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDAEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDADialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDAHeaderHelp",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDAHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDANextButtonHover",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDANoteHelpText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDANoteTitle",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDASigningHeaderHelp",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDAHeaderLink",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDASignature",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNDAUseSignaturePad",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorRegistrationWithVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorRegistrationWithoutVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorWelcome",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorEnterYourVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitorNeedHelp",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataIdentityDocumentArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataIdentityDocumentAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataScanDocument",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataDocument",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataDocumentNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataAcceptTermsOfUse",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataNationality",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataDateOfIssue",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataDateOfExpiry",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataGeneralInformationArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataGeneralInformationAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataTitle",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataGender",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataVisitorId",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataFirstName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataLastName",
                            Value = "1",
                            AdditionalValue = "1"
                        },
                        new

                        {
                            Group = "visitor",
                            Key = "PersonalDataPatronymic",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataCompany",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataDateOfBirth",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataLicensePlateNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataStreetAndNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataZipCode",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataCity",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataCountry",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataContactInformationArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataContactInformationAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataPhoneNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataEmail",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitCurrentVisitArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitCurrentVisitAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitReason",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitBaggage",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitExpectedDeparture",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitAccessProfile",
                            Value = "1"
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "PersonalDataDocumentArea",
                            Value = "1"
                        }
                        );
                    #endregion
                });

            // Per-language text table that sits beside ConfigurationSystems. It has no seed rows
            // and no relationship to ConfigurationSystems in this model. A text row can therefore
            // exist for a Group and Key that has no configuration row, and the reverse is also
            // possible.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    // Capped at 120 characters, like Group on ConfigurationSystems, so values that
                    // fit one table fit the other.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Also 120 characters. Nothing here checks that the Key exists in
                    // ConfigurationSystems.
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Language is limited to 50 characters and is the third part of the key. The
                    // key comes to 120 + 120 + 50 = 290 characters, or 580 bytes as nvarchar,
                    // which is under 900 bytes. The same Group and Key can therefore hold one row
                    // per language.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // A non-nullable bit, so a row holds true or false and never NULL. Rows
                    // created through EF Core without setting it store false, the default for
                    // bool.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    // Unbounded and optional. A row can be present, and even enabled, with a NULL
                    // text.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // All three columns are needed to address a row. Two rows that differ only in
                    // Language are distinct, and a second row with the same three values is
                    // rejected.
                    b.HasKey("Group", "Key", "Language");

                    // The table name used by the relationship-free text store; no other entity in
                    // this model references it.
                    b.ToTable("ConfigurationSystemTexts");
                });

            // Files holds content in FileValue as varbinary(max), together with metadata. Files
            // are reached from several places: LegalDocuments through LegalDocumentID, VisitCards
            // as a Badge, Visitors as a Photo, and VisitorFiles both as File and as Signature. Of
            // these links, only VisitorFile's File link is required, and only that link cascades
            // from File.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    // A generated Guid key, the target of the Badge, Photo, File and Signature
                    // foreign keys declared in the relationship pass.
                    b.Property<System.Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Free text; there is no length limit and no index.
                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    // Stored as given. Nothing here checks that it describes the bytes in
                    // FileValue.
                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // Both dates are nullable here, unlike CreationDate on LegalDocument, Visit
                    // and VisitCard, so code reading a File must handle a missing creation or
                    // expiration date. datetimeoffset keeps the offset the value was written with.
                    b.Property<System.DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // No index covers ExpirationDate, so finding expired files means scanning
                    // Files.
                    b.Property<System.DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // The whole content is stored in the row. Loading a File entity reads this
                    // column too, unless the query projects only the other columns.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // A nullable Guid, which makes the LegalDocument link optional. A file with
                    // NULL here belongs to no legal document.
                    b.Property<System.Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    // Kept as an unbounded string, separate from the key, so two files may carry
                    // the same OriginalName.
                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // An int, so the largest value it can hold is 2,147,483,647. Nothing in this
                    // model ties it to the actual length of FileValue.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    // Single Guid key. Every relationship in this model that points at a File uses
                    // this column.
                    b.HasKey("FileID");

                    // Index on the foreign key for the optional File-to-LegalDocument
                    // relationship. EF Core adds such an index by convention, and it lets lookups
                    // of files by legal document seek instead of scanning.
                    b.HasIndex("LegalDocumentID");


                    // The table the File-valued foreign keys of VisitCards, Visitors and
                    // VisitorFiles point at.
                    b.ToTable("Files");
                });

            // LegalDocuments carry their own FileValue and can also be referenced by Files.
            // IsActiveVersion and LegalDocumentTypeID are plain columns with no index or unique
            // constraint. Any number of rows may therefore share a type and be marked active at
            // the same time.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    // Generated Guid key. Files refer to it through the nullable LegalDocumentID.
                    b.Property<System.Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Required, unlike File's CreationDate, so every LegalDocument row holds a
                    // creation time.
                    b.Property<System.DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // Optional binary content. A row may hold none and rely on linked Files, or
                    // hold both.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // A non-nullable bit, false unless set, with no index.
                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    // An int not linked to any table in this model. Its meaning comes from code
                    // that reads it.
                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    // Unbounded and unindexed, so searching by name scans the table.
                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    // Kept as text, so versions compare as strings: "1.10" sorts before "1.9".
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    // Single-column key. File.LegalDocumentID points here, with no inverse
                    // collection on this side.
                    b.HasKey("LegalDocumentID");

                    // Table name for legal documents, the principal of the optional File link.
                    b.ToTable("LegalDocuments");
                });

            // Same columns as ConfigurationSystems, plus PersonID, which joins Group and Key in
            // the primary key. Each person can therefore hold a separate row for every Group and
            // Key. The key spans 3 × 120 characters × 2 bytes = 720 bytes. No seed rows are
            // declared, and no foreign key leads to ConfigurationSystems.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    // The same 120-character cap as on ConfigurationSystems, so any Group stored
                    // there also fits here.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Also 120 characters, matching ConfigurationSystems.Key.
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // PersonID has the same 120-character cap as Group and Key, which keeps the
                    // three-part key within size. It is a string, not a foreign key to any table
                    // here.
                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Optional and unbounded, as on ConfigurationSystems.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Text, like the main configuration Value, so the same parsing applies to
                    // both.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // All three columns are needed to address a row. Two people can hold different
                    // values for the same Group and Key.
                    b.HasKey("Group", "Key", "PersonID");

                    // Separate table, so rows here never replace rows in ConfigurationSystems at
                    // the database level.
                    b.ToTable("PreviewConfigurationSystems");
                });

            // Mirrors ConfigurationSystemTexts with PersonID added as a fourth key column. The key
            // reaches 120 + 120 + 50 + 120 = 410 characters, or 820 bytes. It is the largest
            // composite key in this model and still under 900 bytes.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystemText", b =>
                {
                    // The same cap as on the other configuration tables.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // 120 characters, like the other Key columns.
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // 50 characters, matching ConfigurationSystemTexts.Language.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // 120 characters, matching PreviewConfigurationSystems.PersonID.
                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // A non-nullable bit, false unless set.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    // Optional and unbounded.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Four-part key: one row per group, key, language and person.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    // The fourth configuration table. None of the four is linked to the others in
                    // this model.
                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Settings holds binary values keyed only by a generated Guid. With no name or key
            // column, finding a particular setting depends on knowing its SettingID.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Setting", b =>
                {
                    // A generated Guid key. Nothing else in this model refers to it.
                    b.Property<System.Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Optional varbinary(max). What the bytes mean is decided by the code that
                    // writes them.
                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    // Single-column key, and Settings has no other index.
                    b.HasKey("SettingID");

                    // A standalone table with no relationships in this model.
                    b.ToTable("Settings");
                });

            // One row per visit, each owned by a Visitor through the required VisitorID. A visit
            // carries expected and actual arrival and departure times, two status ints, deletion
            // markers (IsDelete, DeletedDate, DeletedUserID), NDA and terms-of-use flags with
            // expiry dates, blacklist exemption fields, and the IsCheckInWithoutCard column that
            // Up adds. Three indexes serve lookups by visitor, by status and creation date, and by
            // deletion and retention state.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // A generated Guid key, the target of the VisitID foreign keys on VisitCards
                    // and VisitorFiles.
                    b.Property<System.Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // The person and user ID columns on Visit are unbounded strings with no
                    // relationship in this model, so the database doesn't check that they name
                    // existing people or users.
                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    // Also an unbounded string. HostFirstName and HostLastName are separate
                    // columns and aren't derived from it.
                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    // A non-nullable bit, false for rows created without setting it. Only the two
                    // bool? columns, IsCheckInWithoutCard and IsExemptBlacklist, can be NULL.
                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Nullable, so a visit can exist with no recorded arrival or departure. Both
                    // are datetimeoffset, so the offset they were written with is kept alongside
                    // the instant. Arrival and Departure are included columns of the status index.
                    b.Property<System.DateTimeOffset?>("Arrival")
                        .HasColumnType("datetimeoffset");

                    // The time and user columns come in pairs: AssignmentLastCard,
                    // LastUpdateStatusApprove and LastUpdateStatusInOut. Each pair is two
                    // independent nullable columns, so one can be set while the other stays NULL.
                    b.Property<System.DateTimeOffset?>("AssignmentLastCardTime")
                        .HasColumnType("datetimeoffset");

                    // A user ID kept as unbounded text, the partner of AssignmentLastCardTime.
                    b.Property<string>("AssignmentLastCardUserID")
                        .HasColumnType("nvarchar(max)");

                    // Attendant names are stored on the visit itself, so they don't follow later
                    // changes to any person record.
                    b.Property<string>("AttendantFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AttendantLastName")
                        .HasColumnType("nvarchar(max)");

                    // Free text with no length limit.
                    b.Property<string>("Baggage")
                        .HasColumnType("nvarchar(max)");

                    // Visit has its own BlacklistReason, separate from Visitor.BlacklistReason.
                    // The two columns are not kept in sync by anything in this model.
                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    // Required, unlike Arrival and Departure, and the last key column of the
                    // status index. Queries that filter on the three leading columns of that index
                    // can range over CreationDate without a scan.
                    b.Property<System.DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // An unbounded string, not a foreign key.
                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

                    // Together with IsDelete and DeletedUserID, this forms three separate columns.
                    // Nothing links them, so IsDelete can be true while DeletedDate is NULL.
                    b.Property<System.DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    // The partner of Arrival, with the same nullability and an included column of
                    // the status index.
                    b.Property<System.DateTimeOffset?>("Departure")
                        .HasColumnType("datetimeoffset");

                    // The exemption date and user go with the nullable IsExemptBlacklist below.
                    // Each of the three can be NULL on its own.
                    b.Property<System.DateTimeOffset?>("ExemptBlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("ExemptBlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    // ExpArrival and ExpDeparture are both nullable and are included columns of
                    // the status index. A visit can therefore be stored with no expected times.
                    b.Property<System.DateTimeOffset?>("ExpArrival")
                        .HasColumnType("datetimeoffset");

                    b.Property<System.DateTimeOffset?>("ExpDeparture")
                        .HasColumnType("datetimeoffset");

                    // A non-nullable bit, false unless set.
                    b.Property<bool>("ExtOpenTime")
                        .HasColumnType("bit");

                    // The host name is copied onto the visit in two unbounded columns.
                    b.Property<string>("HostFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("HostLastName")
                        .HasColumnType("nvarchar(max)");

                    // Typed bool? to match the nullable bit column that Up adds. Rows that predate
                    // the column read back as null.
                    b.Property<bool?>("IsCheckInWithoutCard")
                        .HasColumnType("bit");

                    // The leading column of two Visit indexes. Queries that filter on IsDelete
                    // first can seek either index; queries that skip it can't.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // One of only two nullable bits on Visit. Like IsCheckInWithoutCard, it can be
                    // true, false or NULL.
                    b.Property<bool?>("IsExemptBlacklist")
                        .HasColumnType("bit");

                    // A non-nullable bit, false unless set.
                    b.Property<bool>("IsSelfRegister")
                        .HasColumnType("bit");

                    // Paired with LastUpdateStatusApproveUserID. The pair isn't updated together
                    // by any constraint.
                    b.Property<System.DateTimeOffset?>("LastUpdateStatusApproveTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("LastUpdateStatusApproveUserID")
                        .HasColumnType("nvarchar(max)");

                    // The timestamp column of the in/out pair. Its user column is named with an
                    // extra "Time" in it: LastUpdateStatusInOutTimeUserID.
                    b.Property<System.DateTimeOffset?>("LastUpdateStatusInOutTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("LastUpdateStatusInOutTimeUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Location")
                        .HasColumnType("nvarchar(max)");

                    // The flag and its expiration date are separate. NdaSigned can be true while
                    // NdaSignedExpirationDate is NULL, and the same holds for the terms-of-use
                    // pair.
                    b.Property<bool>("NdaSigned")
                        .HasColumnType("bit");

                    b.Property<System.DateTimeOffset?>("NdaSignedExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // Free text on the visit, separate from Visitor.Notes.
                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // Status values are plain ints with no lookup table in this model.
                    // StatusApproveID is the third key column of the status index and
                    // StatusInOutID the second.
                    b.Property<int>("StatusApproveID")
                        .HasColumnType("int");

                    // Second key column of the status index, directly after IsDelete.
                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    // Same pattern as NdaSigned: a bit plus an optional expiration date.
                    b.Property<bool>("TermsOfUseSigned")
                        .HasColumnType("bit");

                    b.Property<System.DateTimeOffset?>("TermsOfUseSignedExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // Required and the last key column of the retention index. Filters on
                    // IsDelete, VisitorID and WasAppliedRetentionPolicy can range over UpdateDate.
                    b.Property<System.DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    // The visitor class is stored as two unbounded strings with no relationship.
                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    // A non-nullable Guid. With IsRequired in the relationship pass, every visit
                    // must belong to an existing Visitor.
                    b.Property<System.Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    // The third key column of the retention index. As a non-nullable bit it only
                    // has two values.
                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    // An int, not a flag, with no range enforced here.
                    b.Property<int>("WrongFillData")
                        .HasColumnType("int");

                    // Single Guid key.
                    b.HasKey("VisitID");

                    // Index on the foreign key for the Visitor-to-Visits relationship. Loading one
                    // visitor's visits becomes a seek.
                    b.HasIndex("VisitorID");

                    // Column order decides which filters this index can serve. A seek works on
                    // IsDelete alone, on IsDelete and StatusInOutID, and so on from left to right,
                    // but not on StatusInOutID without IsDelete. The SqlServer:Include annotation
                    // stores ExpArrival, ExpDeparture, VisitorID, Arrival and Departure at the
                    // leaf level. A query that reads only those and the key columns is then
                    // answered from the index without touching the table.
                    b.HasIndex("IsDelete", "StatusInOutID", "StatusApproveID", "CreationDate")
                        .HasAnnotation("SqlServer:Include", new[] { "ExpArrival", "ExpDeparture", "VisitorID", "Arrival", "Departure" });

                    // Also led by IsDelete. A filter such as IsDelete false, VisitorID equal to a
                    // given Guid and WasAppliedRetentionPolicy false seeks on the first three
                    // columns and then ranges on UpdateDate.
                    b.HasIndex("IsDelete", "VisitorID", "WasAppliedRetentionPolicy", "UpdateDate");

                    // The table that Up adds IsCheckInWithoutCard to and that Down drops it from.
                    b.ToTable("Visits");
                });

            // VisitCards are link rows between Visits and Cards, each with a CreationDate, an
            // IsActive bit, a free-text Layout and an optional BadgeID pointing at a File.
            // IsActive has no unique constraint. The same CardID can appear in several VisitCards,
            // and one visit can hold several active rows.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // A generated Guid key of the link row, so the same (VisitID, CardID) pair can
                    // be stored more than once.
                    b.Property<System.Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Nullable, which makes the Badge relationship optional. The index on it
                    // follows EF Core's convention of indexing foreign keys.
                    b.Property<System.Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    // A non-nullable Guid. Together with IsRequired in the relationship pass, a
                    // VisitCard can't exist without its Card.
                    b.Property<System.Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    // Required, so every link row records when it was created.
                    b.Property<System.DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // A non-nullable bit, false unless set, with no index. Finding a visit's
                    // active cards goes through the VisitID index and then filters.
                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    // Free text with no length limit.
                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    // A non-nullable Guid and the second required parent of the row.
                    b.Property<System.Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // Single Guid key.
                    b.HasKey("VisitCardID");

                    // One single-column index per foreign key (BadgeID, CardID, VisitID), each
                    // added by convention for the relationships at the end of this method.
                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    // Supports loading a visit's cards through Visit.VisitCards.
                    b.HasIndex("VisitID");

                    // Rows here are removed when either their Card or their Visit is deleted.
                    b.ToTable("VisitCards");
                });

            // Personal data for a visitor, with Visits and VisitorFiles as dependents. Most fields
            // are optional strings. DateOfBirth and the document dates use datetime rather than
            // datetimeoffset, so they keep no offset. ActiveVisitID is a nullable Guid with no
            // relationship configured here, so the database doesn't check that it names an
            // existing visit.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    // A generated Guid key, referenced by Visit.VisitorID and
                    // VisitorFile.VisitorID, both required.
                    b.Property<System.Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // An unbounded string with no relationship.
                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    // Stored as text, not as a date type. The database neither checks it nor
                    // orders it by time, and string order matches time order only if every value
                    // uses the same fixed-width format.
                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    // nvarchar(max) columns can't be index key columns in SQL Server, so this
                    // column is bounded: 450 characters × 2 bytes = 900 bytes. UniqueID is bounded
                    // the same way for its own index.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

                    // A plain nullable Guid. No foreign key or index is declared for it.
                    b.Property<System.Guid?>("ActiveVisitID")
                        .HasColumnType("uniqueidentifier");

                    // Blacklist details are four optional columns next to IsBlacklist. Nothing
                    // here requires them to be set when IsBlacklist is true.
                    b.Property<System.DateTimeOffset?>("BlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    // The full name is stored as text, so it doesn't follow later changes to the
                    // user record.
                    b.Property<string>("BlacklistedByUserFullName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("BlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarLicenceNumber")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("City")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CompanyName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Country")
                        .HasColumnType("nvarchar(max)");

                    // datetime without an offset: the value is stored as given, with no time zone
                    // information.
                    b.Property<System.DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

                    b.Property<System.DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    // Document issue and expiry dates also use datetime. No index covers them.
                    b.Property<System.DateTime?>("DocumentDateOfExpiry")
                        .HasColumnType("datetime");

                    b.Property<System.DateTime?>("DocumentDateOfIssue")
                        .HasColumnType("datetime");

                    // Unbounded and unindexed, so a search by document number scans Visitors.
                    b.Property<string>("DocumentNumber")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("DocumentOtherName")
                        .HasColumnType("nvarchar(max)");

                    // A nullable int, like GenderID, with no lookup table in this model.
                    b.Property<int?>("DocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("FirstName")
                        .HasColumnType("nvarchar(max)");

                    // A nullable int, so NULL means no value was stored.
                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    // A non-nullable bit, false unless set. Visit keeps its own blacklist reason
                    // and exemption fields separately.
                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    // The leading column of both secondary Visitor indexes.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    b.Property<string>("LastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("MaidenName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Nationality")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Patronymic")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PhoneMobile")
                        .HasColumnType("nvarchar(max)");

                    // An optional link to a File through the Photo relationship. The index on
                    // PhotoID supports that foreign key.
                    b.Property<System.Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // Bounded at 450 characters for the same reason as the other indexed string
                    // column. Neither index is unique, so the same UniqueID may appear on several
                    // rows.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    // Single Guid key.
                    b.HasKey("VisitorID");

                    // Index on the optional Photo foreign key.
                    b.HasIndex("PhotoID");

                    // Both secondary indexes lead with IsDelete, so a lookup by the indexed ID
                    // that also filters on IsDelete can seek. Neither index is unique, so
                    // duplicate IDs are allowed even among rows with the same IsDelete value.
                    b.HasIndex("IsDelete", "ACEVisitorID");

                    // Same pattern for UniqueID: IsDelete first, then the ID.
                    b.HasIndex("IsDelete", "UniqueID");

                    // The table that Visits and VisitorFiles cascade from.
                    b.ToTable("Visitors");
                });

            // VisitorFiles link a Visitor, a Visit, a File and an optional signature File, with
            // VisitorFileTypeID as an int code. Each foreign key has its own index. A row has two
            // required parents on the visitor side, VisitorID and VisitID. Nothing here checks
            // that the visit belongs to that visitor.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // A generated Guid key, so the same combination of visitor, visit and file can
                    // be stored more than once.
                    b.Property<System.Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // A non-nullable Guid. With IsRequired below, a VisitorFile can't exist
                    // without its File.
                    b.Property<System.Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // Nullable, so the signature is optional.
                    b.Property<System.Guid?>("SignatureID")
                        .HasColumnType("uniqueidentifier");

                    // A required parent. Deleting the visit deletes the row.
                    b.Property<System.Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // An int code with no lookup table in this model.
                    b.Property<int>("VisitorFileTypeID")
                        .HasColumnType("int");

                    // Also required, and also cascading from Visitor.
                    b.Property<System.Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    // Single Guid key.
                    b.HasKey("VisitorFileID");

                    // Four single-column indexes, one per foreign key, added by convention for the
                    // relationships below.
                    b.HasIndex("FileID");

                    b.HasIndex("SignatureID");

                    b.HasIndex("VisitID");

                    b.HasIndex("VisitorID");

                    // Rows here cascade from File, Visit and Visitor.
                    b.ToTable("VisitorFiles");
                });

            // The relationship pass starts here. File to LegalDocument is optional, because
            // LegalDocumentID is a nullable Guid, and one-directional: WithMany() gives
            // LegalDocument no collection of files. No OnDelete is given, so EF Core's default for
            // an optional relationship applies rather than cascade.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            // Required and cascading. Deleting a Visitor in the model deletes its Visits, and
            // through them their VisitCards and VisitorFiles. Visits is the inverse collection on
            // Visitor.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Badge is optional and has no inverse collection on File. It doesn't cascade,
                    // so deleting a File doesn't remove VisitCards that use it as a badge.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Required and cascading: removing a Card removes every VisitCard that uses
                    // it. Card.VisitCards is the inverse collection.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The second required parent. Removing a Visit removes its VisitCards too, so
                    // a VisitCard goes when either parent goes. Visit.VisitCards is the inverse
                    // collection.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    // Photo is optional, so a Visitor can exist with a NULL PhotoID. The
                    // relationship has no inverse collection on File.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // The File link is required and cascading, with File.VisitorFiles as the
                    // inverse, so deleting a File removes its VisitorFiles rows.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany("VisitorFiles")
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // A second relationship to the same File entity, told apart by its own foreign
                    // key SignatureID and navigation name Signature. It is optional and not
                    // cascaded. One File could serve as the file in one row and the signature in
                    // another.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                        .WithMany()
                        .HasForeignKey("SignatureID");

                    // Required and cascading, but with no inverse collection on Visit, unlike the
                    // Visitor link next, which uses Visitor.VisitorFiles.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The third cascading parent. Deleting a Visitor removes its VisitorFiles
                    // directly, in addition to the path through its Visits.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("VisitorFiles")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
#pragma warning restore 612, 618
        }
    }
}
