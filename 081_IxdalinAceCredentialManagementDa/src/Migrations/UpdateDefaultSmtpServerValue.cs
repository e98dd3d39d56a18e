/*
 * Sets the stored Value of the general SmtpPassword configuration row to null when applied, and
 * back to an empty string when rolled back, through Entity Framework Core's migration API. Up and
 * Down each issue one UpdateData against the ConfigurationSystems table, matching the row by its
 * two-part Group and Key. BuildTargetModel records the whole model as it stands once Up has run:
 * every entity, its column types, keys, indexes, relationships and seeded rows. EF compares that
 * recorded model with later ones to work out future migrations, so its SmtpPassword seed row has
 * to agree with what Up writes.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to CMContext, so tooling lists and applies it
    /// only for that context type. The Migration attribute gives the identifier EF writes to its
    /// history table once Up succeeds. The identifier's leading numeric part sets this migration's
    /// place in the ordered chain applied to a database.
    /// </summary>
    [DbContext(typeof(CMContext))]
    [Migration("20220620133309_UpdateDefaultSmtpServerValue")]
    public class UpdateDefaultSmtpServerValue : Migration
    {
        /// <summary>
        /// Runs when a database is moved forward past this migration. With the SQL Server provider,
        /// EF Core runs a migration's operations and its history-table insert inside one
        /// transaction, so a failed update leaves both the row and the history unchanged.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Emits one UPDATE on ConfigurationSystems for the row whose Group is 'general' and
            // whose Key is 'SmtpPassword', writing null into Value. keyColumns and keyValues pair
            // up by position, so both arrays must keep the same order and length. AdditionalValue
            // is not touched. The match is on the key alone, so a password saved at run time is
            // cleared as well.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "SmtpPassword" },
                column: "Value",
                value: null);
        }

        /// <summary>
        /// Runs when the database is rolled back to the migration before this one. After it
        /// completes, EF removes this migration's entry from its history table.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Uses the same key pair as Up but writes an empty string, so after a rollback the row
            // holds '' rather than null. Code reading this Value therefore sees null or ''
            // depending on which side of this migration the database is on. For example, running
            // Up and then Down on a row holding a saved password leaves ''.
            migrationBuilder.UpdateData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "general", "SmtpPassword" },
                column: "Value",
                value: "");
        }

        /// <summary>
        /// Describes the complete model after Up has run, as EF's record of the model state at this
        /// point in the migration chain. EF reads it when it needs that state, for example when
        /// finding what a later model changes relative to it. This method issues no SQL of its own.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Sets model-wide annotations: the EF Core version string, the 128-character limit SQL
            // Server places on identifier names, and identity columns as the default
            // value-generation strategy. That strategy applies only to integer keys. Every key in
            // this model that is generated on add is a Guid, so no identity column results.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.11")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card is a standalone table keyed by a Guid. It declares no foreign keys of its own.
            // PersonCard refers to it through CardID.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Card", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key lets EF supply CardID when a Card is
                    // inserted without one. With the SQL Server provider, that Guid is produced on
                    // the client rather than by the database.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Every string column of Card is nvarchar(max) and none is marked required, so
                    // each may be null. None of them can serve as an index key.
                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    // CODEDATA to CODEDATA4 are four independent nullable columns. No constraint
                    // relates them, so any subset may be filled.
                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA2")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA3")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA4")
                        .HasColumnType("nvarchar(max)");

                    // CardTypeID is a non-nullable int with no foreign key, so any integer is
                    // accepted. A Card saved without setting it stores 0, the int default.
                    b.Property<int>("CardTypeID")
                        .HasColumnType("int");

                    b.Property<string>("MobileEmail")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("MobileInvite")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // The primary key is CardID alone. It is also the principal key for
                    // PersonCard.CardID, declared in the relationship section at the end.
                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // ConfigurationSystem keeps settings as rows of Group, Key, Value and AdditionalValue.
            // It is the table that Up and Down change.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key are each capped at 120 characters. As nvarchar that is at most
                    // 240 bytes each, so the composite key is at most 480 bytes, within what SQL
                    // Server allows for an index key.
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // AdditionalValue and Value are unbounded and nullable, so a setting can carry
                    // a second string beside its main one. Several seed rows use both, for example
                    // SmtpPort with AdditionalValue '465'.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The primary key is the pair (Group, Key). The same Key may appear once under
                    // 'general' and once under 'operator', but never twice within one group. Up
                    // and Down match on exactly this pair.
                    b.HasKey("Group", "Key");

                    // The table name must be the same string passed to UpdateData in Up and Down.
                    // The seed list includes a (general, SmtpPassword) row with no Value, meaning
                    // null. That is the state Up leaves, so a later model diff finds no change to
                    // repeat for this row.
                    b.ToTable("ConfigurationSystems");

                    // HasData lists the rows EF expects this table to hold. Each anonymous object
                    // must give both key parts, and any property it omits is taken as null. EF
                    // diffs these rows between consecutive models and emits InsertData, UpdateData
                    // or DeleteData for rows that changed. Seed rows are matched by key only, so a
                    // later migration that edits a seed entry overwrites whatever the application
                    // stored there. The culture-named keys hold JSON strings with a display name
                    // and date and time format templates.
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
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "SmtpPort",
                            Value = "1",
                            AdditionalValue = "465"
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
                            Key = "SmtpPassword"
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
                            Value = "1",
                            AdditionalValue = ""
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
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_Password",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_ServerPassword",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_SDKbackend",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_CompanyName",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_RegServerAddress",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_DelegatorAddress",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Yptokey_OrgSmartContractAddress",
                            Value = "1",
                            AdditionalValue = ""
                        },
                        new
                        {
                            Group = "general",
                            Key = "Ixdalin_BackendUrl",
                            Value = "1",
                            AdditionalValue = ""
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
                            Value = "1",
                            AdditionalValue = "1"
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

            // ConfigurationSystemText adds a Language dimension to a Group and Key pair, with an
            // IsEnabled flag and a text Value. No relationship to ConfigurationSystem is declared,
            // so a text row can exist for a Group and Key that has no configuration row.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Language is capped at 50 characters and forms the third part of the key. For
                    // example, ('general', 'K', 'en-US') and ('general', 'K', 'de-DE') are two
                    // separate rows.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // IsEnabled is a non-nullable bit, so a row saved without setting it stores
                    // false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The three-part key is at most 120 + 120 + 50 = 290 characters. As nvarchar
                    // that is 580 bytes.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // EmailTemplate holds a subject and copy-recipient strings for a numbered type, with
            // an optional attached File. Its link to File is declared later, in a second Entity
            // call for the same type.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    // Generated on add like the other Guid keys, but the seed rows supply fixed
                    // values, because HasData needs explicit keys.
                    b.Property<Guid>("EmailTemplateID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("BindCarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    // EmailTemplateTypeID is an int with no foreign key and no unique index. The
                    // two seed rows use 0 and 1, and nothing here stops two templates from sharing
                    // a type.
                    b.Property<int>("EmailTemplateTypeID")
                        .HasColumnType("int");

                    // A nullable Guid, which makes the File relationship optional. A template with
                    // no attachment stores null.
                    b.Property<Guid?>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Subject")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("EmailTemplateID");

                    // EF adds an index on each foreign key column. This lets lookups of templates
                    // by FileID, and checks made when a File is deleted, seek instead of scanning.
                    b.HasIndex("FileID");

                    b.ToTable("EmailTemplates");

                    // EF matches seed rows across models by key. If these Guids stayed put but the
                    // Subject text changed, a later migration would emit an UpdateData. If a Guid
                    // changed, it would emit a delete and an insert. BindCarbonCopy, CarbonCopy
                    // and FileID are omitted here, so they are null.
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

            // File stores uploaded content inside the database, in a varbinary(max) column, along
            // with name, type, comment, dates and an optional link to a LegalDocument.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate are nullable datetimeoffset, which stores
                    // the UTC offset with the time. This differs from the plain datetime columns
                    // on Person.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // In SQL Server, varbinary(max) allows up to 2 GB per value. Size is a
                    // separate int column that the database does not compute from FileValue.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // A nullable foreign key, so a File need not belong to any LegalDocument. It
                    // is indexed just before the table mapping.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Size is an int, so its largest value is 2,147,483,647.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // LegalDocument holds a named, versioned document's bytes with a type number and an
            // IsActiveVersion bit. Nothing in this model limits how many rows of one type have
            // that bit set.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Unlike on File, CreationDate here is non-nullable, so every row has a value.
                    // An entity saved without setting it stores the DateTimeOffset default.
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

                    // VersionNumber is text, so ordering by it in the database is by string
                    // comparison. For example, '10' sorts before '9'.
                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // Person holds personal and company details, blacklist fields, deletion fields, a
            // retention flag and several external identifiers kept as strings. Its photo is an
            // optional File, linked in the relationship section at the end.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Person", b =>
                {
                    b.Property<Guid>("PersonID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACECompanyID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    // ACEPersonID and UniqueID are nvarchar(450) rather than nvarchar(max) because
                    // both sit in indexes. At two bytes per character, 450 characters is 900
                    // bytes, the index-key size SQL Server has long allowed. An nvarchar(max)
                    // column cannot be an index key at all.
                    b.Property<string>("ACEPersonID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    // The time is nullable datetimeoffset and the user ID is free text. The
                    // database does not require one to be set when the other is.
                    b.Property<DateTimeOffset?>("AssignmentLastCardTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("AssignmentLastCardUserID")
                        .HasColumnType("nvarchar(max)");

                    // BlacklistDate, BlacklistReason, BlacklistedByUserFullName and
                    // BlacklistedByUserID are each nullable and independent of the IsBlacklist
                    // bit. The database does not require them to be filled when that bit is true.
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

                    // CreationDate and UpdateDate are non-nullable datetimeoffset, so every row
                    // carries both.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // DateOfBirth and LastAccess use SQL Server datetime, which stores no offset
                    // and rounds times to steps of .000, .003 or .007 seconds. A value ending in
                    // .005 is stored as .007.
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

                    // GenderID is a nullable int with no foreign key, so it may be null or any
                    // integer.
                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    // IsDelete is a non-nullable bit and leads both composite indexes declared
                    // below. A query that filters on it together with ACEPersonID or UniqueID can
                    // seek on those indexes.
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

                    b.Property<string>("PhoneMobile")
                        .HasColumnType("nvarchar(max)");

                    // PhotoID is a nullable foreign key to File. A person without a photo stores
                    // null.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Position")
                        .HasColumnType("nvarchar(max)");

                    // StatusInOutID is a non-nullable int with no foreign key. It stores 0 when
                    // the entity leaves it unset.
                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // Limited to 450 characters so it can be part of an index. That index is not
                    // marked unique, so two Person rows may hold the same UniqueID.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    // WasAppliedRetentionPolicy is a non-nullable bit and defaults to false for a
                    // row saved without it.
                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("PersonID");

                    // Index on the PhotoID foreign key, which EF adds for each foreign key.
                    b.HasIndex("PhotoID");

                    // Column order matters in a composite index. A filter on IsDelete and
                    // ACEPersonID can seek on this index, but a filter on ACEPersonID alone cannot
                    // seek on its leading column.
                    b.HasIndex("IsDelete", "ACEPersonID");

                    // Same layout as the previous index, but for UniqueID. It is not unique
                    // either.
                    b.HasIndex("IsDelete", "UniqueID");

                    b.ToTable("Persons");
                });

            // PersonCard links one Person to one Card through its own Guid key, with a creation
            // time, an active flag, a layout string and an optional badge File. Its indexes are
            // not unique, so the same Person and Card pair may appear in more than one row.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PersonCard", b =>
                {
                    b.Property<Guid>("PersonCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // BadgeID is a nullable foreign key to File. A row with no badge stores null.
                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    // CardID and PersonID are non-nullable Guids, matching the required
                    // relationships declared at the end. Every PersonCard must point to an
                    // existing Card and an existing Person.
                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // IsActive is a plain bit. Nothing here limits how many of a person's cards
                    // have it set.
                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("PersonID")
                        .HasColumnType("uniqueidentifier");

                    // The primary key is PersonCardID alone, not the Person and Card pair.
                    b.HasKey("PersonCardID");

                    // These three indexes are one per foreign key, so finding the cards of a
                    // person, the people on a card, or the rows using a badge file can seek.
                    // Cascade deletes also use them.
                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("PersonID");

                    b.ToTable("PersonCards");
                });

            // PreviewConfigurationSystem has the same columns as ConfigurationSystem plus PersonID
            // as a third key part. PersonID here is a string of up to 120 characters, not a Guid,
            // and no relationship to Person is declared for it.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Because PersonID is part of the key, each PersonID string can hold its own
                    // row for every Group and Key. For example, ('general', 'SmtpPort', 'a') and
                    // ('general', 'SmtpPort', 'b') can both exist.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // PreviewConfigurationSystemText follows ConfigurationSystemText, with PersonID added
            // as a fourth key part.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PreviewConfigurationSystemText", b =>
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

                    // The four-part key is at most 120 + 120 + 50 + 120 = 410 characters. As
                    // nvarchar that is 820 bytes, still under a 900-byte index key.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Setting holds only a Guid key and a binary Value. It has no name column, so a row
            // can be found only by its SettingID.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Setting", b =>
                {
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Value is nullable varbinary(max). The database places no structure on its
                    // bytes.
                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    b.HasKey("SettingID");

                    b.ToTable("Settings");
                });

            // Relationships are declared in a second pass, after every entity type above exists.
            // Calling Entity again with the same type name returns that type's builder, so these
            // settings add to the earlier ones instead of replacing them. WithMany with no
            // argument means File has no collection navigation back to templates.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID");
                });

            // An optional many-to-one link from File to LegalDocument, with no collection
            // navigation on LegalDocument.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
                {
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            // The navigation is named Photo, while the foreign key is PhotoID. No OnDelete is
            // given, so EF Core's default for optional links applies. Under that default, the
            // database does not cascade or null the column: deleting a File that a Person still
            // references fails unless EF has the referencing Person loaded and nulls PhotoID
            // first.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Person", b =>
                {
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PersonCard", b =>
                {
                    // The Badge link is optional with no OnDelete, so it follows the same default
                    // as the Person photo link.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Both required links cascade in the database, and both Card and Person expose
                    // a PersonCards collection. Deleting a Person that has three PersonCard rows
                    // also deletes those three rows. Deleting a Card removes every PersonCard that
                    // names it.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.Card", "Card")
                        .WithMany("PersonCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // IsRequired matches the non-nullable PersonID column. A PersonCard cannot be
                    // saved without a Person, and removing its Person removes it through the
                    // cascade.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.Person", "Person")
                        .WithMany("PersonCards")
                        .HasForeignKey("PersonID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
#pragma warning restore 612, 618
        }
    }
}
