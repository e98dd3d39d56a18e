/*
 * Changes one seeded configuration row and records the entity model the context should match once
 * that change is in place. Up sets the Value column of the ConfigurationSystems row whose group is
 * "general" and key is "SmtpPassword" to null, and Down writes an empty string back into the same
 * cell. BuildTargetModel declares every table, column type, key, index, seed row and relationship
 * as they stand after Up. Its SmtpPassword seed entry has no Value, which matches what Up writes.
 * The three methods share no state: the migrations runtime calls Up to move forward or Down to
 * roll back, and reads the target model on its own when it needs column types for those data
 * operations.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using System;
using System.Security.Claims;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to VMContext, so it is only listed and applied
    /// for that context. The Migration attribute supplies the identifier EF writes to the
    /// migrations history table once Up succeeds. Migrations are applied in the order of these
    /// identifier strings, so the leading digits decide where this one runs relative to the others.
    /// Changing the identifier would make a database that already ran it treat it as pending again.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20220620104937_UpdateDefaultSmtpServerValue")]
    public class UpdateDefaultSmtpServerValue : Migration
    {
        /// <summary>
        /// Runs when the database moves forward past this migration. It changes data only, not
        /// schema: one existing cell is overwritten. For example, a row that holds Value "" before
        /// Up holds NULL afterwards, and AdditionalValue and every other row are left untouched.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The key-column array and the key-value array pair up by position, so "Group" is
            // matched against "general" and "Key" against "SmtpPassword". Those two columns form
            // the table's composite primary key, as declared below, so the update can match at
            // most one row. Passing null as the new value writes SQL NULL. If the order of one
            // array were swapped, Group would be compared with "SmtpPassword" and nothing would
            // match.
            migrationBuilder.UpdateData(
                        "ConfigurationSystems",
                        new[] { "Group", "Key" },
                        new object[] { "general", "SmtpPassword" },
                        "Value",
                        null);
        }

        /// <summary>
        /// Runs when the database is rolled back below this migration. It must name the same table,
        /// key columns, key values and column as Up. Otherwise a rollback would change a different
        /// cell from the one Up changed.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Writes an empty string, not null, so after a rollback the cell is non-null again.
            // Code that tells null apart from an empty string sees the row differently in the two
            // states. Round trip: "" before, then Up gives NULL, then Down gives "". Any other
            // value present before Up is not restored, because Up keeps no copy of what it
            // overwrote.
            migrationBuilder.UpdateData(
                        "ConfigurationSystems",
                        new[] { "Group", "Key" },
                        new object[] { "general", "SmtpPassword" },
                        "Value",
                        "");
        }

        /// <summary>
        /// Describes the model in string-named entity form, independent of the current entity
        /// classes, so later edits to those classes do not change what this migration expects. EF
        /// uses this model, not the live context, when it needs this migration's target model. For
        /// example, it uses it to find the column type of Value for the UpdateData calls in Up and
        /// Down, which pass no type of their own. It must therefore agree with the schema and seed
        /// data the database has after Up.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // These annotations apply to the whole model. Names longer than 128 characters are
            // shortened to fit SQL Server's identifier limit, and the identity-column strategy
            // would govern integer keys marked as generated. No such integer key is declared
            // below: every key EF generates in this model is a Guid.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.11")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card rows, stored in the Cards table, are the target of VisitCard.CardID. That
            // relationship is declared further down with cascade delete.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
            {
                // ValueGeneratedOnAdd on a Guid key means EF supplies a new Guid when an entity is
                // added with the empty Guid, so callers need not set CardID. A non-empty Guid set
                // by the caller is kept. The same pattern is used for every other Guid key below.
                b.Property<Guid>("CardID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // ACECardID is an unindexed nvarchar(max). The database enforces no uniqueness on
                // it, and it cannot be an index key column in its current type.
                b.Property<string>("ACECardID")
                    .HasColumnType("nvarchar(max)");

                // The four CODEDATA columns are separate nullable strings with no length limit.
                // The model declares nothing that ties their values to each other.
                b.Property<string>("CODEDATA")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("CODEDATA2")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("CODEDATA3")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("CODEDATA4")
                    .HasColumnType("nvarchar(max)");

                // CardTypeID is a required int with no foreign key or check declared, so the
                // database accepts any int. A Card added without setting it stores 0, the CLR
                // default.
                b.Property<int>("CardTypeID")
                    .HasColumnType("int");

                // MobileEmail and MobileInvite are nullable, unbounded strings. No format or
                // length rule is declared for either.
                b.Property<string>("MobileEmail")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("MobileInvite")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("Number")
                    .HasColumnType("nvarchar(max)");

                // CardID alone is the primary key. Because it is a Guid generated on add, two Card
                // rows never collide on it unless a caller supplies the same Guid twice.
                b.HasKey("CardID");

                b.ToTable("Cards");
            });

            // Holds settings as text pairs (Value and AdditionalValue) addressed by a group and
            // key. It is the table that Up and Down edit, and the only entity here apart from
            // EmailTemplate that carries seed rows.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
            {
                // Group and Key are capped at 120 characters because together they form the
                // primary key. An nvarchar(max) column cannot be a key column in SQL Server. A
                // longer value is rejected when written.
                b.Property<string>("Group")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                b.Property<string>("Key")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                // AdditionalValue is optional. Most seed rows omit it and store null. A few set
                // it: "1" on several visitor and visit rows, "465" on SmtpPort, and "" on
                // SmtpServer, EmailTemplateSubject and the connection rows.
                b.Property<string>("AdditionalValue")
                    .HasColumnType("nvarchar(max)");

                // Every Value is stored as text, including numbers such as RetentionPeriodDays
                // "365" or DefaultDocumentWarningPeriodDays "30". Readers must parse them, and any
                // ordering done in SQL is lexical, so "100" sorts before "30".
                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                // The composite key lets the same Key appear under different groups as separate
                // rows. For example, CanAssignmentCard is "1" for receptionist and "0" for host.
                // Two seed rows with the same group and key would fail model validation.
                b.HasKey("Group", "Key");

                // This table name must match the one Up and Down target. Otherwise the data
                // operations would fail against a missing table or miss the row they are meant to
                // change.
                b.ToTable("ConfigurationSystems");

                // Each seed row is an anonymous object, and any property left out is seeded as
                // null. So the SmtpPassword entry seeds both Value and AdditionalValue as null, in
                // line with Up. EF matches seed rows by key when it compares models. Changing one
                // row's Value here and adding a migration yields an UpdateData like Up's, and
                // removing a row yields a delete. The culture-named keys store a JSON object as
                // text in Value, holding value, name and templates fields.
                b.HasData(
                        new { Group = "general", Key = "ReceptionistFirstSave", Value = "0" },
                        new { Group = "receptionist", Key = "CanAssignmentCard", Value = "1" },
                        new { Group = "host", Key = "CanAssignmentCard", Value = "0" },
                        new { Group = "receptionist", Key = "BlacklistingEnabled", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingCalloutText", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingExemptCalloutText", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingBlacklistedBy", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingCanRemove", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingCanExempt", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonEnabled", Value = "1", AdditionalValue = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogEnabled", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogHintText", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogLableText", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogModaleText", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingReasonDialogTextField", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingSuccessDialogEnabled", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingSuccessDialogModaleText", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingWarningDialogEnabled", Value = "1" },
                        new { Group = "receptionist", Key = "BlacklistingWarningDialogModaleText", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDeleteSuccessDialogEnabled", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDeleteSuccessDialogModaleText", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDeleteWarningDialogEnabled", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDeleteWarningDialogModaleText", Value = "1" },
                        new { Group = "general", Key = "IxdalinSupergraphic", Value = "1" },
                        new { Group = "general", Key = "IxdalinLogo", Value = "1" },
                        new { Group = "general", Key = "RetentionPeriodDays", Value = "365" },
                        new { Group = "general", Key = "DefaultDocumentExpPeriodDays", Value = "365" },
                        new { Group = "general", Key = "DefaultDocumentWarningPeriodDays", Value = "30" },
                        new { Group = "general", Key = "BuildingCapacity", Value = "100" },
                        new { Group = "general", Key = "DocumentUploadMode", Value = "1" },
                        new { Group = "general", Key = "ar-EG", Value = "{\"value\": \"0\", \"name\": \"Arabic (Egypt)\", " +
                            "\"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}" },
                        new { Group = "general", Key = "de-DE", Value = "{\"value\": \"1\", \"name\": \"German (Germany)\", " +
                            "\"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                        new { Group = "general", Key = "en-US", Value = "{\"value\":\"1\", \"name\":\"English (United States)\"," +
                            "\"templates\": {\"dateTemplate\":\"MM/dd/yyyy\",\"timeTemplate\":\"hh:mm a\"}}" },
                        new { Group = "general", Key = "es-AR", Value = "{\"value\": \"0\", \"name\": \"Spanish (Argentina)\", " +
                            "\"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}" },
                        new { Group = "general", Key = "fr-FR", Value = "{\"value\": \"0\", \"name\": \"French (France)\", " +
                            "\"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}" },
                        new { Group = "general", Key = "hu-HU", Value = "{\"value\": \"0\", \"name\": \"Hungarian (Hungary)\", " +
                            "\"templates\": {\"dateTemplate\": \"yyyy. MM. dd.\", \"timeTemplate\": \"HH:mm\"}}" },
                        new { Group = "general", Key = "ja-JP", Value = "{\"value\": \"0\", \"name\": \"Japanese (Japan)\", " +
                            "\"templates\": {\"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}" },
                        new { Group = "general", Key = "nl-NL", Value = "{\"value\": \"0\", \"name\": \"Dutch (Netherlands)\", " +
                            "\"templates\": {\"dateTemplate\": \"dd-MM-yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                        new { Group = "general", Key = "pl-PL", Value = "{\"value\": \"0\", \"name\": \"Polish (Poland)\", " +
                            "\"templates\": {\"dateTemplate\": \"yyyy-MM-dd\", \"timeTemplate\": \"HH:mm\"}}" },
                        new { Group = "general", Key = "pt-BR", Value = "{\"value\": \"0\", \"name\": \"Portuguese (Brazil)\", " +
                            "\"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                        new { Group = "general", Key = "ro-RO", Value = "{\"value\": \"0\", \"name\": \"Romanian (Romania)\", " +
                            "\"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                        new { Group = "general", Key = "ru-RU", Value = "{\"value\": \"0\", \"name\": \"Russian (Russia)\", " +
                            "\"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                        new { Group = "general", Key = "tr-TR", Value = "{\"value\": \"0\", \"name\": \"Turkish (Turkey)\", " +
                            "\"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" },
                        new { Group = "general", Key = "zh-CN", Value = "{\"value\": \"0\", \"name\": \"Chinese (Simplified, China)\", " +
                            "\"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}" },
                        new { Group = "general", Key = "zh-TW", Value = "{\"value\": \"0\", \"name\": \"Chinese (Traditional, Taiwan)\", " +
                            "\"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}" },
                        new { Group = "general", Key = "SmtpServer", Value = "1", AdditionalValue = "" },
                        new { Group = "general", Key = "SmtpPort", Value = "1", AdditionalValue = "465" },
                        new { Group = "general", Key = "SmtpSecureConnectionType", Value = "2" },
                        new { Group = "general", Key = "SmtpUsername", Value = "" },
                        new { Group = "general", Key = "SmtpSender", Value = "" },
                        new { Group = "general", Key = "SmtpPassword" },
                        new { Group = "general", Key = "EmailTemplateOptions", Value = "" },
                        new { Group = "general", Key = "EmailTemplateSubject", Value = "1", AdditionalValue = "" },
                        new { Group = "general", Key = "EmailTemplateCarbonCopy", Value = "" },
                        new { Group = "general", Key = "EmailTemplateBindCarbonCopy", Value = "" },
                        new { Group = "receptionist", Key = "PersonalDataPhoto", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataUploadPhoto", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataCapturePhoto", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataIdentityDocumentArea", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataIdentityDocumentAreaHeader", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataScanDocument", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDocument", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDocumentNumber", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataNationality", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDateOfIssue", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDateOfExpiry", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataGeneralInformationArea", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataGeneralInformationAreaHeader", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataTitle", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataGender", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataVisitorId", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataFirstName", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataLastName", Value = "1", AdditionalValue = "1" },
                        new { Group = "receptionist", Key = "PersonalDataPatronymic", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataCompany", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDateOfBirth", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataLicensePlateNumber", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataStreetAndNumber", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataZipCode", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataCity", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataCountry", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataPhoneNumber", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataEmail", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataNotes", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDocumentArea", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataDocumentAreaHeader", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataNdaSigned", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataOtherDocsSigned", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataTermsOfUseSigned", Value = "1" },
                        new { Group = "receptionist", Key = "PersonalDataVisitorPassArea", Value = "0" },
                        new { Group = "receptionist", Key = "VisitCurrentVisitArea", Value = "1" },
                        new { Group = "receptionist", Key = "VisitCurrentVisitAreaHeader", Value = "1" },
                        new { Group = "receptionist", Key = "VisitAccessProfile", Value = "1", AdditionalValue = "1" },
                        new { Group = "receptionist", Key = "VisitHost", Value = "1" },
                        new { Group = "receptionist", Key = "VisitExpectedArrival", Value = "1" },
                        new { Group = "receptionist", Key = "VisitExpectedDeparture", Value = "1" },
                        new { Group = "receptionist", Key = "VisitNotedArrival", Value = "0" },
                        new { Group = "receptionist", Key = "VisitNotedDeparture", Value = "0" },
                        new { Group = "receptionist", Key = "VisitLocation", Value = "1" },
                        new { Group = "receptionist", Key = "VisitBaggage", Value = "1" },
                        new { Group = "receptionist", Key = "VisitReason", Value = "1" },
                        new { Group = "receptionist", Key = "VisitExtendedDoorOpeningTimes", Value = "1" },
                        new { Group = "receptionist", Key = "VisitAttendant", Value = "1" },
                        new { Group = "receptionist", Key = "VisitArrival", Value = "1" },
                        new { Group = "receptionist", Key = "VisitDeparture", Value = "1" },
                        new { Group = "receptionist", Key = "VisitNotes", Value = "1" },
                        new { Group = "receptionist", Key = "VisitVisitorCardsArea", Value = "1" },
                        new { Group = "receptionist", Key = "VisitVisitorCardsAreaHeader", Value = "1" },
                        new { Group = "receptionist", Key = "VisitCheckInWithoutCard", Value = "0" },
                        new { Group = "receptionist", Key = "VisitShowAllVisits", Value = "1" },
                        new { Group = "receptionist", Key = "VisitShowListedCards", Value = "1" },
                        new { Group = "receptionist", Key = "VisitSentEmailToVisitor", Value = "1" },
                        new { Group = "host", Key = "PersonalDataPhoto", Value = "1" },
                        new { Group = "host", Key = "PersonalDataUploadPhoto", Value = "1" },
                        new { Group = "host", Key = "PersonalDataCapturePhoto", Value = "0" },
                        new { Group = "host", Key = "PersonalDataIdentityDocumentArea", Value = "1" },
                        new { Group = "host", Key = "PersonalDataIdentityDocumentAreaHeader", Value = "1" },
                        new { Group = "host", Key = "PersonalDataScanDocument", Value = "0" },
                        new { Group = "host", Key = "PersonalDataDocument", Value = "1" },
                        new { Group = "host", Key = "PersonalDataDocumentNumber", Value = "1" },
                        new { Group = "host", Key = "PersonalDataNationality", Value = "1" },
                        new { Group = "host", Key = "PersonalDataDateOfIssue", Value = "1" },
                        new { Group = "host", Key = "PersonalDataDateOfExpiry", Value = "1" },
                        new { Group = "host", Key = "PersonalDataGeneralInformationArea", Value = "1" },
                        new { Group = "host", Key = "PersonalDataGeneralInformationAreaHeader", Value = "1" },
                        new { Group = "host", Key = "PersonalDataTitle", Value = "1" },
                        new { Group = "host", Key = "PersonalDataGender", Value = "1" },
                        new { Group = "host", Key = "PersonalDataVisitorId", Value = "1" },
                        new { Group = "host", Key = "PersonalDataFirstName", Value = "1" },
                        new { Group = "host", Key = "PersonalDataLastName", Value = "1", AdditionalValue = "1" },
                        new { Group = "host", Key = "PersonalDataPatronymic", Value = "1" },
                        new { Group = "host", Key = "PersonalDataCompany", Value = "1" },
                        new { Group = "host", Key = "PersonalDataDateOfBirth", Value = "1" },
                        new { Group = "host", Key = "PersonalDataLicensePlateNumber", Value = "1" },
                        new { Group = "host", Key = "PersonalDataStreetAndNumber", Value = "1" },
                        new { Group = "host", Key = "PersonalDataZipCode", Value = "1" },
                        new { Group = "host", Key = "PersonalDataCity", Value = "1" },
                        new { Group = "host", Key = "PersonalDataCountry", Value = "1" },
                        new { Group = "host", Key = "PersonalDataPhoneNumber", Value = "1" },
                        new { Group = "host", Key = "PersonalDataEmail", Value = "1" },
                        new { Group = "host", Key = "PersonalDataNotes", Value = "1" },
                        new { Group = "host", Key = "PersonalDataDocumentArea", Value = "0" },
                        new { Group = "host", Key = "PersonalDataDocumentAreaHeader", Value = "0" },
                        new { Group = "host", Key = "PersonalDataNdaSigned", Value = "0" },
                        new { Group = "host", Key = "PersonalDataOtherDocsSigned", Value = "0" },
                        new { Group = "host", Key = "PersonalDataTermsOfUseSigned", Value = "0" },
                        new { Group = "host", Key = "VisitCurrentVisitArea", Value = "1" },
                        new { Group = "host", Key = "VisitCurrentVisitAreaHeader", Value = "1" },
                        new { Group = "host", Key = "VisitAccessProfile", Value = "1", AdditionalValue = "1" },
                        new { Group = "host", Key = "VisitHost", Value = "1" },
                        new { Group = "host", Key = "VisitExpectedArrival", Value = "1" },
                        new { Group = "host", Key = "VisitExpectedDeparture", Value = "1" },
                        new { Group = "host", Key = "VisitNotedArrival", Value = "0" },
                        new { Group = "host", Key = "VisitNotedDeparture", Value = "0" },
                        new { Group = "host", Key = "VisitLocation", Value = "1" },
                        new { Group = "host", Key = "VisitBaggage", Value = "1" },
                        new { Group = "host", Key = "VisitReason", Value = "1" },
                        new { Group = "host", Key = "VisitExtendedDoorOpeningTimes", Value = "1" },
                        new { Group = "host", Key = "HostDashboard", Value = "1" },
                        new { Group = "host", Key = "HostPreRegistrationWithVisitorId", Value = "1" },
                        new { Group = "host", Key = "HostPreRegistrationWithoutVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthDialogEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthQuestion", Value = "1" },
                        new { Group = "visitor", Key = "VisitorAdvAuthNoteTitle", Value = "0" },
                        new { Group = "visitor", Key = "VisitorAdvAuthNoteHelpText", Value = "0" },
                        new { Group = "visitor", Key = "VisitorScanOptionEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorScanOptionTitle", Value = "1" },
                        new { Group = "visitor", Key = "VisitorScanOptionScanBtnHelpText", Value = "1" },
                        new { Group = "visitor", Key = "VisitorScanOptionManualEnterHelpText", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInCounterEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInCounterInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInHeader", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInSelfEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCheckInSelfInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeCallout", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeBadgeReception", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeGoodDay", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyeInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbye", Value = "1" },
                        new { Group = "visitor", Key = "VisitorGoodbyePrintoutReception", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionAdvAuthCallout", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionAdvAuthEnabled", Value = "1", AdditionalValue = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionAdvAuthInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionBlacklistEnabled", Value = "1", AdditionalValue = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionBlacklistCallout", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionBlacklistInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionVisitorEnabled", Value = "1", AdditionalValue = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionCheckInCallout", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionCheckInInfo", Value = "1" },
                        new { Group = "visitor", Key = "VisitorReceptionEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCapturePhotoEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCapturePhotoHeader", Value = "1" },
                        new { Group = "visitor", Key = "VisitorCapturePhotoNextButtonHover", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataCapturePhoto", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDADialogEnabled", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAHeaderHelp", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAHeader", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDANextButtonHover", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDANoteHelpText", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDANoteTitle", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDASigningHeaderHelp", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAHeaderLink", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDASignature", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNDAUseSignaturePad", Value = "1" },
                        new { Group = "visitor", Key = "VisitorRegistrationWithVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "VisitorRegistrationWithoutVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "VisitorWelcome", Value = "1" },
                        new { Group = "visitor", Key = "VisitorEnterYourVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "VisitorNeedHelp", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataIdentityDocumentArea", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataIdentityDocumentAreaHeader", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataScanDocument", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDocument", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDocumentNumber", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataAcceptTermsOfUse", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataNationality", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDateOfIssue", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDateOfExpiry", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataGeneralInformationArea", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataGeneralInformationAreaHeader", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataTitle", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataGender", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataVisitorId", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataFirstName", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataLastName", Value = "1", AdditionalValue = "1" },
                        new { Group = "visitor", Key = "PersonalDataPatronymic", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataCompany", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDateOfBirth", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataLicensePlateNumber", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataStreetAndNumber", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataZipCode", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataCity", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataCountry", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataContactInformationArea", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataContactInformationAreaHeader", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataPhoneNumber", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataEmail", Value = "1" },
                        new { Group = "visitor", Key = "VisitCurrentVisitArea", Value = "1" },
                        new { Group = "visitor", Key = "VisitCurrentVisitAreaHeader", Value = "1" },
                        new { Group = "visitor", Key = "VisitReason", Value = "1" },
                        new { Group = "visitor", Key = "VisitBaggage", Value = "1" },
                        new { Group = "visitor", Key = "VisitExpectedDeparture", Value = "1" },
                        new { Group = "visitor", Key = "VisitAccessProfile", Value = "1" },
                        new { Group = "visitor", Key = "PersonalDataDocumentArea", Value = "1" },
                        new { Group = "visitor", Key = "VisitVisitorHost", Value = "0" },
                        new { Group = "general", Key = "Yptokey_BackendConnectionEnabled", Value = "0" },
                        new { Group = "general", Key = "Yptokey_Account", Value = "1", AdditionalValue = "" },
                        new { Group = "general", Key = "Yptokey_Password", Value = "1", AdditionalValue = "" },
                        new { Group = "general", Key = "Yptokey_ServerPassword", Value = "1", AdditionalValue = "" },
                        new { Group = "general", Key = "Yptokey_SDKbackend", Value = "1", AdditionalValue = "" },
                        new { Group = "general", Key = "Yptokey_CompanyName", Value = "1", AdditionalValue = "" },
                        new { Group = "general", Key = "Yptokey_RegServerAddress", Value = "1", AdditionalValue = "" },
                        new { Group = "general", Key = "Yptokey_DelegatorAddress", Value = "1", AdditionalValue = "" },
                        new { Group = "general", Key = "Yptokey_OrgSmartContractAddress", Value = "1", AdditionalValue = "" },
                        new { Group = "general", Key = "Ixdalin_BackendUrl", Value = "1", AdditionalValue = "" },
                        new { Group = "general", Key = "Ixdalin_BackendConnectionEnabled", Value = "0" },
                        new { Group = "general", Key = "MA_Ixdalin_Installer_companyName", Value = "1" },
                        new { Group = "general", Key = "MA_Ixdalin_Installer_firstName", Value = "1" },
                        new { Group = "general", Key = "MA_Ixdalin_Installer_lastName", Value = "1" },
                        new { Group = "general", Key = "MA_Ixdalin_Installer_email", Value = "1" },
                        new { Group = "general", Key = "MA_Ixdalin_Installer_phoneNumber", Value = "1" },
                        new { Group = "general", Key = "MA_Ixdalin_Installer_notes", Value = "1" },
                        new { Group = "general", Key = "MA_Yptokey_Installer_companyName", Value = "1" },
                        new { Group = "general", Key = "MA_Yptokey_Installer_firstName", Value = "1" },
                        new { Group = "general", Key = "MA_Yptokey_Installer_lastName", Value = "1" },
                        new { Group = "general", Key = "MA_Yptokey_Installer_email", Value = "1" },
                        new { Group = "general", Key = "MA_Yptokey_Installer_phoneNumber", Value = "1" },
                        new { Group = "general", Key = "MA_Yptokey_Installer_notes", Value = "1" });
            });

            // Stores per-language text for a group and key. Its key adds Language to the pair used
            // by ConfigurationSystem. The model declares no relationship between the two tables
            // and no seed rows for this one.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
            {
                b.Property<string>("Group")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                b.Property<string>("Key")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                // Language is capped at 50 characters because it is part of the primary key.
                b.Property<string>("Language")
                    .HasColumnType("nvarchar(50)")
                    .HasMaxLength(50);

                // IsEnabled is a required bit. A row added through EF without setting it is stored
                // as false, the CLR default.
                b.Property<bool>("IsEnabled")
                    .HasColumnType("bit");

                // Value holds the text itself, unbounded and nullable.
                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                // The three-part key allows one row per group, key and language. Supporting
                // another language means adding rows, not columns. A second row for the same three
                // values is rejected.
                b.HasKey("Group", "Key", "Language");

                // Text rows live in ConfigurationSystemTexts, separate from the
                // ConfigurationSystems settings table.
                b.ToTable("ConfigurationSystemTexts");
            });

            // Email templates, one seeded per EmailTemplateTypeID. Each may point to an attached
            // File through an optional link.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
            {
                b.Property<Guid>("EmailTemplateID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // BindCarbonCopy and CarbonCopy are unbounded nullable strings. No list format is
                // imposed by the model.
                b.Property<string>("BindCarbonCopy")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("CarbonCopy")
                    .HasColumnType("nvarchar(max)");

                // EmailTemplateTypeID is a required int. The seed uses 0, 1 and 2, but no unique
                // index is declared, so the database would accept a second template with the same
                // type.
                b.Property<int>("EmailTemplateTypeID")
                    .HasColumnType("int");

                // FileID is nullable, so a template can exist without a file. The relationship
                // itself is declared in the EmailTemplate block further down.
                b.Property<Guid?>("FileID")
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("Subject")
                    .HasColumnType("nvarchar(max)");

                b.HasKey("EmailTemplateID");

                // This index on the foreign-key column serves lookups and the foreign-key checks
                // made when a referenced File row is deleted.
                b.HasIndex("FileID");

                b.ToTable("EmailTemplates");

                // HasData requires explicit key values even for keys generated on add, so each
                // template carries a fixed Guid. If one of these Guids changed, the next model
                // comparison would delete the old row and insert a new one instead of updating it.
                // Only the type and subject are seeded; the other columns start as null.
                b.HasData(
                        new { EmailTemplateID = new Guid("972b28c7-e7a4-4500-9667-c24f6a808123"), EmailTemplateTypeID = 0, Subject = "Mobile Access invitation" },
                        new { EmailTemplateID = new Guid("415dcd07-5419-4f83-a8a3-60820f6c9d89"), EmailTemplateTypeID = 1, Subject = "Setup Access invitation" },
                        new { EmailTemplateID = new Guid("a7e36c8d-df18-4d4b-b06b-6dd04342df37"), EmailTemplateTypeID = 2, Subject = "Visit invitation" });
            });

            // Stores binary content with metadata. File rows are referenced from email templates,
            // visit-card badges, visitor photos, and visitor files both as the file and as the
            // signature.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
            {
                b.Property<Guid>("FileID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // Comment, ContentType and OriginalName are free-form nullable strings. Nothing
                // checks ContentType against FileValue.
                b.Property<string>("Comment")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("ContentType")
                    .HasColumnType("nvarchar(max)");

                // Both dates are nullable datetimeoffset, so the offset recorded at write time is
                // kept along with the instant.
                b.Property<DateTimeOffset?>("CreationDate")
                    .HasColumnType("datetimeoffset");

                b.Property<DateTimeOffset?>("ExpirationDate")
                    .HasColumnType("datetimeoffset");

                // FileValue keeps the whole content inside the row as varbinary(max), which holds
                // up to 2^31 − 1 bytes. Loading a File entity with default queries reads these
                // bytes as well.
                b.Property<byte[]>("FileValue")
                    .HasColumnType("varbinary(max)");

                // LegalDocumentID is an optional link. A file may belong to no legal document.
                b.Property<Guid?>("LegalDocumentID")
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("OriginalName")
                    .HasColumnType("nvarchar(max)");

                // Size is a required int, ranging up to 2,147,483,647. A row added without setting
                // it stores 0, and nothing in the model ties it to the length of FileValue.
                b.Property<int>("Size")
                    .HasColumnType("int");

                b.HasKey("FileID");

                // This index on the foreign-key column supports finding the files of a legal
                // document and the checks made when a LegalDocument row is deleted.
                b.HasIndex("LegalDocumentID");

                b.ToTable("Files");
            });

            // Versioned legal documents. Each row keeps its own content in FileValue, separate
            // from the Files table, and files can link back to it.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
            {
                b.Property<Guid>("LegalDocumentID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // CreationDate is required, unlike the nullable dates on File. A row added without
                // it stores the CLR default offset value.
                b.Property<DateTimeOffset>("CreationDate")
                    .HasColumnType("datetimeoffset");

                b.Property<byte[]>("FileValue")
                    .HasColumnType("varbinary(max)");

                // IsActiveVersion is a plain bit with no unique or filtered index. The database
                // therefore allows several rows with true for the same LegalDocumentTypeID.
                b.Property<bool>("IsActiveVersion")
                    .HasColumnType("bit");

                // LegalDocumentTypeID is a required int without a foreign key. Any int is
                // accepted.
                b.Property<int>("LegalDocumentTypeID")
                    .HasColumnType("int");

                b.Property<string>("Name")
                    .HasColumnType("nvarchar(max)");

                // VersionNumber is text, so ordering it in SQL is lexical: "10" sorts before "9".
                b.Property<string>("VersionNumber")
                    .HasColumnType("nvarchar(max)");

                b.HasKey("LegalDocumentID");

                b.ToTable("LegalDocuments");
            });

            // Has the same Group, Key, Value and AdditionalValue columns as ConfigurationSystem,
            // with PersonID added to the key. Each person can therefore hold their own row for any
            // group and key. No seed data or relationship is declared.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
            {
                b.Property<string>("Group")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                b.Property<string>("Key")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                // PersonID is capped at 120 characters like Group and Key, because it is part of
                // the composite key. As a key column it cannot be null.
                b.Property<string>("PersonID")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                b.Property<string>("AdditionalValue")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                // One row per group, key and person. A second row with the same three values is
                // rejected.
                b.HasKey("Group", "Key", "PersonID");

                b.ToTable("PreviewConfigurationSystems");
            });

            // The per-person counterpart of ConfigurationSystemText, keyed by group, key, language
            // and person.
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

                // PersonID is the fourth key column, capped at 120 characters.
                b.Property<string>("PersonID")
                    .HasColumnType("nvarchar(120)")
                    .HasMaxLength(120);

                // IsEnabled is a required bit, false when not set through EF.
                b.Property<bool>("IsEnabled")
                    .HasColumnType("bit");

                b.Property<string>("Value")
                    .HasColumnType("nvarchar(max)");

                // Four-part key: one text per group, key, language and person.
                b.HasKey("Group", "Key", "Language", "PersonID");

                b.ToTable("PreviewConfigurationSystemTexts");
            });

            // A bare store of binary values keyed by Guid. The model gives no meaning to its
            // contents.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Setting", b =>
            {
                b.Property<Guid>("SettingID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // Value is nullable varbinary(max). How the bytes are read is left to the code
                // that stores them.
                b.Property<byte[]>("Value")
                    .HasColumnType("varbinary(max)");

                b.HasKey("SettingID");

                b.ToTable("Settings");
            });

            // One row per visit by a visitor. It has a required link to Visitor, soft-delete
            // columns, approval and in/out status codes, and two composite indexes for listing and
            // retention queries.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
            {
                b.Property<Guid>("VisitID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // ACEAttendantPersonID and ACEHostPersonID are strings with no foreign key.
                // Nothing in the database checks that they match any row.
                b.Property<string>("ACEAttendantPersonID")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("ACEHostPersonID")
                    .HasColumnType("nvarchar(max)");

                // The required bool columns such as AdvancedAccessNeeded, ExtOpenTime and
                // HideVisitorHostIndication store false when not set through EF.
                b.Property<bool>("AdvancedAccessNeeded")
                    .HasColumnType("bit");

                // Arrival and Departure are nullable, so a visit can exist before either is
                // recorded. Both are included in the status index below.
                b.Property<DateTimeOffset?>("Arrival")
                    .HasColumnType("datetimeoffset");

                // AssignmentLastCardTime and AssignmentLastCardUserID are separate nullable
                // columns. The database does not require them to be set together.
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

                // BlacklistReason on the visit is separate from the column of the same name on
                // Visitor. Nothing keeps the two in sync.
                b.Property<string>("BlacklistReason")
                    .HasColumnType("nvarchar(max)");

                // CreationDate is required and is the last key column of the status index.
                b.Property<DateTimeOffset>("CreationDate")
                    .HasColumnType("datetimeoffset");

                b.Property<string>("CreatorUserID")
                    .HasColumnType("nvarchar(max)");

                // DeletedDate, DeletedUserID and the IsDelete flag record soft deletion. Both
                // composite indexes on this table lead with IsDelete, so queries that filter on
                // that flag first can seek on them.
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

                // ExpArrival and ExpDeparture are nullable and are included in the status index,
                // so listing expected times does not need a table lookup.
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

                // IsCheckInWithoutCard is a nullable bit, so it has three states: null, false and
                // true. Readers must decide how null is treated.
                b.Property<bool?>("IsCheckInWithoutCard")
                    .HasColumnType("bit");

                b.Property<bool>("IsDelete")
                    .HasColumnType("bit");

                // IsExemptBlacklist is also nullable, with the same three states. It sits
                // alongside ExemptBlacklistDate and ExemptBlacklistedByUserID, which are not
                // required to be set with it.
                b.Property<bool?>("IsExemptBlacklist")
                    .HasColumnType("bit");

                b.Property<bool>("IsSelfRegister")
                    .HasColumnType("bit");

                // Each status change has a time and a user column. Both pairs are nullable and
                // independent of each other.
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

                // NdaSigned and TermsOfUseSigned are required bits, each paired with a nullable
                // expiration date that may be empty even when the flag is true.
                b.Property<bool>("NdaSigned")
                    .HasColumnType("bit");

                b.Property<DateTimeOffset?>("NdaSignedExpirationDate")
                    .HasColumnType("datetimeoffset");

                b.Property<DateTimeOffset?>("NotedArrival")
                    .HasColumnType("datetimeoffset");

                b.Property<DateTimeOffset?>("NotedDeparture")
                    .HasColumnType("datetimeoffset");

                b.Property<string>("Notes")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("Reason")
                    .HasColumnType("nvarchar(max)");

                // StatusApproveID and StatusInOutID are required ints with no foreign key. Both
                // are key columns of the status index, so filtering on them together with IsDelete
                // can use it.
                b.Property<int>("StatusApproveID")
                    .HasColumnType("int");

                b.Property<int>("StatusInOutID")
                    .HasColumnType("int");

                b.Property<bool>("TermsOfUseSigned")
                    .HasColumnType("bit");

                b.Property<DateTimeOffset?>("TermsOfUseSignedExpirationDate")
                    .HasColumnType("datetimeoffset");

                // UpdateDate is required and is the last key column of the retention index.
                b.Property<DateTimeOffset>("UpdateDate")
                    .HasColumnType("datetimeoffset");

                b.Property<string>("VisitorClassID")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("VisitorClassName")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("VisitorHost")
                    .HasColumnType("nvarchar(max)");

                // VisitorID is the required foreign key to Visitor declared further down. It is
                // indexed on its own and inside both composite indexes.
                b.Property<Guid>("VisitorID")
                    .HasColumnType("uniqueidentifier");

                // WasAppliedRetentionPolicy is a required bit and the third key column of the
                // retention index.
                b.Property<bool>("WasAppliedRetentionPolicy")
                    .HasColumnType("bit");

                // WrongFillData is a required int, 0 when not set.
                b.Property<int>("WrongFillData")
                    .HasColumnType("int");

                b.HasKey("VisitID");

                // A single-column index on VisitorID serves the foreign key and queries for all
                // visits of one visitor.
                b.HasIndex("VisitorID");

                // Keys on IsDelete, StatusInOutID, StatusApproveID and CreationDate, in that
                // order. A query can seek on a leading prefix, such as IsDelete alone or IsDelete
                // with StatusInOutID, but one that filters only on CreationDate cannot seek. The
                // SqlServer:Include annotation stores the five listed columns in the index leaf
                // rows. A query that reads only those columns and the key columns is answered from
                // the index without fetching the table row.
                b.HasIndex("IsDelete", "StatusInOutID", "StatusApproveID", "CreationDate")
                    .HasAnnotation("SqlServer:Include", new[] { "ExpArrival", "ExpDeparture", "VisitorID", "Arrival", "Departure" });

                // A second composite index, leading with IsDelete and VisitorID, then
                // WasAppliedRetentionPolicy and UpdateDate. It serves queries that look for one
                // visitor's non-deleted visits by retention state and age.
                b.HasIndex("IsDelete", "VisitorID", "WasAppliedRetentionPolicy", "UpdateDate");

                b.ToTable("Visits");
            });

            // Links a Visit to a Card. One visit can have many cards and one card many visits. No
            // unique index on VisitID and CardID is declared, so the same pair may be recorded
            // more than once.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
            {
                b.Property<Guid>("VisitCardID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // BadgeID is an optional link to a File.
                b.Property<Guid?>("BadgeID")
                    .HasColumnType("uniqueidentifier");

                b.Property<Guid>("CardID")
                    .HasColumnType("uniqueidentifier");

                b.Property<DateTimeOffset>("CreationDate")
                    .HasColumnType("datetimeoffset");

                // IsActive is a required bit. Nothing in the database limits how many active rows
                // a visit or card may have.
                b.Property<bool>("IsActive")
                    .HasColumnType("bit");

                // Layout is an unbounded nullable string.
                b.Property<string>("Layout")
                    .HasColumnType("nvarchar(max)");

                b.Property<Guid>("VisitID")
                    .HasColumnType("uniqueidentifier");

                b.HasKey("VisitCardID");

                // Each foreign-key column gets its own index. This supports lookups from either
                // side and the cascade checks when a Card, Visit or File is deleted.
                b.HasIndex("BadgeID");

                b.HasIndex("CardID");

                b.HasIndex("VisitID");

                b.ToTable("VisitCards");
            });

            // A visitor's personal data, blacklist status and soft-delete flag. A visitor owns its
            // visits through the cascading relationship declared below.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
            {
                b.Property<Guid>("VisitorID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("ACELockoutID")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("ACEUpdateDate")
                    .HasColumnType("nvarchar(max)");

                // ACEVisitorID is nvarchar(450) rather than max because it is an index key column.
                // 450 characters at 2 bytes each is 900 bytes, the size EF uses by default for
                // indexed strings.
                b.Property<string>("ACEVisitorID")
                    .HasColumnType("nvarchar(450)");

                // ActiveVisitID is a nullable Guid with no relationship declared. The database
                // does not check that it names an existing Visit.
                b.Property<Guid?>("ActiveVisitID")
                    .HasColumnType("uniqueidentifier");

                // BlacklistDate, BlacklistReason and the two BlacklistedBy columns are nullable
                // companions of the required IsBlacklist bit. None of them is required when the
                // bit is true.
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

                // DateOfBirth and the two document dates use SQL Server datetime, not
                // datetimeoffset. They store no offset, have a narrower range than datetime2, and
                // round times to steps of about 3 milliseconds.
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

                // DocumentTypeID and GenderID are nullable ints with no foreign key, so null means
                // unset and any int is accepted.
                b.Property<int?>("DocumentTypeID")
                    .HasColumnType("int");

                b.Property<string>("Email")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("FirstName")
                    .HasColumnType("nvarchar(max)");

                b.Property<int?>("GenderID")
                    .HasColumnType("int");

                // IsBlacklist and IsDelete are required bits. IsDelete leads both name-lookup
                // indexes below.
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

                // PhotoID is an optional link to a File.
                b.Property<Guid?>("PhotoID")
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("StreetHouseNo")
                    .HasColumnType("nvarchar(max)");

                b.Property<string>("Title")
                    .HasColumnType("nvarchar(max)");

                // UniqueID is nvarchar(450) for the same reason as ACEVisitorID: it is an index
                // key column.
                b.Property<string>("UniqueID")
                    .HasColumnType("nvarchar(450)");

                b.Property<string>("ZipCode")
                    .HasColumnType("nvarchar(max)");

                b.HasKey("VisitorID");

                // This index on the foreign-key column supports finding visitors by photo and the
                // checks made when that File row is deleted.
                b.HasIndex("PhotoID");

                // Composite index on IsDelete then ACEVisitorID. It is not declared unique, so two
                // visitors may share an ACEVisitorID.
                b.HasIndex("IsDelete", "ACEVisitorID");

                // Composite index on IsDelete then UniqueID. It is not unique either, despite the
                // column name.
                b.HasIndex("IsDelete", "UniqueID");

                b.ToTable("Visitors");
            });

            // Attaches a File to both a visit and a visitor, with an optional second File as a
            // signature and an int type code.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
            {
                b.Property<Guid>("VisitorFileID")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier");

                // FileID, VisitID and VisitorID are required. SignatureID is optional.
                b.Property<Guid>("FileID")
                    .HasColumnType("uniqueidentifier");

                b.Property<Guid?>("SignatureID")
                    .HasColumnType("uniqueidentifier");

                b.Property<Guid>("VisitID")
                    .HasColumnType("uniqueidentifier");

                // VisitorFileTypeID is a required int with no foreign key.
                b.Property<int>("VisitorFileTypeID")
                    .HasColumnType("int");

                b.Property<Guid>("VisitorID")
                    .HasColumnType("uniqueidentifier");

                b.HasKey("VisitorFileID");

                // Each of the four link columns is indexed separately. This serves the foreign
                // keys and lookups by any one of them.
                b.HasIndex("FileID");

                b.HasIndex("SignatureID");

                b.HasIndex("VisitID");

                b.HasIndex("VisitorID");

                b.ToTable("VisitorFiles");
            });

            // These blocks name entity types already configured above. The builder adds the
            // relationships to those existing entries rather than creating new types, which also
            // means every target entity is defined before it is referenced. Here an EmailTemplate
            // optionally points to a File, and File declares no collection back to templates.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.EmailTemplate", b =>
            {
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                    .WithMany()
                    .HasForeignKey("FileID");
            });

            // A File optionally belongs to a LegalDocument, with no navigation back from
            // LegalDocument.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
            {
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                    .WithMany()
                    .HasForeignKey("LegalDocumentID");
            });

            // The Visit link to Visitor is required and cascades. Deleting a Visitor row deletes
            // its Visits, and through them their VisitCards and VisitorFiles. Setting IsDelete is
            // only an update, so it triggers none of this.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
            {
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                    .WithMany("Visits")
                    .HasForeignKey("VisitorID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            // A VisitCard has three links: an optional badge File, a required Card and a required
            // Visit.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
            {
                // The badge link is optional and declares no delete behaviour here.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                    .WithMany()
                    .HasForeignKey("BadgeID");

                // Required and cascading: deleting a Card deletes every VisitCard that references
                // it, exposed on Card as VisitCards.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                    .WithMany("VisitCards")
                    .HasForeignKey("CardID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Required and cascading: deleting a Visit deletes its VisitCards, exposed on
                // Visit as VisitCards.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                    .WithMany("VisitCards")
                    .HasForeignKey("VisitID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            // A Visitor optionally points to a File as its photo. File declares no collection back
            // to visitors.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
            {
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                    .WithMany()
                    .HasForeignKey("PhotoID");
            });

            // A VisitorFile has four links: its file, an optional signature file, its visit and
            // its visitor.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
            {
                // Required and cascading: deleting a File deletes the VisitorFile rows that use it
                // as their file. These are exposed on File as VisitorFiles.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                    .WithMany("VisitorFiles")
                    .HasForeignKey("FileID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // The signature link is optional and declares no delete behaviour here. It has no
                // collection on File, so it is not included in File.VisitorFiles.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                    .WithMany()
                    .HasForeignKey("SignatureID");

                // Required and cascading, but with no navigation back from Visit. A visit's files
                // are reached through VisitorFile.VisitID, not through a collection on Visit.
                b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                    .WithMany()
                    .HasForeignKey("VisitID")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Required and cascading: deleting a Visitor deletes its VisitorFile rows, exposed
                // on Visitor as VisitorFiles, as well as the rows reached through its visits.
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
