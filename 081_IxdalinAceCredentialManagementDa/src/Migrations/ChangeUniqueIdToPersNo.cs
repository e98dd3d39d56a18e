/*
 * Renames the Persons column UniqueID to PersNo and replaces the matching configuration row. Up
 * renames the column and its composite index, deletes the (operator, PersonUniqueId) row of
 * ConfigurationSystems, sets two other stored values and inserts (operator, PersonPersNo). Down
 * runs the same steps backwards with the old names and null values. BuildTargetModel records the
 * entity model as it stands once Up has run. EF Core passes that model to its SQL generator as
 * this migration's target model, so the column types it declares are the ones the InsertData and
 * UpdateData values are written against.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to CMContext, so the migration tools apply it
    /// only for that context. The id in the Migration attribute sets its place among that context's
    /// migrations, because EF Core sorts migrations by id. EF Core also records each applied id in
    /// its history table. Changing the id after the migration has been applied somewhere makes EF
    /// Core treat it as a new migration that has not been applied.
    /// </summary>
    [DbContext(typeof(CMContext))]
    [Migration("20220919114543_ChangeUniqueIdToPersNo")]
    public class ChangeUniqueIdToPersNo : Migration
    {
        /// <summary>
        /// Each call below adds one operation, and EF Core runs them in this order when the
        /// migration is applied. If any step throws, the migration ends and its id is not written
        /// to the history table. Together the steps bring the schema and the seeded rows to the
        /// state that BuildTargetModel describes.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ConfigurationSystems has the composite primary key (Group, Key), so both values are
            // needed to address one row. The replacement row, keyed PersonPersNo, is inserted at
            // the end of Up. Down re-creates this row with fixed values, so anything stored in it
            // before Up ran is not kept across an Up followed by a Down.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "operator", "PersonUniqueId" });

            // RenameColumn renames in place (on SQL Server through sp_rename). Every existing
            // person keeps its value and the column's nvarchar(450) type, which BuildTargetModel
            // shows for PersNo. Dropping the column and adding a new one would lose the stored
            // values.
            migrationBuilder.RenameColumn(
                name: "UniqueID",
                table: "Persons",
                newName: "PersNo");

            // Renaming a column leaves the name of its index unchanged, so the (IsDelete,
            // UniqueID) index is renamed in a separate step. The new name is the one EF Core
            // derives for HasIndex("IsDelete", "PersNo") in the target model: IX_, the table name,
            // then the columns joined by underscores. Without this step, later migrations that
            // drop or alter the index by that derived name would not find it.
            migrationBuilder.RenameIndex(
                name: "IX_Persons_IsDelete_UniqueID",
                table: "Persons",
                newName: "IX_Persons_IsDelete_PersNo");

            // Overwrites the Value column of the (general, SmtpPassword) row with the literal
            // given here, whatever value the row holds when the migration runs, not only a seeded
            // one. The SmtpPassword seed row in BuildTargetModel carries the same Value, so the
            // database matches the recorded model after Up. Down writes null back.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "SmtpPassword" },
                column: "Value",
                value: "");

            // Sets only the AdditionalValue of the (operator, PersonClass) row and leaves its
            // Value as it is. This matches the seed row, which lists both AdditionalValue and
            // Value as "1". Like every UpdateData here, it replaces what the row holds at that
            // moment.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "operator", "PersonClass" },
                column: "AdditionalValue",
                value: "1");

            // Adds the replacement row with Value "1" and a null AdditionalValue, the same shape
            // as the row deleted at the start of Up. (Group, Key) is the primary key, so the
            // insert fails with a key violation if a row keyed (operator, PersonPersNo) already
            // exists, for example one added by hand before the migration runs.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "operator", "PersonPersNo", (object)null, "1" });
        }

        /// <summary>
        /// Undoes Up one step at a time, in the mirrored order, and restores the UniqueID names.
        /// Up's UpdateData calls overwrote whatever was stored, so Down cannot bring back values
        /// from before Up. It writes null into SmtpPassword's Value and PersonClass's
        /// AdditionalValue regardless of their earlier contents.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Deletes the row that Up inserted, together with any values saved in it since Up ran.
            // The old PersonUniqueId row is re-created at the end of Down.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "operator", "PersonPersNo" });

            // Renames PersNo back to UniqueID in place, keeping every stored value and the column
            // type, so the schema matches its state before Up again.
            migrationBuilder.RenameColumn(
                name: "PersNo",
                table: "Persons",
                newName: "UniqueID");

            // Renaming the column back does not rename the index on it, so the index is given back
            // the name derived from the UniqueID column.
            migrationBuilder.RenameIndex(
                name: "IX_Persons_IsDelete_PersNo",
                table: "Persons",
                newName: "IX_Persons_IsDelete_UniqueID");

            // Writes null into Value of (general, SmtpPassword), whatever value is stored there
            // when Down runs.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "SmtpPassword" },
                column: "Value",
                value: null);

            // Clears AdditionalValue of (operator, PersonClass) back to null. The row's Value is
            // not touched.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "operator", "PersonClass" },
                column: "AdditionalValue",
                value: null);

            // Re-creates the (operator, PersonUniqueId) row with fixed values, Value "1" and a
            // null AdditionalValue, as the counterpart of the delete at the start of Up.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "operator", "PersonUniqueId", (object)null, "1" });
        }

        /// <summary>
        /// Lists every table of CMContext as it stands after Up: column types, lengths, keys,
        /// indexes, seed rows and relationships. The code is not executed against the database, so
        /// editing it creates no schema change. It does change the types EF Core uses when it
        /// writes this migration's data operations as SQL. Entities are declared first, and their
        /// relationships are configured in a second pass further down.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "6.0.8")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Makes identity columns the default value-generation strategy for integer keys. Every
            // key in this model is a Guid or a string, so the setting applies to none of the keys
            // declared below.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Card has a Guid key and nvarchar(max) text columns. It declares no foreign keys of
            // its own. PersonCard rows point to it, and its collection navigation PersonCards is
            // declared near the end of the method.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key lets EF Core supply the key on insert
                    // while the entity still holds Guid.Empty. With SQL Server the value is
                    // created on the client, so the column needs no database default.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // nvarchar(max) columns such as this one can hold up to 2^31 − 1 bytes, but
                    // they cannot be key columns of an index. For that reason the indexed strings
                    // in this model, such as PersNo and ACEPersonID, use nvarchar(450) instead.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA2")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA3")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA4")
                        .HasColumnType("nvarchar(max)");

                    // CardTypeID is a non-nullable int, so a Card saved without setting it stores
                    // 0 rather than null.
                    b.Property<int>("CardTypeID")
                        .HasColumnType("int");

                    b.Property<string>("MobileEmail")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("MobileInvite")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // CardID alone is the primary key. PersonCard.CardID refers to it, with
                    // cascade delete configured further down.
                    b.HasKey("CardID");

                    // Passing a null schema puts the table in the connection's default schema. The
                    // same holds for every ToTable call in this model.
                    b.ToTable("Cards", (string)null);
                });

            // ConfigurationSystem is a key-value store with one row per (Group, Key) pair and two
            // free-text value columns. Its seed rows follow the key declaration.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Both key parts are capped at 120 characters so the composite primary key
                    // stays within SQL Server's 900-byte index key limit. nvarchar uses 2 bytes
                    // per character, so 120 + 120 characters come to 480 bytes.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // AdditionalValue is a nullable nvarchar(max). Seed rows that do not list it
                    // store null there.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value is also unbounded and nullable. Several seed rows set it to the string
                    // "365", "30" or "100", which are stored as text, not as numbers.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The composite key is (Group, Key), in this order. The UpdateData and
                    // DeleteData calls in Up and Down address rows by exactly these two columns.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems", (string)null);

                    // These seed rows are the state that the data operations in Up produce:
                    // PersonPersNo is present, PersonUniqueId is absent, PersonClass has
                    // AdditionalValue "1", and SmtpPassword has its Value set. Each row needs a
                    // distinct (Group, Key) pair, and a property left out of an anonymous object
                    // is stored as null. The rows keyed by culture names hold a JSON object as
                    // plain text, with a value field, a display name and date and time format
                    // patterns. The database does not parse this JSON, and the differences in
                    // spacing between rows do not change the parsed result.
                    b.HasData(
                        new
                        {
                            Group = "operator",
                            Key = "CanAssignmentCard",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingCalloutText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingBlacklistedBy",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingCanRemove",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingReasonEnabled",
                            AdditionalValue = "1",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingReasonDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingReasonDialogHintText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingReasonDialogLableText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingReasonDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingReasonDialogTextField",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingSuccessDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingSuccessDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingWarningDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "BlacklistingWarningDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonDeleteSuccessDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonDeleteSuccessDialogModaleText",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonDeleteWarningDialogEnabled",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonDeleteWarningDialogModaleText",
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
                            Value = "{\"value\": \"0\", \"name\": \"Spanish (Argentina)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },
                        new
                        {
                            Group = "general",
                            Key = "fr-FR",
                            Value = "{\"value\": \"0\", \"name\": \"French (France)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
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
                            Value = "{\"value\": \"0\", \"name\": \"Japanese (Japan)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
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
                            Key = "ro-RO",
                            Value = "{\"value\": \"0\", \"name\": \"Romanian (Romania)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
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
                            Group = "operator",
                            Key = "PersonEmail",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonDepartment",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonPosition",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonCompany",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonPersNo",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonOfficeAssistant",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonManager",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonUploadPhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonDateOfBirth",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonGender",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonTitle",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonLicensePlateNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonPhoneNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonCountry",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonCity",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonStreetAndNumber",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonZipCode",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonPatronymic",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonFirstName",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonLastName",
                            AdditionalValue = "1",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonClass",
                            AdditionalValue = "1",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonNotes",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonGeneralInformationArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonGeneralInformationAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonCompanyDetailsArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonCompanyDetailsAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonPhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonCapturePhoto",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonCardsArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonCardsAreaHeader",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonAuthFrom",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonAuthUntil",
                            Value = "1"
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

            // ConfigurationSystemText holds per-language text keyed by (Group, Key, Language). The
            // key needs at most (120 + 120 + 50) × 2 = 580 bytes. No relationship to
            // ConfigurationSystems is declared, so the database does not require a matching
            // (Group, Key) row there.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Language is capped at 50 characters because it is part of the primary key. A
                    // longer value is rejected when it is written.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // IsEnabled maps to bit and is not nullable, so every row stores either true
                    // or false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts", (string)null);
                });

            // EmailTemplate can point to one File through the nullable FileID. The relationship is
            // configured in the second pass below. EF Core indexes foreign key columns by
            // convention, which is where the FileID index comes from.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    b.Property<Guid>("EmailTemplateID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("BindCarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    // EmailTemplateTypeID is a plain int with no lookup table in this model. The
                    // two seed rows use the values 0 and 1.
                    b.Property<int>("EmailTemplateTypeID")
                        .HasColumnType("int");

                    // FileID is nullable, which makes the File relationship optional. A template
                    // without an attachment stores null here.
                    b.Property<Guid?>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Subject")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("EmailTemplateID");

                    b.HasIndex("FileID");

                    b.ToTable("EmailTemplates", (string)null);

                    // Seed rows must give explicit key values, even for keys marked
                    // ValueGeneratedOnAdd, so these rows carry fixed Guids. If one of these Guids
                    // is changed in a later model, EF Core sees a deleted row and a new row, not
                    // an update. FileID, BindCarbonCopy and CarbonCopy are left out of both rows,
                    // so they store null.
                    b.HasData(
                        new
                        {
                            EmailTemplateID = new Guid("dc1bbf4e-57c6-4913-9df1-344579a37a2a"),
                            EmailTemplateTypeID = 0,
                            Subject = "Invite cardholder"
                        },
                        new
                        {
                            EmailTemplateID = new Guid("f55a0f2d-30cf-4946-8ddd-2894519979bd"),
                            EmailTemplateTypeID = 1,
                            Subject = "Invite installer"
                        });
                });

            // File stores its bytes in FileValue and can point to a LegalDocument. Persons,
            // EmailTemplates and PersonCards can all point to a File.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate are nullable datetimeoffset columns. Each
                    // keeps the UTC offset it was written with, and either one may be missing.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // varbinary(max) holds at most 2^31 − 1 = 2,147,483,647 bytes per row.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a 32-bit int, so its upper bound is 2,147,483,647. That is the same
                    // figure as the largest possible FileValue in bytes.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    // EF Core creates this index by convention on the LegalDocumentID foreign key
                    // column.
                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files", (string)null);
                });

            // LegalDocument stores a document's bytes with a type number, a version string and an
            // IsActiveVersion flag. The model declares no unique index over LegalDocumentTypeID or
            // IsActiveVersion, so the database does not limit how many rows of a type have the
            // flag set.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // CreationDate is not nullable here, unlike on File. Every row carries a
                    // value, and an entity saved without setting it stores
                    // default(DateTimeOffset).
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

                    // VersionNumber is free text, so sorting by this column is alphabetical. For
                    // example, "10" sorts before "9".
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments", (string)null);
                });

            // Person holds personal, company, blacklist and deletion details, identifiers starting
            // with ACE, and an optional photo File. PersNo, the column that Up renamed, is
            // declared here together with the index that Up renamed.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Person", b =>
                {
                    b.Property<Guid>("PersonID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACECompanyID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    // ACEPersonID uses nvarchar(450), not max, because it is a key column of an
                    // index. 450 characters × 2 bytes = 900 bytes, which keeps each value within
                    // SQL Server's index key limit.
                    b.Property<string>("ACEPersonID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("AssignmentLastCardTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("AssignmentLastCardUserID")
                        .HasColumnType("nvarchar(max)");

                    // AuthFrom and AuthUntil use datetime2, which accepts any DateTime from year 1
                    // onward. The datetime columns DateOfBirth and LastAccess further down do not.
                    b.Property<DateTime?>("AuthFrom")
                        .HasColumnType("datetime2");

                    b.Property<DateTime?>("AuthUntil")
                        .HasColumnType("datetime2");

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

                    // Person's CreationDate and UpdateDate are non-nullable datetimeoffset
                    // columns. A row cannot be saved with a missing value; an unset property is
                    // stored as default(DateTimeOffset).
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // DateOfBirth is a datetime column. Its range starts centuries after
                    // DateTime.MinValue, and it rounds times to steps of about 3.33 ms. Writing
                    // DateTime.MinValue here fails, whereas the datetime2 columns above accept it.
                    b.Property<DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

                    b.Property<DateTimeOffset?>("DeletedDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Department")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("FirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    // IsBlacklist and IsDelete are non-nullable bits, so every person has a
                    // definite value for each. IsDelete is also the leading column of both
                    // composite indexes below.
                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // LastAccess has the same datetime range and rounding limits as DateOfBirth.
                    b.Property<DateTime?>("LastAccess")
                        .HasColumnType("datetime");

                    b.Property<string>("LastName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Manager")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("OfficeAssistant")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Patronymic")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PersClassID")
                        .HasColumnType("nvarchar(max)");

                    // This is the column as renamed by Up, still nvarchar(450) so it can be a key
                    // column of the (IsDelete, PersNo) index. It is nullable and that index is not
                    // unique, so several persons may share one value or have none.
                    b.Property<string>("PersNo")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("PhoneMobile")
                        .HasColumnType("nvarchar(max)");

                    // PhotoID is nullable, so a person may have no photo. The relationship to File
                    // is configured in the second pass.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Position")
                        .HasColumnType("nvarchar(max)");

                    // StatusInOutID is a non-nullable int, so 0 is stored when the property is
                    // left unset.
                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("PersonID");

                    // EF Core creates this index by convention on the PhotoID foreign key column.
                    b.HasIndex("PhotoID");

                    // The composite indexes lead with IsDelete so that a query filtering on
                    // IsDelete together with ACEPersonID or PersNo can seek on both columns. For
                    // example, WHERE IsDelete = 0 AND ACEPersonID = @p can use this index. Neither
                    // index is unique.
                    b.HasIndex("IsDelete", "ACEPersonID");

                    // This is the index that Up renamed to IX_Persons_IsDelete_PersNo. Its name is
                    // derived from these two columns, so it matches the name Up gives it.
                    b.HasIndex("IsDelete", "PersNo");

                    b.ToTable("Persons", (string)null);
                });

            // PersonCard links one Person to one Card, with its own Guid key, an IsActive flag, a
            // Layout string and an optional Badge File. The model declares no unique index on
            // (PersonID, CardID), so the same pair may appear in more than one row.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PersonCard", b =>
                {
                    b.Property<Guid>("PersonCardID")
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

                    b.Property<Guid>("PersonID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("PersonCardID");

                    // EF Core creates an index on each of the three foreign key columns by
                    // convention, so lookups by badge, card or person can seek.
                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("PersonID");

                    b.ToTable("PersonCards", (string)null);
                });

            // PreviewConfigurationSystem has the same columns as ConfigurationSystem, plus
            // PersonID in the key, so it holds one row per (Group, Key, PersonID). The key needs
            // (120 + 120 + 120) × 2 = 720 bytes. PersonID here is a string and no relationship is
            // declared, so the database does not check it against the Guid key of Persons.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems", (string)null);
                });

            // The four-part key needs (120 + 120 + 50 + 120) × 2 = 820 bytes, which is still under
            // the 900-byte limit. Raising any of these lengths by more than 40 characters in total
            // would exceed it.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PreviewConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts", (string)null);
                });

            // Setting holds binary values keyed by Guid. Value is a nullable varbinary(max), and
            // the model defines no structure for its contents.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Setting", b =>
                {
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    b.HasKey("SettingID");

                    b.ToTable("Settings", (string)null);
                });

            // Relationships are configured in this second pass, after all entities have been
            // declared. FileID is nullable and no OnDelete is given, so EF Core's default for
            // optional relationships applies. The database foreign key takes no action, and
            // deleting a File that a template still references is rejected unless EF Core has
            // first set FileID to null on the tracked templates.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    // WithMany() takes no argument because File has no collection navigation back
                    // to EmailTemplates.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID");

                    b.Navigation("File");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
                {
                    // LegalDocument is optional and uses the same default delete behaviour. A
                    // LegalDocument that a File still references cannot be deleted in the database
                    // while that reference exists.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");

                    b.Navigation("LegalDocument");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Person", b =>
                {
                    // Photo is optional with the default delete behaviour. Deleting a File that a
                    // Person still references is rejected unless the tracked Person's PhotoID has
                    // been set to null first.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    b.Navigation("Photo");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PersonCard", b =>
                {
                    // Badge is optional with no cascade, so deleting a File does not remove
                    // PersonCard rows. The reference must be cleared before the File can be
                    // deleted.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // This relationship is required and cascades. Deleting a Card deletes its
                    // PersonCard rows in the database, and EF Core deletes the tracked ones as
                    // well. PersonCards is reached by one cascade path from Card and one from
                    // Person, so no table has two cascade paths into it.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.Card", "Card")
                        .WithMany("PersonCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The same required cascade applies from Person. Deleting a Person row removes
                    // all of its PersonCards, while the Card rows and the Badge Files remain.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.Person", "Person")
                        .WithMany("PersonCards")
                        .HasForeignKey("PersonID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Badge");

                    b.Navigation("Card");

                    b.Navigation("Person");
                });

            // Declares Card's collection navigation PersonCards. It matches the
            // WithMany("PersonCards") call above, so both ends describe one relationship rather
            // than two.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Card", b =>
                {
                    b.Navigation("PersonCards");
                });

            // Declares Person's collection navigation PersonCards, the inverse of
            // PersonCard.Person, for the same reason as for Card.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Person", b =>
                {
                    b.Navigation("PersonCards");
                });
#pragma warning restore 612, 618
        }
    }
}
