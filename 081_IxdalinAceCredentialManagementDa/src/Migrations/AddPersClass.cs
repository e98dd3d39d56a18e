/*
 * Moves the SQL Server schema behind CMContext forward by one step. Up adds a nullable PersClassID
 * text column to Persons and inserts an operator-group PersonClass row into ConfigurationSystems;
 * Down removes that row and then the column, in reverse order. BuildTargetModel records for EF
 * Core the whole model as it stands once this step is applied: every entity's columns, keys and
 * indexes, the seeded configuration and e-mail template rows, and the foreign keys between cards,
 * persons, files, legal documents and templates. Entities are named by string, so each entity's
 * properties and relationships sit in separate blocks that EF merges by entity name.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to CMContext, so EF applies it only to that
    /// context's database. The Migration attribute gives the identifier that EF sorts migrations by
    /// and writes into its history table once Up has run, so the identifier must stay unchanged
    /// after the migration has been applied to any database.
    /// </summary>
    [DbContext(typeof(CMContext))]
    [Migration("20220914102025_AddPersClass")]
    public class AddPersClass : Migration
    {
        /// <summary>
        /// Applies the step. A database that already holds an ("operator", "PersonClass") row fails
        /// the insert, because (Group, Key) is the composite primary key of ConfigurationSystems.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing Persons rows simply receive NULL and no default
            // value is needed. As nvarchar(max) it can't later become an index key column without
            // a narrower type, unlike ACEPersonID and UniqueID at nvarchar(450).
            migrationBuilder.AddColumn<string>(
                name: "PersClassID",
                table: "Persons",
                type: "nvarchar(max)",
                nullable: true);

            // The four values line up with the four column names by position: Group is "operator",
            // Key is "PersonClass", AdditionalValue is "1" and Value is "1". The row joins the
            // other operator-group Person* rows.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[] { "operator", "PersonClass", "1", "1" });
        }

        /// <summary>
        /// Reverts Up so the schema matches the preceding migration. The steps run in the opposite
        /// order to Up: the seeded row goes first, then the column.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Finds the row by the full composite key (Group, Key). Because that pair is the
            // primary key, at most one row can match, and no other operator-group row is touched.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "operator", "PersonClass" });

            // Dropping the column discards every PersClassID value held on Persons. Running Up
            // again re-adds the column with all values NULL.
            migrationBuilder.DropColumn(
                name: "PersClassID",
                table: "Persons");
        }

        /// <summary>
        /// Describes the whole model as it stands after this migration, which EF Core exposes as
        /// the migration's TargetModel. Entities are declared by full type-name string rather than
        /// by CLR type, so this description of the step doesn't depend on the current shape of the
        /// model classes.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // SQL Server limits identifiers to 128 characters, and EF shortens any key, index or
            // constraint name it builds to fit that limit.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.11")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Makes identity columns the model-wide value generation strategy for integer keys.
            // Every key in this model is a Guid or a string, so the setting would only affect
            // integer keys added later.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Cards are linked to people only through PersonCards rows, as the relationship blocks
            // further down declare.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Card", b =>
                {
                    // EF fills in this Guid key when a new Card is added, so callers can insert
                    // without choosing an ID. The same holds for every Guid key marked
                    // ValueGeneratedOnAdd below.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Unbounded nvarchar(max) text. As nvarchar(max) it can't serve as an index
                    // key, and no index is declared on it.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    // The four CODEDATA columns are independent nullable strings. None is
                    // required, and nothing in the schema ties their contents together.
                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA2")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA3")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA4")
                        .HasColumnType("nvarchar(max)");

                    // A non-nullable int, so every card row carries a type value. A Card saved
                    // without setting it stores 0, the CLR default.
                    b.Property<int>("CardTypeID")
                        .HasColumnType("int");

                    b.Property<string>("MobileEmail")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("MobileInvite")
                        .HasColumnType("nvarchar(max)");

                    // Number is stored as text, so leading zeros and non-digit characters are kept
                    // as entered, and comparisons on it are string comparisons.
                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // CardID alone is the primary key. PersonCards refers to it through a required
                    // foreign key with cascade delete.
                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // A key-value settings store with one row per (Group, Key) pair, each holding two
            // free-text values. The seed rows below give its starting content.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key are capped at 120 characters because together they form the
                    // primary key, and SQL Server can't use nvarchar(max) as a key column. A
                    // longer value fails when saved.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // The same Key may appear under several Groups, because only the pair has to
                    // be unique.
                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // AdditionalValue is nullable, and seed rows that don't set it leave it NULL.
                    // Reading code must therefore expect a missing AdditionalValue.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Values are text even when numeric, for example "365" for RetentionPeriodDays
                    // or "465" for SmtpPort. Reading code must parse them, and a value that isn't
                    // a number only shows up as a problem at parse time.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Because of this composite primary key, inserting a second row with an
                    // existing (Group, Key) pair fails. That is why Up's InsertData of
                    // ("operator", "PersonClass") succeeds only once.
                    b.HasKey("Group", "Key");

                    // This is the same table name that Up and Down pass as a string to InsertData
                    // and DeleteData.
                    b.ToTable("ConfigurationSystems");

                    // The seed rows are anonymous objects because the entity is referenced by
                    // name. EF matches them to rows by (Group, Key), so each pair may appear once,
                    // and any column an object omits is NULL. Every operator-group row holds Value
                    // "1". Each locale row's Value is a JSON object with a "value" flag ("1" for
                    // de-DE and en-US, "0" for the others), a display name, and date and time
                    // templates, where "hh" is a 12-hour hour and "HH" a 24-hour hour.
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
                            Value = "1",
                            AdditionalValue = "1"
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
                            Key = "PersonUniqueId",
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

            // Holds per-language text for a configuration entry, using the same Group and Key as
            // ConfigurationSystems plus a Language. No foreign key to ConfigurationSystems is
            // declared, so a text row can exist without a matching setting row.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Language is capped at 50 characters so it can join Group and Key in the
                    // primary key. Culture names such as the seeded "de-DE" fit well within that
                    // limit.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // IsEnabled is a non-nullable bit, so a row saved without setting it stores
                    // false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The three-part key allows one text per (Group, Key, Language). Adding the
                    // same text again for a language fails rather than creating a duplicate.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Each e-mail template may point at one stored File through the optional FileID, as
            // the relationship blocks below configure.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    b.Property<Guid>("EmailTemplateID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("BindCarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    // The template type is stored as an int. The two seed rows use 0 and 1, and no
                    // unique index stops two templates from sharing a type.
                    b.Property<int>("EmailTemplateTypeID")
                        .HasColumnType("int");

                    // FileID is a nullable Guid, so a template can exist without any file. It is
                    // the foreign key to Files that is declared further down.
                    b.Property<Guid?>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Subject")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("EmailTemplateID");

                    // Indexing the FileID foreign key lets a lookup of the templates that
                    // reference a given file avoid scanning the whole table.
                    b.HasIndex("FileID");

                    b.ToTable("EmailTemplates");

                    // The seed rows use fixed GUID keys because EF identifies seed rows by key; a
                    // changed GUID would be treated as one row deleted and another inserted.
                    // Columns that are left out, such as FileID and CarbonCopy, start as NULL.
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

            // Each stored file keeps its content in the row itself as varbinary(max), next to its
            // metadata. A file may belong to a legal document through LegalDocumentID.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate are nullable datetimeoffset values, so each
                    // keeps the UTC offset it was saved with and may be absent.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // FileValue holds all of the file's bytes, so loading a File entity also loads
                    // its content unless the query projects only other columns.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Size is an int, so it tops out at 2,147,483,647. It is stored as given, and
                    // nothing in the schema checks it against the length of FileValue.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    // Indexing the LegalDocumentID foreign key speeds up lookups of a document's
                    // files.
                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // Legal documents are kept as versioned rows. Each row has a type, a version string
            // and an IsActiveVersion flag, and stores its content inline as bytes.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // IsActiveVersion is a plain bit with no unique constraint, so the schema
                    // itself allows several rows of one LegalDocumentTypeID to be active at the
                    // same time.
                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    // VersionNumber is text, so ordering by it sorts as strings: "10" comes before
                    // "9".
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // People are mapped to Persons, including the blacklisting and deletion-flag fields
            // and the PersClassID column that Up adds.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Person", b =>
                {
                    b.Property<Guid>("PersonID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // The ACE-prefixed columns are stored as text, including ACEUpdateDate, so any
                    // date held there is compared and sorted as a string.
                    b.Property<string>("ACECompanyID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    // ACEPersonID is limited to nvarchar(450) because it is part of an index
                    // below. At two bytes per character, 450 characters come to 900 bytes, which
                    // stays within SQL Server's index key size limit; nvarchar(max) can't be
                    // indexed at all.
                    b.Property<string>("ACEPersonID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    // A nullable datetimeoffset, so the last card assignment time keeps its offset
                    // and stays NULL until set.
                    b.Property<DateTimeOffset?>("AssignmentLastCardTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("AssignmentLastCardUserID")
                        .HasColumnType("nvarchar(max)");

                    // AuthFrom and AuthUntil use datetime2 without an offset, so unlike the
                    // datetimeoffset columns here, their stored values carry no time zone.
                    b.Property<DateTime?>("AuthFrom")
                        .HasColumnType("datetime2");

                    b.Property<DateTime?>("AuthUntil")
                        .HasColumnType("datetime2");

                    // The blacklist detail columns are independent nullable columns beside the
                    // IsBlacklist flag, and nothing in the schema keeps them consistent with it.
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

                    // CreationDate and UpdateDate are non-nullable, so a Person saved without them
                    // stores the default DateTimeOffset value rather than NULL.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // DateOfBirth and LastAccess use the older datetime type, which covers a
                    // narrower range with coarser precision than datetime2. A value outside that
                    // range fails when saved.
                    b.Property<DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

                    // DeletedDate and DeletedUserID sit beside IsDelete, which marks a deletion
                    // with a flag while the row itself stays in the table.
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

                    // GenderID is a nullable int, so an unset gender is NULL rather than 0.
                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    // IsBlacklist and IsDelete are non-nullable bits, so both are false on a new
                    // row unless set.
                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    // IsDelete leads both composite indexes below, so a query that filters on it
                    // together with ACEPersonID or UniqueID can use an index seek.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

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

                    // This is the column that Up adds. The nullable nvarchar(max) type here
                    // matches the AddColumn call, which keeps the target model in step with the
                    // applied schema.
                    b.Property<string>("PersClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("PhoneMobile")
                        .HasColumnType("nvarchar(max)");

                    // PhotoID is a nullable foreign key to Files for the person's photo, declared
                    // in the Person relationship block.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Position")
                        .HasColumnType("nvarchar(max)");

                    // StatusInOutID is a non-nullable int, so a new Person saved without it stores
                    // 0.
                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // UniqueID is capped at nvarchar(450) for the same reason as ACEPersonID: it
                    // is an index key column.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    // WasAppliedRetentionPolicy is a non-nullable bit and stays false until set on
                    // a row.
                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("PersonID");

                    // Indexing the PhotoID foreign key speeds up lookups of the persons that use a
                    // given file.
                    b.HasIndex("PhotoID");

                    // This composite index is not unique, so two rows may share an ACEPersonID.
                    // Because IsDelete comes first, a query on ACEPersonID alone can't seek on
                    // this index.
                    b.HasIndex("IsDelete", "ACEPersonID");

                    // This index has the same shape for UniqueID. No uniqueness is enforced here,
                    // so rows with a repeated UniqueID are stored without error.
                    b.HasIndex("IsDelete", "UniqueID");

                    b.ToTable("Persons");
                });

            // Joins a Person to a Card with one row per assignment. Each row also has an optional
            // badge File, an IsActive flag and a Layout string.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PersonCard", b =>
                {
                    b.Property<Guid>("PersonCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    // CardID and PersonID are non-nullable Guids, matching the required
                    // relationships below, so a PersonCard can't be saved without both.
                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // IsActive is a plain bit, so as far as the schema goes, several rows for one
                    // person can be active at once.
                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("PersonID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("PersonCardID");

                    // Each foreign key column gets its own index, so reading a person's or a
                    // card's assignments, or the rows that use a badge file, can seek instead of
                    // scan.
                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("PersonID");

                    b.ToTable("PersonCards");
                });

            // A per-person copy of ConfigurationSystems with the same Group, Key, AdditionalValue
            // and Value columns. PersonID is added to the key so that each PersonID holds its own
            // set of values.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // PersonID here is a string capped at 120 characters, not a Guid, and no
                    // foreign key to Persons is declared. Any text can therefore be stored, and
                    // these rows are not removed when a person is deleted.
                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // With this three-part key, a repeated (Group, Key, PersonID) combination
                    // fails on insert.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // A per-person copy of ConfigurationSystemTexts, keyed by Group, Key, Language and
            // PersonID.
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

                    // All four columns of this key are bounded-length strings, which SQL Server
                    // requires of key columns.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Settings here are a Guid key and a byte array, with no other column to describe what
            // the bytes hold.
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

            // Relationship blocks start here. EF merges each one with the earlier property block
            // of the same entity name.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    // An optional many-to-one from EmailTemplate to File, where a NULL FileID
                    // means no file. WithMany() with no argument means File has no collection
                    // pointing back at its templates.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID");

                    b.Navigation("File");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
                {
                    // The same optional shape: a File may name one LegalDocument, and
                    // LegalDocument keeps no collection of its files.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");

                    b.Navigation("LegalDocument");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Person", b =>
                {
                    // Person.Photo uses Files, the same table that backs template files and legal
                    // document files, so one File row can be referenced from several places.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");

                    b.Navigation("Photo");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PersonCard", b =>
                {
                    // The badge is optional, with at most one File per PersonCard and no
                    // collection on File pointing back.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // This relationship is required and cascades on delete, so deleting a Card row
                    // also deletes every PersonCard that references it.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.Card", "Card")
                        .WithMany("PersonCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The same applies to Person: deleting a Person row deletes its PersonCards.
                    // Setting IsDelete leaves the row in place and does not trigger this cascade.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.Person", "Person")
                        .WithMany("PersonCards")
                        .HasForeignKey("PersonID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // These navigations expose the related badge file, card and person on each
                    // PersonCard.
                    b.Navigation("Badge");

                    b.Navigation("Card");

                    b.Navigation("Person");
                });

            // Card.PersonCards is the collection side of the PersonCard-to-Card relationship
            // declared above.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Card", b =>
                {
                    b.Navigation("PersonCards");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Person", b =>
                {
                    // Person.PersonCards is the collection side of the PersonCard-to-Person
                    // relationship, matching WithMany("PersonCards") above.
                    b.Navigation("PersonCards");
                });
#pragma warning restore 612, 618
        }
    }
}
