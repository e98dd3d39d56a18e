/*
 * Adds a Ukrainian locale entry to the ConfigurationSystems settings table and removes it again on
 * rollback. Up inserts one row keyed by group "general" and key "uk-UA". Its Value is a JSON
 * string with a flag, a display name, and date and time format templates, the same shape as the
 * other locale rows in the seed data. Down deletes that row by its composite key, so the two
 * methods must name the same Group and Key. BuildTargetModel describes the whole data model as it
 * stands once this migration has run, including every seeded row, the uk-UA row among them.
 */
using System;
using Ixdalin.Ace.CredentialManagement.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to CMContext, so it is only picked up when
    /// migrations are run for that context. The migration id string orders it among that context's
    /// other migrations. It is also the value written to the migrations history table once Up
    /// completes, and the one Down's rollback removes from it.
    /// </summary>
    [DbContext(typeof(CMContext))]
    [Migration("20240322122750_Add Ukrainian support")]
    public class AddUkrainiansupport : Migration
    {
        /// <summary>
        /// Runs when the migration is applied. Group and Key together form the primary key of
        /// ConfigurationSystems, so this insert fails with a key violation if a general/uk-UA row
        /// already exists, for example one added by hand before the migration ran.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // All four columns are listed and AdditionalValue is given as null explicitly, so the
            // new row has no additional value, unlike rows such as SmtpPort that carry "1" there.
            // The JSON in Value follows the other locale rows. Its "value" is "0", as for every
            // seeded locale except de-DE and en-US, which hold "1". The "dateTemplate" dd.MM.yyyy
            // renders day 7 of month 9 as 07.09 followed by the four-digit year. The
            // "timeTemplate" HH:mm is a 24-hour clock, so 2:05 PM shows as 14:05, where en-US's
            // hh:mm a gives 02:05 PM.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "general", "uk-UA", null, "{\"value\": \"0\", \"name\": \"Ukrainian (Ukraine)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Runs when the migration is rolled back. Both columns of the composite key are given,
            // matching the pair inserted in Up, so only the uk-UA row in the general group is
            // removed. The other locale rows and settings stay in place, including any row that
            // uses the key text uk-UA under a different group.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "uk-UA" });
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.3")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Makes SQL Server identity columns the default value generation strategy for integer
            // keys. Every key in this model is a string or a GUID, so here the call only sets that
            // default for the model.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // ConfigurationSystem rows hold one setting per group and key. Value and
            // AdditionalValue are free-form strings; the locale rows put a JSON document in Value,
            // while most other rows hold short numeric strings.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group is capped at 120 characters and, being part of the primary key, cannot
                    // be null. The seeded groups are "general" and "operator".
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Key shares the 120-character cap. The locale rows use culture names such as
                    // "uk-UA" as their Key, which is why Up and Down address the new locale
                    // through this column.
                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // AdditionalValue is nullable and has no length limit. Seed entries that omit
                    // it, and the uk-UA row inserted by Up, leave it null.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value uses nvarchar(max), so the JSON locale strings are not limited by the
                    // 120-character cap that applies to Group and Key.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The composite primary key makes each group/key pair unique, so the same key
                    // text could appear under both "general" and "operator" without conflict. Up
                    // and Down depend on this pair to address exactly one row.
                    b.HasKey("Group", "Key");

                    // This table name must match the "ConfigurationSystems" name passed to
                    // InsertData and DeleteData in Up and Down.
                    b.ToTable("ConfigurationSystems");

                    // These are the seed rows as they stand after this migration. Each entry
                    // supplies Group, Key and Value, and entries that omit AdditionalValue leave
                    // it null. The uk-UA entry near the end matches the row Up inserts character
                    // for character, so the recorded model and the database agree once Up has run.
                    // The JSON strings differ in spacing, for example en-US has no space after its
                    // colons, which a JSON parser ignores. Any new entry must use a group/key pair
                    // not already listed, since EF Core rejects duplicate keys in seed data when
                    // it builds the model.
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
                            Key = "PinLocksManage",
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
                            Key = "uk-UA",
                            Value = "{\"value\": \"0\", \"name\": \"Ukrainian (Ukraine)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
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
                            Key = "Ixdalin_BackendUrl",
                            AdditionalValue = "1",
                            Value = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Ixdalin_FrontChannelUrl",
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
                            Key = "PersonPin",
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
                            Key = "PersonAuthArea",
                            Value = "1"
                        },
                        new
                        {
                            Group = "operator",
                            Key = "PersonAuthAreaHeader",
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
                        });
                });

            // Holds per-language texts for settings, keyed by Language in addition to Group and
            // Key, so one setting can carry one text per language. No rows are seeded for this
            // table, so applying this migration adds no Ukrainian texts alongside the new locale
            // row.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    // Group has the same 120-character cap as in ConfigurationSystems. No foreign
                    // key to that table is declared, so the database does not require a matching
                    // settings row for a text row.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Key is likewise capped at 120 characters and forms the second part of the
                    // three-column key.
                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Language is capped at 50 characters and, as part of the key, cannot be null;
                    // a culture name such as uk-UA fits well within it.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // IsEnabled is a non-nullable bool stored as bit, so every text row holds
                    // either true or false and never null.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    // Value is nvarchar(max) and nullable, so a text row can exist with its flag
                    // set but no text.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // With three key columns, adding the same group, key and language a second
                    // time fails on the primary key rather than creating a duplicate.
                    b.HasKey("Group", "Key", "Language");

                    // Texts live in their own table, separate from ConfigurationSystems, and are
                    // not touched by Up or Down.
                    b.ToTable("ConfigurationSystemTexts");
                });

            // Email templates have a GUID key, a type number, an optional subject and copy lists,
            // and an optional link to a stored file through FileID.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    // ValueGeneratedOnAdd lets EF Core supply the GUID when a template is added
                    // without one. The seeded templates below set their keys explicitly, because
                    // seed rows must carry their key values.
                    b.Property<Guid>("EmailTemplateID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BindCarbonCopy is a free-form, nullable string with no length limit, and is
                    // null in both seeded templates.
                    b.Property<string>("BindCarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    // CarbonCopy is nullable text as well and is null in both seeded templates.
                    b.Property<string>("CarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    // EmailTemplateTypeID is a non-nullable int, so every template has a type; the
                    // two seeded templates use 0 and 1.
                    b.Property<int>("EmailTemplateTypeID")
                        .HasColumnType("int");

                    // FileID is nullable, so a template can exist without an attached file. It is
                    // the foreign key configured in the last block of this method.
                    b.Property<Guid?>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // Subject is nullable text, and is the only text column filled in for the
                    // seeded templates.
                    b.Property<string>("Subject")
                        .HasColumnType("nvarchar(max)");

                    // EmailTemplateID alone identifies a template, so several templates may share
                    // the same type number.
                    b.HasKey("EmailTemplateID");

                    // The index on FileID supports the foreign key lookups between templates and
                    // files.
                    b.HasIndex("FileID");

                    // Template rows are stored in the EmailTemplates table.
                    b.ToTable("EmailTemplates");

                    // Two templates are seeded with fixed GUIDs. Because seed rows are matched by
                    // key, changing one of these GUIDs would make EF Core treat it as deleting one
                    // row and inserting another. FileID, CarbonCopy and BindCarbonCopy stay null
                    // for both.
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

            // Stored files keep their bytes inline in FileValue, together with the original name,
            // content type, comment, size and optional creation and expiration times.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
                {
                    // ValueGeneratedOnAdd lets EF Core supply the FileID GUID when a file is added
                    // without one.
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Comment is nullable free text.
                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    // ContentType is stored as unbounded, nullable text with no format enforced by
                    // the column.
                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate is a nullable datetimeoffset, so it keeps the offset together
                    // with the stored time.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // ExpirationDate is also nullable, so a file can be stored with no expiration
                    // at all.
                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // FileValue is varbinary(max), so the file content sits in the row itself
                    // rather than in a separate store.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // OriginalName is nullable, unbounded text.
                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Size is an int, so the largest value it can hold is 2,147,483,647, just
                    // under 2 GiB.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    // FileID is the key that EmailTemplate.FileID refers to.
                    b.HasKey("FileID");

                    // File rows are stored in the Files table.
                    b.ToTable("Files");
                });

            // Mobile access invites are keyed by card id, each with an email address and an invite
            // link stored as text.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.MobileAccessInvite", b =>
                {
                    // CardId is the primary key. As nvarchar(450), at two bytes per character, it
                    // stays within SQL Server's 900-byte index key limit.
                    b.Property<string>("CardId")
                        .HasColumnType("nvarchar(450)");

                    // Email is nullable text, and the database enforces no format on it.
                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    // InviteLink is nullable, unbounded text.
                    b.Property<string>("InviteLink")
                        .HasColumnType("nvarchar(max)");

                    // There is one invite row per card id; a second invite for the same card would
                    // collide on this key rather than add a row.
                    b.HasKey("CardId");

                    // Invite rows are stored in the MobileAccessInvites table.
                    b.ToTable("MobileAccessInvites");
                });

            // Setting rows hold an opaque byte value under a GUID key and have no name column, so
            // a row can only be found by its SettingID.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Setting", b =>
                {
                    // ValueGeneratedOnAdd lets EF Core supply the SettingID when a setting is
                    // added without one.
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Value is nullable varbinary(max), so its content and length are not limited
                    // by the column.
                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    // SettingID is the only key column.
                    b.HasKey("SettingID");

                    // These rows are stored in the Settings table, which is separate from the
                    // ConfigurationSystems table that Up and Down change.
                    b.ToTable("Settings");
                });

            // A second block for EmailTemplate adds only the relationship. EF Core merges it with
            // the property and key configuration given earlier for the same entity.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    // Each template may point to one file, and one file may be shared by many
                    // templates. WithMany has no argument, so File has no navigation back to its
                    // templates. Because FileID is nullable, the relationship is optional.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID");

                    // Exposes the relationship through EmailTemplate's File navigation, the
                    // property that holds the attached file.
                    b.Navigation("File");
                });
#pragma warning restore 612, 618
        }
    }
}
