/*
 * Adds one seed row to the ConfigurationSystems table and can take it out again. The row has Group
 * "operator", Key "PersonPin", Value "1" and no AdditionalValue. Up inserts the row and Down
 * deletes it by its composite key (Group, Key), so the two are exact opposites for that single
 * row. BuildTargetModel describes the whole model as it stands once this migration is applied,
 * every seeded row included. Entity Framework Core compares that description with the current
 * model when it works out the next migration, so it has to stay in step with the entity
 * configuration. Every column type named here is a SQL Server type.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    /// <summary>
    /// Ties this migration to CMContext, so the migration tools apply it only for that context. The
    /// string in the Migration attribute is the migration's identifier. Migrations of one context
    /// run in the order of those identifiers, and the identifier is also recorded in the history
    /// table once the migration is applied.
    /// </summary>
    [DbContext(typeof(CMContext))]
    [Migration("20230920135601_AddPinConfigurationKey")]
    public class AddPinConfigurationKey : Migration
    {
        /// <summary>
        /// Applies the migration by adding exactly one configuration row. Nothing in the schema
        /// changes.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The values array is matched to the columns array by position, so ("operator",
            // "PersonPin", null, "1") lands as Group, Key, AdditionalValue and Value in that
            // order, and reordering one array without the other shifts the data. The null becomes
            // a database NULL. Group and Key together form the primary key, so the insert fails
            // with a key violation if a row ("operator", "PersonPin") already exists.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    {"operator", "PersonPin", null, "1"}
                });
        }

        /// <summary>
        /// Reverts Up. It removes only the row Up added and leaves every other configuration row
        /// alone.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The delete matches on both key columns. Value and AdditionalValue are not checked,
            // so the row is removed even if it was edited after Up ran. If no such row exists,
            // nothing is deleted.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "operator", "PersonPin"});
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Sets 128 as the longest identifier the model may use, which is SQL Server's limit
            // for table, column and constraint names.
            modelBuilder
                .HasAnnotation("ProductVersion", "7.0.2")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Makes SQL Server IDENTITY the default value-generation strategy for integer keys. No
            // key in this model is an integer, so it changes none of the columns shown.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Configuration rows are plain string pairs grouped by a group name. The entity has no
            // generated key, so callers must supply both Group and Key for every row.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key are key columns, so they need a bounded length instead of
                    // nvarchar(max). With two bytes per character, 120 + 120 characters make 480
                    // bytes, which fits SQL Server's 900-byte limit for a clustered index key.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // No IsRequired call is made, so AdditionalValue is nullable. Most seeded rows
                    // leave it null, and only a few set it to "1".
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value is also nullable and unbounded. Every setting is kept as text,
                    // including numbers, so "365" or "465" must be converted by whoever reads it.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Neither column is unique on its own. "operator" and "general" each hold many
                    // keys, and the same Key text could appear once under each group, e.g.
                    // ("operator", "X") and ("general", "X").
                    b.HasKey("Group", "Key");

                    // Up and Down name this same table as a plain string. If the table is renamed
                    // here, those calls must change with it, or they address a table that no
                    // longer exists.
                    b.ToTable("ConfigurationSystems");

                    // Each anonymous object is one seeded row, and any property it leaves out is
                    // stored as null. The operator/PersonPin row in this list matches what Up
                    // inserts, so the model and the database agree once the migration is applied.
                    // The locale rows, such as "de-DE" and "en-US", hold a JSON object with
                    // "value", "name" and "templates" (dateTemplate, timeTemplate) entries. Their
                    // "value" is "1" only for de-DE and en-US and "0" for the rest. Spacing
                    // differs between entries, so they agree as JSON but not as raw text.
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

            // Holds per-language text for Group/Key pairs. No relationship to ConfigurationSystem
            // is declared, so the database does not demand a matching configuration row. The
            // entity has no seed data.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    // This column and Key use the same 120-character bound as in
                    // ConfigurationSystem, so the same Group/Key values fit both tables.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Language is a key column, so it needs a bound too. Fifty characters take 100
                    // bytes in nvarchar.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // IsEnabled is a non-nullable bool mapped to bit, so every row has a value. No
                    // database default is configured here.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Each Group/Key pair may have one row per language. The key size is 240 + 240
                    // + 100 = 580 bytes, within the 900-byte clustered index limit.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // Email templates have a type number, a subject, carbon-copy text and an optional
            // attached file. Their link to File is configured in the second EmailTemplate block
            // further down.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    // The Guid key is marked as generated on add, so Entity Framework supplies a
                    // value when an entity is added with Guid.Empty in this property.
                    b.Property<Guid>("EmailTemplateID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("BindCarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    // EmailTemplateTypeID is a required int with no range constraint in the model.
                    // The two seeded templates use 0 and 1.
                    b.Property<int>("EmailTemplateTypeID")
                        .HasColumnType("int");

                    // FileID is a nullable Guid, so a template can exist without a file. Both
                    // seeded templates leave it null.
                    b.Property<Guid?>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Subject")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("EmailTemplateID");

                    // The index serves lookups and joins on the FileID foreign key. SQL Server
                    // does not index foreign key columns by itself.
                    b.HasIndex("FileID");

                    b.ToTable("EmailTemplates");

                    // Seeded rows must state their key even though the key is normally generated.
                    // The GUIDs are fixed so that later migrations recognise these rows as the
                    // same ones and do not delete and re-insert them. Omitted columns, such as
                    // CarbonCopy and FileID, are stored as null.
                    b.HasData(
                        new
                        {
                            EmailTemplateID = new Guid("dc1bbf4e-57c6-4913-9df1-344579a37a2a"),
                            EmailTemplateTypeID = 0,
                            Subject = "Invite cardholder",
                        },
                        new
                        {
                            EmailTemplateID = new Guid("f55a0f2d-30cf-4946-8ddd-2894519979bd"),
                            EmailTemplateTypeID = 1,
                            Subject = "Invite installer",
                        });
                });

            // Stores uploaded files with their bytes, metadata and optional dates in one table.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate and ExpirationDate are nullable datetimeoffset columns, which
                    // keep the UTC offset alongside the time.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // FileValue holds the whole content inside the row as varbinary(max), so
                    // reading a File entity loads its bytes unless the query projects them away.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a required int. Its largest value is 2,147,483,647, so sizes above
                    // that cannot be recorded in this column.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.ToTable("Files");
                });

            // Keyed by CardId alone, so each card has at most one invite row. A second invite for
            // the same card conflicts with the first unless the first is updated or removed.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.MobileAccessInvite", b =>
                {
                    // nvarchar(450) is 900 bytes, the largest string that still fits SQL Server's
                    // clustered index key limit. That bound is what lets a string column serve as
                    // the key here.
                    b.Property<string>("CardId")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("InviteLink")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("CardId");

                    b.ToTable("MobileAccessInvites");
                });

            // Has the same shape as ConfigurationSystem but adds PersonID to the key, so one
            // Group/Key pair can carry a separate value for each person.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // PersonID is a key column with a 120-character bound. It makes the key 240 +
                    // 240 + 240 = 720 bytes.
                    b.Property<string>("PersonID")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // For example, ("operator", "PersonPin", "p1") and ("operator", "PersonPin",
                    // "p2") can both exist, but repeating one of those triples breaks the key.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // Has the same shape as ConfigurationSystemText but adds PersonID to the key, giving
            // one text per group, key, language and person.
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

                    // The four key columns add up to 240 + 240 + 100 + 240 = 820 bytes, still
                    // under the 900-byte limit. A longer Language or PersonID bound could push the
                    // key past it.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // Each setting is an opaque binary value identified only by its generated Guid. No
            // name column exists, so callers must already know the SettingID they want.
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

            // A second Entity call for the same entity name adds to the earlier EmailTemplate
            // configuration instead of replacing it. Here it contributes only the relationship.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    // Many templates may point to one file. WithMany() is given no collection, so
                    // File has no navigation back to its templates. The relationship uses the
                    // nullable FileID column, so it is optional.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID");

                    // Registers File as the navigation property on EmailTemplate that goes with
                    // the relationship configured above.
                    b.Navigation("File");
                });
#pragma warning restore 612, 618
        }
    }
}
