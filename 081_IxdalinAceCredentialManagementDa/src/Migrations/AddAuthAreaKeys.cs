/*
 * Adds two operator-group settings, PersonAuthArea and PersonAuthAreaHeader, to the
 * ConfigurationSystems key-value table, and records the data model as it stands once that change
 * is applied. Up inserts both rows with Value "1" and a null AdditionalValue. Down deletes the
 * same two rows by their composite (Group, Key) primary key, so running Down after Up returns the
 * table to its earlier rows. BuildTargetModel describes the entities, column types, keys, indexes,
 * relationships and seed rows. EF Core compares that description with the current model when the
 * next migration is added, so it must agree with what Up leaves in the database.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Ixdalin.Ace.CredentialManagement.Data;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(CMContext))]
    [Migration("20230119163356_AddAuthAreaKeys")]
    public class AddAuthAreaKeys : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Inserts one row and passes an explicit null for AdditionalValue. Because (Group,
            // Key) is the table's primary key, this insert fails with a key violation if a row
            // with Group "operator" and Key "PersonAuthArea" already exists, for example one added
            // by hand. In that case Up stops with an error instead of overwriting the existing
            // value.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "operator", "PersonAuthArea", null, "1" });

            // Second row of the pair, with the same shape. Its Value "1" matches the
            // PersonAuthAreaHeader seed entry in BuildTargetModel. If the two disagreed, the next
            // migration added would contain an UpdateData for this row to bring the database in
            // line with the model.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "operator", "PersonAuthAreaHeader", null, "1" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removes the row Up inserted by matching both key columns. keyColumns must name
            // exactly the columns of the ConfigurationSystem primary key, Group and Key, so that
            // one specific row is targeted. Any Value an operator changed on this row after Up ran
            // is lost with it.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "operator", "PersonAuthArea" });

            // Same removal for the header setting. The two deletes do not depend on each other, so
            // their order does not matter. Up changes no schema, so these two deletes undo it in
            // full.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "operator", "PersonAuthAreaHeader" });
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Builds an in-memory description of the model as it is after this migration; nothing
            // here touches the database. EF Core reads it to know the target state and to compute
            // differences when the next migration is added. The first annotation records the EF
            // Core version in use. The second records the 128-character limit SQL Server places on
            // table, column and index names.
            modelBuilder.HasAnnotation("ProductVersion", "6.0.8")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Sets SQL Server IDENTITY as the default value-generation strategy for integer
            // columns generated on add. Every key in this model is a Guid or a string, so no key
            // here takes an IDENTITY column from it.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Cards table, keyed by CardID. Persons are linked to cards only through PersonCards
            // rows, configured further down, which refer back here through CardID.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key lets EF Core supply a new Guid when a Card
                    // is added without one set. The column itself carries no database default, so
                    // rows inserted outside EF Core must provide CardID themselves.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // String properties without a max length map to nullable nvarchar(max). In
                    // this entity only the int columns and the key are required, because int and
                    // Guid are non-nullable CLR types.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    // AceCardType and AceCardVariation are plain int columns with no lookup table
                    // or check constraint in this model, so the database accepts any int value.
                    b.Property<int>("AceCardType")
                        .HasColumnType("int");

                    b.Property<int>("AceCardVariation")
                        .HasColumnType("int");

                    // The four CODEDATA columns are independent nullable strings. The model
                    // declares no length rule between them and CodeLength, and no link between the
                    // four.
                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA2")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA3")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA4")
                        .HasColumnType("nvarchar(max)");

                    // CardTypeID has no relationship configured, so the database checks no
                    // reference for it. An unset value is saved as 0, the CLR default for int.
                    b.Property<int>("CardTypeID")
                        .HasColumnType("int");

                    // CodeLength is required, so a Card saved without setting it stores 0 rather
                    // than null.
                    b.Property<int>("CodeLength")
                        .HasColumnType("int");

                    b.Property<string>("MobileEmail")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("MobileInvite")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // CardID alone is the primary key. PersonCards points at it through a required
                    // foreign key, so a Card with linked PersonCards rows cannot be deleted until
                    // those rows are gone.
                    b.HasKey("CardID");

                    // Table names are given explicitly and must match the tables already in the
                    // database. Renaming one here without a matching migration step would make
                    // this model disagree with the schema.
                    b.ToTable("Cards");
                });

            // Key-value settings table that Up and Down write to. Each row is a (Group, Key) pair
            // with a text Value and an optional AdditionalValue, both nvarchar(max). Numbers are
            // therefore stored as text, and readers must parse them.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key are capped at 120 characters, so the database rejects a longer
                    // value on insert or update. The cap also lets them form the primary key,
                    // which nvarchar(max) columns cannot. Two nvarchar(120) columns take at most
                    // 240 × 2 = 480 bytes of key.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // AdditionalValue has no default. Seed entries that leave it out, and both
                    // rows inserted by Up, store null here.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Composite primary key: a Key may appear once per Group, so
                    // "operator"/"PersonAuthArea" and a hypothetical "general"/"PersonAuthArea"
                    // could coexist. DeleteData in Down relies on these two columns to find a
                    // single row.
                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // Seed rows that EF Core compares against the next model, so adding, editing
                    // or removing an entry and then adding a migration produces InsertData,
                    // UpdateData or DeleteData against existing databases. Each entry must give
                    // both key values, and properties it omits are stored as null. Numeric
                    // settings such as RetentionPeriodDays "365" or SmtpPort "465" are text.
                    // Locale rows are keyed by culture name and hold a JSON object with value,
                    // name and templates fields. That JSON is stored exactly as written, so the
                    // differing whitespace between entries does not change what a JSON parser
                    // reads.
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

            // Per-language text for a configuration entry, keyed by (Group, Key, Language), so one
            // setting can hold one text per language. No relationship ties it to
            // ConfigurationSystems, so the database allows a text row without a matching setting
            // row.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Language is capped at 50 characters. Together with the two 120-character key
                    // columns, the whole key is at most 290 characters, or 580 bytes.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // IsEnabled is a non-nullable bit, so a row saved without setting it stores
                    // false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The primary key lists Group first, then Key, then Language. The key index is
                    // therefore ordered by Group, and a lookup by Language alone cannot seek on
                    // it.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Email templates. Each template may point to one stored File through FileID, and
            // holds free-text Subject, CarbonCopy and BindCarbonCopy columns.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    b.Property<Guid>("EmailTemplateID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("BindCarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    // EmailTemplateTypeID is a plain int with no lookup table. The two seed rows
                    // below use 0 and 1, and nothing in the model stops a second row from using
                    // the same number.
                    b.Property<int>("EmailTemplateTypeID")
                        .HasColumnType("int");

                    // A nullable FileID makes the link to Files optional. The relationship itself
                    // is configured further down.
                    b.Property<Guid?>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Subject")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("EmailTemplateID");

                    // SQL Server does not index foreign key columns on its own, so FileID gets an
                    // index here. Joins to Files and searches for templates using a given file can
                    // then seek rather than scan.
                    b.HasIndex("FileID");

                    b.ToTable("EmailTemplates");

                    // Seed templates use fixed Guids because seed rows need stable key values. A
                    // different Guid in a later model would appear as one row deleted and another
                    // inserted. FileID is omitted, so both seed rows start with no file.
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

            // Stored files, with their bytes held in the row itself as varbinary(max). Email
            // templates, person photos and card badges refer to rows here through their nullable
            // foreign keys.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate are nullable DateTimeOffset values, stored
                    // together with their UTC offset.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // Optional link from a file to a LegalDocument. It is indexed below and its
                    // relationship is configured further down.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a required int, so it holds at most int.MaxValue, 2,147,483,647. The
                    // model sets no computed value for it, so it is whatever the caller stores,
                    // not derived from FileValue by the database.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // Legal documents with their own bytes, a type number, a text VersionNumber and an
            // IsActiveVersion flag. The model declares no index or constraint on IsActiveVersion
            // or LegalDocumentTypeID.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Unlike File.CreationDate, this CreationDate is required. A LegalDocument
                    // saved without setting it stores the CLR default DateTimeOffset instead of
                    // null.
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

                    // VersionNumber is text, so ordering by this column compares strings. "10"
                    // sorts before "9", for example.
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // Persons table. Most columns are nullable nvarchar(max). The required ones are the
            // non-nullable CLR types: PersonID, CreationDate, UpdateDate, IsBlacklist, IsDelete,
            // StatusInOutID and WasAppliedRetentionPolicy.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Person", b =>
                {
                    b.Property<Guid>("PersonID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACECompanyID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    // ACEPersonID is nvarchar(450) rather than max because it is part of the
                    // (IsDelete, ACEPersonID) index below, and nvarchar(max) cannot be an index
                    // key column. 450 characters take up to 900 bytes.
                    b.Property<string>("ACEPersonID")
                        .HasColumnType("nvarchar(450)");

                    // ACEUpdateDate is stored as text, not as a date type. The database neither
                    // checks its format nor sorts it chronologically.
                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("AssignmentLastCardTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("AssignmentLastCardUserID")
                        .HasColumnType("nvarchar(max)");

                    // AuthFrom and AuthUntil are DateTime values without an offset, stored as
                    // datetime2. Unlike the DateTimeOffset columns they record no time zone, so
                    // writers and readers must agree on which clock they use.
                    b.Property<DateTime?>("AuthFrom")
                        .HasColumnType("datetime2");

                    b.Property<DateTime?>("AuthUntil")
                        .HasColumnType("datetime2");

                    // BlacklistDate, BlacklistReason and the two BlacklistedBy columns are
                    // nullable. At the database level they are independent of IsBlacklist, and
                    // nothing in the model keeps them in step.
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

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // DateOfBirth uses the older datetime type, whose range is narrower and whose
                    // precision is coarser than datetime2. A DateTime.MinValue that AuthFrom would
                    // accept is rejected by SQL Server here.
                    b.Property<DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

                    // DeletedDate and DeletedUserID are nullable, and the database does not tie
                    // them to the IsDelete flag.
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

                    // GenderID is a nullable int with no lookup relationship, so any int or null
                    // is accepted.
                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    // IsBlacklist and IsDelete are non-nullable bits. A person saved without
                    // setting them stores false for both.
                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // LastAccess uses datetime like DateOfBirth, not datetime2 like AuthFrom, so
                    // the same range and precision limits apply.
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

                    b.Property<string>("PersClassName")
                        .HasColumnType("nvarchar(max)");

                    // PersNo is capped at 12 characters. SQL Server rejects a longer value on
                    // insert or update rather than cutting it. The cap also lets the column sit in
                    // the (IsDelete, PersNo) index.
                    b.Property<string>("PersNo")
                        .HasMaxLength(12)
                        .HasColumnType("nvarchar(12)");

                    b.Property<string>("PhoneMobile")
                        .HasColumnType("nvarchar(max)");

                    // Optional link to a File used as the photo, indexed below. Its relationship
                    // is configured further down.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Position")
                        .HasColumnType("nvarchar(max)");

                    // StatusInOutID is a required int with no lookup table. An unset value saves
                    // as 0.
                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // UpdateDate is required, and the model gives it no database default or
                    // computed value. The caller sets it on every save that should change it.
                    b.Property<DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    // WasAppliedRetentionPolicy is a non-nullable bit that defaults to false when
                    // not set.
                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("PersonID");

                    // Index on the PhotoID foreign key, so joins to Files and finding the persons
                    // that use a given file can seek.
                    b.HasIndex("PhotoID");

                    // IsDelete comes first in this composite index. A lookup such as IsDelete =
                    // false AND ACEPersonID = x can seek on both columns, while one on ACEPersonID
                    // alone cannot use it as a seek. The index is not unique, so the database
                    // allows two rows with the same pair.
                    b.HasIndex("IsDelete", "ACEPersonID");

                    // Same layout for PersNo: lookups should filter on IsDelete together with
                    // PersNo. This index is also not unique, so the database accepts repeated
                    // (IsDelete, PersNo) pairs.
                    b.HasIndex("IsDelete", "PersNo");

                    b.ToTable("Persons");
                });

            // Authorization entries for a person. Each row belongs to exactly one Person through
            // the required PersonID, and Person exposes them as its PersonAuthorizations
            // collection.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PersonAuthorization", b =>
                {
                    b.Property<Guid>("PersonAuthorizationID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // AuthorizationID, Name and Description are nullable nvarchar(max) and not
                    // indexed, so searches on them scan the table.
                    b.Property<string>("AuthorizationID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Description")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    // PersonID is a non-nullable Guid, matching the IsRequired relationship
                    // configured further down. An authorization row cannot exist without a person
                    // value.
                    b.Property<Guid>("PersonID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("PersonAuthorizationID");

                    // Index on the PersonID foreign key, so loading a person's authorizations can
                    // seek.
                    b.HasIndex("PersonID");

                    b.ToTable("PersonAuthorizations");
                });

            // Links one Card to one Person, may point to a badge File, and records IsActive,
            // Layout and CreationDate. The indexes below are not unique, so the database accepts
            // several rows for the same card, the same person, or the same pair.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PersonCard", b =>
                {
                    b.Property<Guid>("PersonCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID is an optional link to a File. A PersonCard may have no badge.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // IsActive is a non-nullable bit, so a row saved without setting it is stored
                    // as inactive (false).
                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("PersonID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("PersonCardID");

                    // Each of the three foreign keys gets its own single-column index, so lookups
                    // by badge, by card or by person can each seek independently.
                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("PersonID");

                    b.ToTable("PersonCards");
                });

            // Same columns as ConfigurationSystems, with PersonID added to the key, so one (Group,
            // Key) pair can appear once for each distinct PersonID value. This PersonID is a
            // 120-character string, not a Guid like Persons.PersonID, and no relationship to
            // Persons is configured, so the database checks no reference.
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

                    // Three-part key of up to 120 + 120 + 120 = 360 characters, or 720 bytes.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // Per-language texts with the same four-part scheme: Group, Key, Language and
            // PersonID. As with PreviewConfigurationSystems, no relationship to Persons or to
            // ConfigurationSystemTexts is configured.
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

                    // Four-part key of up to 120 + 120 + 50 + 120 = 410 characters, or 820 bytes.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Settings held as opaque bytes. Each row has only a Guid key and a varbinary(max)
            // value, with no name column, so a setting can only be found by its SettingID.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Setting", b =>
                {
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    b.HasKey("SettingID");

                    b.ToTable("Settings");
                });

            // From here on, entities are configured a second time to add their relationships to
            // the properties declared above. WithMany() with no argument means File has no
            // collection pointing back to templates.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    // No OnDelete is given, so the default for an optional relationship applies.
                    // EF Core sets FileID to null on tracked templates when their File is deleted.
                    // The database constraint takes no action, so deleting a File that an
                    // untracked template still references is rejected.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID");

                    b.Navigation("File");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
                {
                    // Optional link from File to LegalDocument, following the same default delete
                    // rule. A LegalDocument still referenced by a file row cannot be deleted
                    // through SQL alone.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");

                    b.Navigation("LegalDocument");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Person", b =>
                {
                    // Person.Photo is an optional link to a File under the same default delete
                    // rule. The File has no back-reference to persons.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    b.Navigation("Photo");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PersonAuthorization", b =>
                {
                    // ClientSetNull on a required key means the database constraint is NO ACTION.
                    // Deleting a Person fails while PersonAuthorizations rows still reference it.
                    // Because PersonID cannot be null, those rows must be deleted first.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.Person", "Person")
                        .WithMany("PersonAuthorizations")
                        .HasForeignKey("PersonID")
                        .OnDelete(DeleteBehavior.ClientSetNull)
                        .IsRequired();

                    b.Navigation("Person");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PersonCard", b =>
                {
                    // Badge is optional, so it follows the default optional-relationship rule
                    // described for EmailTemplate.File.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Required link to Card with a NO ACTION constraint. Deleting a Card that
                    // still has PersonCards rows is rejected, so those rows must be removed first.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.Card", "Card")
                        .WithMany("PersonCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.ClientSetNull)
                        .IsRequired();

                    // Required link to Person with the same rule. A Person with PersonCards rows,
                    // like one with authorizations, cannot be deleted until they are removed.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.Person", "Person")
                        .WithMany("PersonCards")
                        .HasForeignKey("PersonID")
                        .OnDelete(DeleteBehavior.ClientSetNull)
                        .IsRequired();

                    b.Navigation("Badge");

                    b.Navigation("Card");

                    b.Navigation("Person");
                });

            // These calls register the collections named in the WithMany calls above,
            // Card.PersonCards, Person.PersonAuthorizations and Person.PersonCards. They add no
            // columns or constraints.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Card", b =>
                {
                    b.Navigation("PersonCards");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Person", b =>
                {
                    b.Navigation("PersonAuthorizations");

                    b.Navigation("PersonCards");
                });
#pragma warning restore 612, 618
        }
    }
}
