/*
 * Adds one operator permission row, keyed "PinLocksManage", to the ConfigurationSystems key-value
 * table, and removes it again on rollback. Up and Down both address the row by its composite key
 * of Group and Key, so one reverses the other. BuildTargetModel records the whole SQL Server
 * model, including every seeded row, as it stands once this migration is applied. Entity Framework
 * compares that recorded model with the current one when it builds the next migration, so the
 * seeded PinLocksManage entry has to appear there to match the row Up inserts.
 */
using System;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations;

/// <summary>
/// The DbContext attribute binds this migration to CMContext, so it is listed and applied only for
/// that context. The Migration attribute gives the ID string that Entity Framework sorts by to
/// order migrations and stores in its history table once the migration has been applied.
/// </summary>
[DbContext(typeof(CMContext))]
[Migration("20231206112654_AddPinLockPermissions")]
public class AddPinLockPermissions : Migration
{
    /// <summary>
    /// Applies the change: a single row insert with no schema changes, so applying or reverting it
    /// leaves every table's structure as it was.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Columns and values pair by position: Group "operator", Key "PinLocksManage",
        // AdditionalValue null and Value "1". Group and Key form the table's primary key, so the
        // insert fails if a row with that pair already exists, and the whole migration fails with
        // it.
        migrationBuilder.InsertData(
            table: "ConfigurationSystems",
            columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
            values: new object[] { "operator", "PinLocksManage", null, "1" }
            );
    }

    /// <summary>
    /// Reverts Up by deleting the same row. It touches no other configuration row, so values added
    /// by other migrations or by users stay in place.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The row is found by the full composite key, both Group and Key, so only the single row
        // Up inserted matches. Matching on Key alone could also hit a row with the same Key in
        // another Group.
        migrationBuilder.DeleteData(
            table: "ConfigurationSystems",
            keyColumns: new[] { "Group", "Key" },
            keyValues: new object[] { "operator", "PinLocksManage" }
            );
    }

    /// <summary>
    /// Describes the complete model after this migration, not only the change it makes. Entity
    /// Framework reads it as the starting point when it compares models for the next migration. If
    /// this description and the real database differ, later migrations may recreate tables or seed
    /// rows that already exist.
    /// </summary>
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
        // MaxIdentifierLength 128 matches SQL Server's limit on identifier names. Entity Framework
        // shortens longer generated names, such as constraint and index names, to fit within it.
        modelBuilder
            .HasAnnotation("ProductVersion", "8.0.0")
            .HasAnnotation("Relational:MaxIdentifierLength", 128);

        // Sets identity columns as the default value strategy for integer keys on SQL Server.
        // Every key recorded below is a Guid or a string, so no column here becomes an identity
        // column.
        SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

        // ConfigurationSystem is a key-value store where each setting is one row, found by Group
        // and Key, holding a Value and an optional AdditionalValue.
        modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystem", b =>
        {
            // Group and Key are capped at 120 characters each. The combined primary key is then
            // 240 characters, or 480 bytes in nvarchar, which is within SQL Server's 900-byte
            // limit for an index key.
            b.Property<string>("Group")
                .HasMaxLength(120)
                .HasColumnType("nvarchar(120)");

            b.Property<string>("Key")
                .HasMaxLength(120)
                .HasColumnType("nvarchar(120)");

            // AdditionalValue and Value are nullable nvarchar(max) strings. Numbers, flags and
            // JSON are all stored as text, so readers must parse them; "365", for example, is
            // stored as text and not as an integer.
            b.Property<string>("AdditionalValue")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("Value")
                .HasColumnType("nvarchar(max)");

            // The composite key means a Key name can repeat across groups, but it can appear only
            // once within a group.
            b.HasKey("Group", "Key");

            b.ToTable("ConfigurationSystems");

            // Seed rows are matched to properties by name. A row that leaves out AdditionalValue
            // seeds it as null. The snapshot must list the PinLocksManage row that Up inserts, or
            // the next migration would issue another insert for it. Any row changed or removed
            // here would make the next migration generate a matching update or delete.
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
                }
            );
        });

        // ConfigurationSystemText stores per-language text entries. It shares the Group and Key
        // naming of ConfigurationSystem but has no foreign key to it, so the two tables are linked
        // only by matching values.
        modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystemText", b =>
        {
            b.Property<string>("Group")
                .HasMaxLength(120)
                .HasColumnType("nvarchar(120)");

            b.Property<string>("Key")
                .HasMaxLength(120)
                .HasColumnType("nvarchar(120)");

            // Language is capped at 50 characters. The key then totals 120 + 120 + 50 = 290
            // characters, which is 580 bytes.
            b.Property<string>("Language")
                .HasMaxLength(50)
                .HasColumnType("nvarchar(50)");

            // IsEnabled is a non-nullable bool, so every text row must carry an explicit true or
            // false.
            b.Property<bool>("IsEnabled")
                .HasColumnType("bit");

            b.Property<string>("Value")
                .HasColumnType("nvarchar(max)");

            // Language is part of the key, so one Group and Key pair can hold one row per
            // language. Adding a second row with the same three values violates the key.
            b.HasKey("Group", "Key", "Language");

            b.ToTable("ConfigurationSystemTexts");
        });

        // EmailTemplate rows are keyed by Guid and can point to a stored File through the optional
        // FileID.
        modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
        {
            // ValueGeneratedOnAdd lets Entity Framework supply a Guid when an entity is added with
            // the default empty key. Explicitly set keys, like the seeded ones, are kept as given.
            b.Property<Guid>("EmailTemplateID")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<string>("BindCarbonCopy")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("CarbonCopy")
                .HasColumnType("nvarchar(max)");

            // EmailTemplateTypeID is a plain int with no foreign key or check constraint. The
            // database accepts any integer, and the seeds use 0 and 1.
            b.Property<int>("EmailTemplateTypeID")
                .HasColumnType("int");

            // FileID is nullable, so the relationship set up at the end is optional and a template
            // can exist without a file, as both seeded templates do.
            b.Property<Guid?>("FileID")
                .HasColumnType("uniqueidentifier");

            b.Property<string>("Subject")
                .HasColumnType("nvarchar(max)");

            b.HasKey("EmailTemplateID");

            // This index on FileID backs the foreign key, so lookups of templates by file and
            // checks when a File is deleted don't need to scan the table.
            b.HasIndex("FileID");

            b.ToTable("EmailTemplates");

            // The seeded templates have fixed Guids so that later migrations can update or delete
            // these exact rows by key. Only the type and subject are set; CarbonCopy,
            // BindCarbonCopy and FileID stay null.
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
                }
            );
        });

        // File stores uploaded content and its metadata in one row.
        modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
        {
            b.Property<Guid>("FileID")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<string>("Comment")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("ContentType")
                .HasColumnType("nvarchar(max)");

            // CreationDate and ExpirationDate are nullable datetimeoffset values, so they keep the
            // UTC offset and a file can lack either date.
            b.Property<DateTimeOffset?>("CreationDate")
                .HasColumnType("datetimeoffset");

            b.Property<DateTimeOffset?>("ExpirationDate")
                .HasColumnType("datetimeoffset");

            // FileValue holds the whole content as varbinary(max), so reading the entity loads
            // every byte into memory unless the query leaves this column out.
            b.Property<byte[]>("FileValue")
                .HasColumnType("varbinary(max)");

            b.Property<string>("OriginalName")
                .HasColumnType("nvarchar(max)");

            // Size is a 32-bit int, so the largest value it can record is 2,147,483,647 bytes.
            b.Property<int>("Size")
                .HasColumnType("int");

            b.HasKey("FileID");

            b.ToTable("Files");
        });

        // MobileAccessInvite keeps at most one email and invite link per CardId, because CardId
        // alone is the key.
        modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.MobileAccessInvite", b =>
        {
            // CardId has no explicit max length, so as a string key on SQL Server it gets
            // nvarchar(450). That is 450 × 2 = 900 bytes, the largest size a key column can have
            // and still fit the index limit.
            b.Property<string>("CardId")
                .HasColumnType("nvarchar(450)");

            b.Property<string>("Email")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("InviteLink")
                .HasColumnType("nvarchar(max)");

            // Because the key is only CardId, saving a second invite for the same card must update
            // the existing row rather than insert a new one.
            b.HasKey("CardId");

            b.ToTable("MobileAccessInvites");
        });

        // PreviewConfigurationSystem has the same columns as ConfigurationSystem plus PersonID, so
        // it can hold a separate copy of each setting per PersonID.
        modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PreviewConfigurationSystem", b =>
        {
            b.Property<string>("Group")
                .HasMaxLength(120)
                .HasColumnType("nvarchar(120)");

            b.Property<string>("Key")
                .HasMaxLength(120)
                .HasColumnType("nvarchar(120)");

            // PersonID is a 120-character string, not a Guid or a foreign key, so the database
            // does not check it against any person table.
            b.Property<string>("PersonID")
                .HasMaxLength(120)
                .HasColumnType("nvarchar(120)");

            b.Property<string>("AdditionalValue")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("Value")
                .HasColumnType("nvarchar(max)");

            // The three-part key totals 360 characters, or 720 bytes. A given Group and Key can
            // appear once for each PersonID.
            b.HasKey("Group", "Key", "PersonID");

            b.ToTable("PreviewConfigurationSystems");
        });

        // PreviewConfigurationSystemText follows the same pattern for texts: the
        // ConfigurationSystemText columns with PersonID added to the key.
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

            // This four-part key is the widest here: 120 + 120 + 50 + 120 = 410 characters, or 820
            // bytes, still under the 900-byte key limit. Widening any of these columns could push
            // it past that limit.
            b.HasKey("Group", "Key", "Language", "PersonID");

            b.ToTable("PreviewConfigurationSystemTexts");
        });

        // Setting holds opaque binary values keyed by Guid. The schema gives no name or type for
        // the bytes, so reading them depends entirely on the code that wrote them.
        modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Setting", b =>
        {
            b.Property<Guid>("SettingID")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            // Value is nullable varbinary(max), so a Setting row can exist with no content.
            b.Property<byte[]>("Value")
                .HasColumnType("varbinary(max)");

            b.HasKey("SettingID");

            b.ToTable("Settings");
        });

        // This second Entity call for EmailTemplate adds to the configuration made earlier rather
        // than replacing it. The relationship is set here, after File has been defined, so both
        // ends of it exist when it is recorded.
        modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
        {
            // Each template refers to at most one File, and a File can be used by many templates.
            // WithMany has no argument, so File has no collection of its templates. The nullable
            // FileID makes the link optional.
            b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "File")
                .WithMany()
                .HasForeignKey("FileID");

            // Registers File as the navigation property on EmailTemplate, so queries can load the
            // related file through it, for example with Include.
            b.Navigation("File");
        });
    }
}
