/*
 * Adds one configuration row to the database and records the full entity model as it stands after
 * that change. Up inserts a row keyed by group "general" and key "SmtpSender" into
 * ConfigurationSystems. Down deletes the same row by that two-part key, so the pair round-trips as
 * long as nothing else has removed or re-keyed the row. BuildTargetModel declares every entity,
 * column type, key, index, relationship and seed row without touching the database, and its
 * SmtpSender seed entry matches what Up writes. EF binds the migration to VMContext and records
 * and orders it by the id in its Migration attribute.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Ixdalin.Ace.VisitorManagement.Data;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// Binds the migration to VMContext, so EF's migration tooling and migrator attach it to that
    /// context's migration list. The id in the next attribute is what EF writes to the migrations
    /// history table once Up succeeds. Migrations apply in ascending order of that id, and a
    /// database whose history already holds it skips Up.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20220615121158_AddSenderSmtpOptions")]
    public class AddSenderSmtpOptions : Migration
    {
        /// <summary>
        /// Runs when the database is migrated forward past this migration. It issues one INSERT
        /// with no existence check. If a ConfigurationSystems row with Group "general" and Key
        /// "SmtpSender" already exists, the composite primary key rejects the duplicate and the
        /// migration fails without recording itself in the history table. Only this one row is
        /// touched; every other configuration row keeps its stored value.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column array and the value array pair up by position: Group takes "general", Key
            // takes "SmtpSender", AdditionalValue takes null and Value takes an empty string.
            // Reordering one array without the other would put values into the wrong columns, and
            // adding a column name without a matching value makes EF reject the operation for a
            // count mismatch. No column types are passed, so the types come from the model rather
            // than from the values.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "general", "SmtpSender", null, "" });
        }

        /// <summary>
        /// Runs when the database is rolled back to a migration before this one, and reverses Up by
        /// deleting the row it added. The row is found only by its primary key, so it is removed
        /// even if its Value or AdditionalValue was edited after Up ran. Any value stored there is
        /// lost on rollback, and running Up again brings the row back with the empty value it
        /// started with.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // keyColumns and keyValues pair by position, and passing both Group and Key limits the
            // DELETE to exactly one row. Key alone would not be enough: a key such as
            // "CanAssignmentCard" is seeded under both "receptionist" and "host", so matching on
            // Key without Group could remove rows from several groups.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "SmtpSender" });
        }

        /// <summary>
        /// Describes the whole model as it is after this migration, not just the change Up makes,
        /// and runs no SQL. EF exposes the result as the migration's target model, which the SQL
        /// generator can consult for table and column details. Entity types are named by string
        /// rather than by CLR type, so renaming or deleting a model class later leaves this method
        /// compiling and unchanged. Columns, keys, indexes and seed data are configured first;
        /// relationships follow in a second pass further down, after every entity type exists.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Model-wide annotations. The first records the EF Core version that built this model,
            // and the second caps identifier names at 128 characters, the SQL Server limit. The
            // third makes integer keys with generated values identity columns by default. Every
            // key in this model is a Guid or a string, so the identity strategy has no column to
            // apply to.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.11")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Cards table with one row per card, keyed by a Guid. Apart from the int CardTypeID,
            // every column is a nullable nvarchar(max) string, so the database accepts any length
            // or a null in each. Cards reach visits only through the VisitCards table configured
            // below, whose required CardID references this key.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd tells EF to supply the Guid when a new entity is added,
                    // so inserting code need not set the key. A value the caller sets explicitly
                    // is kept. Every Guid primary key in this model uses the same pattern.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // nvarchar(max) has no length cap, and SQL Server cannot use such a column as
                    // an index key column. An index on this value would first need a bounded type,
                    // like the nvarchar(450) used for the indexed strings on Visitors.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    // CODEDATA through CODEDATA4 are four parallel nullable strings. The schema
                    // sets no rule between them, so any mix of filled and null values can be
                    // stored.
                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA2")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA3")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA4")
                        .HasColumnType("nvarchar(max)");

                    // CardTypeID is a plain int with no foreign key and no check constraint, so
                    // any integer is accepted. Because it is non-nullable, a Card saved through EF
                    // without setting it is written with 0, the CLR default.
                    b.Property<int>("CardTypeID")
                        .HasColumnType("int");

                    b.Property<string>("MobileEmail")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("MobileInvite")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // CardID alone is the primary key. VisitCard.CardID references it, so a Card
                    // row cannot be removed while VisitCards point at it unless the cascade
                    // configured below removes those rows too.
                    b.HasKey("CardID");

                    // The table name is set explicitly, so it stays "Cards" regardless of what the
                    // context names its property for this entity.
                    b.ToTable("Cards");
                });

            // Key-value configuration store. Each row is addressed by a Group and a Key and holds
            // a Value string plus an optional AdditionalValue string. The same Key may appear once
            // per Group: PersonalDataCapturePhoto is seeded under "receptionist" with "1", under
            // "host" with "0" and under "visitor" with "1", as three separate rows. All values are
            // strings, so numbers and flags such as "365" or "0" are stored as text and have to be
            // parsed by whatever reads them.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Both key columns are bounded at 120 characters. A longer group or key cannot
                    // be stored, and the bound is what lets these columns form an index key.
                    // HasMaxLength gives EF the same limit that the column type gives SQL Server.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // The seeded keys stay well under the limit. Among the longest,
                    // PersonalDataDeleteWarningDialogModaleText has 41 characters.
                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // AdditionalValue is nullable, and most seed entries leave it out, so it is
                    // null for them. A few entries, such as SmtpServer, SmtpPort and each group's
                    // PersonalDataLastName, set it to "1". Code reading this column has to handle
                    // null.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value has no length cap and can hold structured text. The locale rows are
                    // keyed by culture names and store a JSON object with "value", "name" and a
                    // "templates" object holding dateTemplate and timeTemplate. For example,
                    // "de-DE" holds "dd.MM.yyyy" and "HH:mm". In the seed data only "en-US" and
                    // "de-DE" carry "value" "1"; every other locale carries "0". The column is
                    // nullable even though every seed entry supplies a Value, including empty
                    // strings for the SMTP and backend entries.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The composite key makes the Group plus Key pair unique and puts Group first.
                    // A lookup of every row in one group can therefore seek on the key's index,
                    // while a lookup by Key alone across all groups cannot. This is the pair that
                    // Up's insert must not duplicate and that Down's delete matches on.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // Seed entries are identified by their Group and Key. EF compares them with
                    // the previous model to decide which rows later migrations insert, update or
                    // delete: changing one entry's Value produces an UPDATE of that row, and
                    // dropping an entry produces a DELETE. Two entries with the same Group and Key
                    // make EF throw while building the model. Each anonymous object's property
                    // names must match the entity's properties. The "general"/"SmtpSender" entry
                    // carries the same empty Value and absent AdditionalValue that Up inserts, so
                    // the model and the database row agree.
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
                            Key = "ja-JP",
                            Value = "{\"value\": \"0\", \"name\": \"Japanese (Japan)\", \"templates\": {\"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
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
                            Key = "ro-RO",
                            Value = "{\"value\": \"0\", \"name\": \"Romanian (Romania)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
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
                            Group = "general",
                            Key = "SmtpServer",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "SmtpPort",
                            AdditionalValue = "1",
                            Value = "465"
                        },
                        new
                        {
                            Group = "general",
                            Key = "SmtpSecureConnectionType",
                            Value = "2"
                        },
                        new
                        {
                            Group = "general",
                            Key = "SmtpUsername",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "SmtpSender",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "SmtpPassword",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "EmailTemplateOptions",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "EmailTemplateSubject",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "EmailTemplateCarbonCopy",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "EmailTemplateBindCarbonCopy",
                            Value = ""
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
                            Key = "PersonalDataVisitorPassArea",
                            Value = "0"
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
                            Group = "receptionist",
                            Key = "VisitSentEmailToVisitor",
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
                        },
                        new
                        {
                            Group = "visitor",
                            Key = "VisitVisitorHost",
                            Value = "0"
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_BackendConnectionEnabled",
                            Value = "0"
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_Account",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_Password",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_ServerPassword",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_SDKbackend",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_CompanyName",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_RegServerAddress",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_DelegatorAddress",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_OrgSmartContractAddress",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Ixdalin_BackendUrl",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Ixdalin_BackendConnectionEnabled",
                            Value = "0"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_companyName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_firstName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_lastName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_email",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_phoneNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_notes",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Yptokey_Installer_companyName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Yptokey_Installer_firstName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Yptokey_Installer_lastName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Yptokey_Installer_email",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Yptokey_Installer_phoneNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "general",
                            Key = "MA_Yptokey_Installer_notes",
                            Value = "1"
                        });
                });

            // Per-language texts with the same Group and Key shape as ConfigurationSystems, plus
            // Language in the key, so one entry can hold one text per language. No foreign key
            // links this table to ConfigurationSystems. A text row can therefore exist for a Group
            // and Key that has no configuration row, and deleting a configuration row leaves its
            // texts in place. No seed data is declared for this table.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Language is capped at 50 characters. As part of the primary key it can never
                    // be null, because SQL Server requires every primary key column to be
                    // non-null.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // IsEnabled is a non-nullable bit, so every text row is explicitly enabled or
                    // not. A row saved through EF without setting it is written as false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Worked example: for one Group and Key, two rows that differ only in Language
                    // both fit. A second row repeating the same Language for that pair violates
                    // the key and the insert fails.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Email templates, each with a type number, a subject, two carbon-copy strings and an
            // optional attached File. Three templates are seeded with fixed Guids and type ids 0,
            // 1 and 2, so a database migrated this far starts with those three rows.
            // EmailTemplateTypeID has no unique index, so the schema does not stop a second
            // template of the same type.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
                {
                    b.Property<Guid>("EmailTemplateID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("BindCarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int>("EmailTemplateTypeID")
                        .HasColumnType("int");

                    // FileID is nullable, which makes the attached File optional. The index
                    // declared just below serves this foreign key.
                    b.Property<Guid?>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Subject")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("EmailTemplateID");

                    // EF adds an index on each foreign key column by convention, and this is one
                    // of them. It lets the database find templates by File, including the check it
                    // runs when a File row is deleted, without scanning the whole table.
                    b.HasIndex("FileID");

                    b.ToTable("EmailTemplates");

                    // The seed rows leave CarbonCopy, BindCarbonCopy and FileID unset, so those
                    // columns are null and no File row has to exist for the seed insert to
                    // succeed. Each row is identified by its literal Guid, so changing a Guid in a
                    // later model would make EF delete the old row and insert a new one rather
                    // than update it.
                    b.HasData(
                        new
                        {
                            EmailTemplateID = new Guid("972b28c7-e7a4-4500-9667-c24f6a808123"),
                            EmailTemplateTypeID = 0,
                            Subject = "Mobile Access invitation"
                        },
                        new
                        {
                            EmailTemplateID = new Guid("415dcd07-5419-4f83-a8a3-60820f6c9d89"),
                            EmailTemplateTypeID = 1,
                            Subject = "Setup Access invitation"
                        },
                        new
                        {
                            EmailTemplateID = new Guid("a7e36c8d-df18-4d4b-b06b-6dd04342df37"),
                            EmailTemplateTypeID = 2,
                            Subject = "Visit invitation"
                        });
                });

            // Stored files. The bytes live in FileValue beside the original name, content type,
            // size, optional creation and expiration times, a comment and an optional
            // LegalDocument link. Five foreign keys elsewhere point at this table: an email
            // template's File, a visit card's Badge, a visitor's Photo, and a visitor file's File
            // and Signature. All are configured in the relationship section below.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // On File, CreationDate and ExpirationDate are nullable, whereas CreationDate
                    // is non-nullable on LegalDocument, Visit and VisitCard. datetimeoffset keeps
                    // the UTC offset alongside the instant, so values saved from different time
                    // zones still compare correctly.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // Keeping the content in the row means that loading a File entity reads the
                    // whole byte array, unless the query projects only other columns.
                    // varbinary(max) allows up to 2^31-1 bytes per value.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a 32-bit int, so its largest value is 2,147,483,647. It is stored
                    // separately from FileValue, and the schema does not check that the two agree.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    // Convention index for the optional LegalDocumentID foreign key. It serves
                    // lookups of files by document and the reference check when a LegalDocument
                    // row is deleted.
                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // Documents with a type id, a name, a version string, the content bytes, a non-null
            // creation time and an IsActiveVersion flag. No index or constraint covers
            // LegalDocumentTypeID or IsActiveVersion, so the database allows any number of rows
            // per type, active or not. Files point to a document through File.LegalDocumentID;
            // LegalDocument itself has no navigation back to them.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    // VersionNumber is text, so ordering by it in SQL compares characters rather
                    // than numbers: "10" sorts before "9".
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // Same columns as ConfigurationSystems plus PersonID, which joins Group and Key in the
            // primary key, so each PersonID can hold its own copy of any entry. For example, Group
            // "general" with Key "BuildingCapacity" may appear once per PersonID. This table has
            // no seed data and no foreign key to ConfigurationSystems, so its rows exist
            // independently of the shared ones.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // PersonID is a string of up to 120 characters, not a Guid. Because it is part
                    // of the key, it can never be null.
                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The key order is Group, Key, PersonID. Fetching one person's value for a
                    // known Group and Key is a single seek on the key's index. Fetching every row
                    // for one PersonID cannot seek on it, and the model declares no other index on
                    // this table.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // Per-person counterpart of ConfigurationSystemTexts. The four-column key of Group,
            // Key, Language and PersonID allows one text per entry, language and person, and
            // IsEnabled is again non-nullable.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // A Guid-keyed table with a single varbinary(max) Value per row. The schema describes
            // neither which SettingID means what nor the format of the bytes.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Setting", b =>
                {
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    b.HasKey("SettingID");

                    b.ToTable("Settings");
                });

            // One row per visit, tied to exactly one Visitor through the required VisitorID. It
            // records expected and actual arrival and departure times, host and attendant
            // identifiers and names, approval and in/out status numbers with who changed them and
            // when, blacklist exemption details, signed-document flags with expiry times, and a
            // deletion flag with its time and user. Two composite indexes, both led by IsDelete,
            // decide which queries can seek. Cards and files link to the visit through VisitCards
            // and VisitorFiles.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.Property<Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // The host and attendant are each stored as an identifier string and as copied
                    // first and last names in plain columns. Nothing in the schema keeps the
                    // copied names in step with the identifier.
                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Arrival and Departure are nullable, so a visit that has no arrival yet
                    // stores null rather than a placeholder time. The first composite index
                    // includes both columns, so list queries can return them without reading the
                    // table row.
                    b.Property<DateTimeOffset?>("Arrival")
                        .HasColumnType("datetimeoffset");

                    // Each time-and-user pair (AssignmentLastCard, LastUpdateStatusApprove,
                    // LastUpdateStatusInOut) is two separate nullable columns, so the schema does
                    // not require both halves of a pair to be set together.
                    b.Property<DateTimeOffset?>("AssignmentLastCardTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("AssignmentLastCardUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AttendantFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("AttendantLastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Baggage")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and UpdateDate are non-nullable. If EF saves a Visit without
                    // setting them, it writes DateTimeOffset.MinValue, and those rows then sort
                    // first in the indexes that end with these columns.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("Departure")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExemptBlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("ExemptBlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("ExpArrival")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpDeparture")
                        .HasColumnType("datetimeoffset");

                    b.Property<bool>("ExtOpenTime")
                        .HasColumnType("bit");

                    b.Property<bool>("HideVisitorHostIndication")
                        .HasColumnType("bit");

                    b.Property<string>("HostFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("HostLastName")
                        .HasColumnType("nvarchar(max)");

                    // Unlike most flags here, IsCheckInWithoutCard and IsExemptBlacklist are
                    // nullable bits with three states: true, false and null. In SQL, a filter such
                    // as IsExemptBlacklist = 0 does not match rows where it is null.
                    b.Property<bool?>("IsCheckInWithoutCard")
                        .HasColumnType("bit");

                    // IsDelete is non-nullable and leads both composite indexes on Visits. A query
                    // that tests it for equality and then constrains the following columns can
                    // seek. A query that leaves out IsDelete cannot seek on either index.
                    // DeletedDate and DeletedUserID beside it are nullable and are not tied to it
                    // by the schema.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    b.Property<bool?>("IsExemptBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsSelfRegister")
                        .HasColumnType("bit");

                    b.Property<DateTimeOffset?>("LastUpdateStatusApproveTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("LastUpdateStatusApproveUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("LastUpdateStatusInOutTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("LastUpdateStatusInOutTimeUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Location")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("NdaSigned")
                        .HasColumnType("bit");

                    // NdaSigned and TermsOfUseSigned are non-null flags, each paired with a
                    // nullable expiration time. The schema allows a true flag with a null time,
                    // and a false flag with a time.
                    b.Property<DateTimeOffset?>("NdaSignedExpirationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are plain ints with no foreign key or
                    // check, so any number is accepted. They are the third and second key columns,
                    // respectively, of the first composite index.
                    b.Property<int>("StatusApproveID")
                        .HasColumnType("int");

                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    b.Property<bool>("TermsOfUseSigned")
                        .HasColumnType("bit");

                    b.Property<DateTimeOffset?>("TermsOfUseSignedExpirationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorHost")
                        .HasColumnType("nvarchar(max)");

                    // VisitorID is non-nullable, which is what makes the Visitor relationship
                    // required. It has its own index, is the second column of the second composite
                    // index, and is an included column of the first.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<int>("WrongFillData")
                        .HasColumnType("int");

                    b.HasKey("VisitID");

                    // Convention index for the VisitorID foreign key. The second composite index
                    // starts with IsDelete rather than VisitorID, so it cannot replace this one
                    // for lookups by VisitorID alone.
                    b.HasIndex("VisitorID");

                    // Key columns are IsDelete, StatusInOutID, StatusApproveID and CreationDate;
                    // ExpArrival, ExpDeparture, VisitorID, Arrival and Departure are stored as
                    // included columns at the leaf level. Worked example: a query with IsDelete
                    // false, StatusInOutID 1 and a CreationDate range, but no StatusApproveID
                    // condition, seeks on the first two key columns and filters CreationDate
                    // within them. The five included columns come back without a table lookup, but
                    // a column such as Location does not.
                    b.HasIndex("IsDelete", "StatusInOutID", "StatusApproveID", "CreationDate")
                        .HasAnnotation("SqlServer:Include", new[] { "ExpArrival", "ExpDeparture", "VisitorID", "Arrival", "Departure" });

                    // Key columns are IsDelete, VisitorID, WasAppliedRetentionPolicy and
                    // UpdateDate, with no included columns. A query for one visitor's rows by
                    // deletion flag and that flag, ordered or ranged on UpdateDate, can seek on
                    // all four columns. Selecting any other column still reads the table row.
                    b.HasIndex("IsDelete", "VisitorID", "WasAppliedRetentionPolicy", "UpdateDate");

                    b.ToTable("Visits");
                });

            // Link rows between visits and cards. Each row references one Visit and one Card, both
            // required, plus an optional Badge file, a layout string, an IsActive flag and a
            // creation time. No unique index covers VisitID plus CardID, so the same card can be
            // linked to the same visit in more than one row.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitCardID");

                    // Convention indexes, one per foreign key column: BadgeID, CardID and VisitID
                    // each get their own index, and none of them is unique.
                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // Visitor records: personal and contact details, identity document data, blacklist
            // state with reason, date and who set it, an optional photo, and a deletion flag. Two
            // string identifiers, ACEVisitorID and UniqueID, are each indexed after IsDelete.
            // Neither index is unique, so two visitors may share either value. Visits and
            // VisitorFiles reference this table and are removed with it through the cascades
            // below.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    // Capped at 450 characters, unlike the nvarchar(max) columns around it,
                    // because an indexed column needs a bounded type. 450 Unicode characters take
                    // 900 bytes, the index key size on which EF's default length for indexed
                    // strings is based.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

                    // ActiveVisitID is a nullable Guid with no relationship configured in this
                    // model, so the database does not enforce it as a reference to Visits. It can
                    // point at a visit that does not exist or at one belonging to another visitor.
                    b.Property<Guid?>("ActiveVisitID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset?>("BlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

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

                    // DateOfBirth and the two document dates map DateTime to SQL Server datetime.
                    // That type stores no offset and has a smaller range and coarser precision
                    // than datetime2 or the datetimeoffset columns used for event times here. A
                    // DateTime outside its range fails on save.
                    b.Property<DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

                    b.Property<DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime?>("DocumentDateOfExpiry")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DocumentDateOfIssue")
                        .HasColumnType("datetime");

                    b.Property<string>("DocumentNumber")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("DocumentOtherName")
                        .HasColumnType("nvarchar(max)");

                    // DocumentTypeID and GenderID are nullable ints with no foreign key or check,
                    // so null means not set and any integer is accepted.
                    b.Property<int?>("DocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("FirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    // IsBlacklist is a non-null flag, while BlacklistDate, BlacklistReason and the
                    // two blacklisted-by columns are all nullable. The schema does not require
                    // them to be filled when the flag is true, or cleared when it is false.
                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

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

                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // Bounded at 450 characters for the same reason as ACEVisitorID: it is the
                    // second column of an index.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("VisitorID");

                    b.HasIndex("PhotoID");

                    // Worked example: finding a non-deleted visitor by ACEVisitorID tests both
                    // index columns for equality and can seek. Finding one by ACEVisitorID without
                    // an IsDelete condition cannot seek on this index, because IsDelete comes
                    // first.
                    b.HasIndex("IsDelete", "ACEVisitorID");

                    // Same shape for UniqueID. Because the index is not unique, a lookup by
                    // UniqueID may return several rows.
                    b.HasIndex("IsDelete", "UniqueID");

                    b.ToTable("Visitors");
                });

            // Links a stored File to both a Visitor and a Visit, with a type number and an
            // optional Signature file. VisitorID and VisitID are both required, and no constraint
            // checks that the visit belongs to that visitor, so each column is enforced only
            // against its own table.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("SignatureID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<int>("VisitorFileTypeID")
                        .HasColumnType("int");

                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitorFileID");

                    // Four convention indexes, one per foreign key column. FileID and SignatureID
                    // get separate indexes even though both point at Files.
                    b.HasIndex("FileID");

                    b.HasIndex("SignatureID");

                    b.HasIndex("VisitID");

                    b.HasIndex("VisitorID");

                    b.ToTable("VisitorFiles");
                });

            // Relationships are declared in this second pass, after every entity type exists, so
            // each HasOne can name a type configured above. EmailTemplate's File is optional and
            // sets no OnDelete, so EF's default for optional relationships applies: the database
            // foreign key has no cascade. Deleting a File that a template still references fails
            // in the database unless the template's FileID is cleared first, or EF has the
            // template loaded and clears it.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
                {
                    // WithMany() without a name means File has no collection of templates, so the
                    // link can be navigated only from EmailTemplate.File.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID");
                });

            // Same optional shape: a File may point to a LegalDocument, deleting a referenced
            // LegalDocument is not cascaded, and LegalDocument has no collection back to its
            // files.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            // Required and cascading: deleting a Visitor row deletes its Visits in the database,
            // and Visitor exposes them as its Visits collection. Together with the cascades below,
            // removing one Visitor also removes the VisitCards and VisitorFiles of each of its
            // visits.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Badge is optional and uses the default, non-cascading behavior, so a File in use as
            // a badge blocks that File's deletion in the database. Card and Visit are required and
            // cascade, so deleting either a Card or a Visit deletes its VisitCard rows. Card and
            // Visit both expose these rows as a VisitCards collection.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Optional photo: PhotoID may be null, and File has no collection of the visitors that
            // point at it. The PhotoID index declared above serves this key, and a File still used
            // as a photo cannot be deleted in the database while the reference remains.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");
                });

            // File is required and cascades, so deleting a File deletes the VisitorFile rows that
            // use it as their File. Signature is optional with no cascade, so a File still used as
            // a signature cannot be deleted in the database while that reference remains.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany("VisitorFiles")
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                        .WithMany()
                        .HasForeignKey("SignatureID");

                    // Visit and Visitor are both required and cascade, so a VisitorFile row goes
                    // when either its visit or its visitor is deleted. WithMany() has no name
                    // here, so Visit exposes no collection of these rows, unlike Visitor and File,
                    // which both list them as VisitorFiles.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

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
