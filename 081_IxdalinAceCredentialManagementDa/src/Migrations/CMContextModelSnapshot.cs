/*
 * Describes the full SQL Server schema of the credential management database context for EF Core
 * migrations. It covers a grouped key-value configuration table with its seeded defaults,
 * per-language configuration texts, email templates, stored files, mobile access invites and
 * opaque binary settings. BuildModel registers each entity by its fully qualified name string and
 * maps its columns, keys and table. It then seeds rows with HasData for configuration entries and
 * email templates. The one relationship, from email templates to files, is wired in a second block
 * after every entity is declared. When a migration is added, the tooling compares the DbContext's
 * live model against this snapshot, so the two have to describe the same schema.
 */
using System;
using Ixdalin.Ace.CredentialManagement.Data;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    [DbContext(typeof(CMContext))]
    partial class CMContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// The migrations tooling calls this to rebuild the model as it stood after the latest
        /// migration. Editing it by hand shifts that baseline, so the next migration's diff would
        /// leave out real changes or contain invented ones. Entities are named by string rather
        /// than by CLR type, so this compiles even when a model class is renamed or removed. A
        /// renamed class then no longer matches the string here, and the diff treats it as a
        /// different entity.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // MaxIdentifierLength 128 matches SQL Server's identifier limit. Names that EF derives
            // for keys, indexes and foreign key constraints are shortened to fit within it.
            // ProductVersion records which EF Core release wrote the snapshot.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.3")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Makes IDENTITY the default value generation for integer keys on SQL Server. Every
            // key below is a string or a Guid, so this changes none of the columns shown. It would
            // apply to an int or long key added later.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            // Grouped key-value settings. Each row is addressed by Group plus Key, holds its main
            // setting in Value and an optional second value in AdditionalValue. Both values are
            // free text, so any number, flag or JSON stored here has to be parsed by whatever
            // reads it.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group is the first key column. With SQL Server's default clustered primary
                    // key, rows are ordered by Group and then by Key, so reading every setting of
                    // one group is a single range scan. The 120-character limit also binds every
                    // seeded group name.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Key has the same 120-character limit as Group. A seed row or insert with a
                    // longer key is rejected by the database when the migration or the insert
                    // runs.
                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // AdditionalValue is nullable. Seed rows that leave it out store NULL, so code
                    // reading a setting has to handle a missing second value.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value is nvarchar(max) and not part of the key, so it has no length limit
                    // and can hold the JSON locale descriptions seeded below. SQL Server cannot
                    // use an nvarchar(max) column as an index key column, so settings cannot be
                    // looked up by value through an index.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The composite key makes each Group and Key pair unique. The same Key may
                    // appear under two groups, but two seed rows with the same pair fail model
                    // validation. HasData also identifies seed rows by this pair, so changing a
                    // Key reads as deleting one row and inserting another.
                    b.HasKey("Group", "Key");

                    // The null table builder maps the entity to ConfigurationSystems in the
                    // default schema with no extra table options.
                    b.ToTable("ConfigurationSystems", (string)null);

                    // Seeds defaults in the groups operator and general. Each anonymous object is
                    // matched to the entity's properties by name and has to supply both key parts.
                    // Rows are keyed, so their order and interleaving of groups don't matter. The
                    // next migration diffs these rows by key: an edited Value becomes an update
                    // that overwrites the live row, and a removed object becomes a delete. Numbers
                    // are kept as text, for example RetentionPeriodDays is the string 365. Locale
                    // rows use culture names as keys, with JSON holding value, name and
                    // templates.dateTemplate and templates.timeTemplate.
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
                            AdditionalValue = "1",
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
                            Value = "1",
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
                            Value = "{\"value\": \"1\", \"name\": \"Arabic (Egypt)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}"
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
                            Value = "{\"value\": \"1\", \"name\": \"Spanish (Argentina)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },

                        new
                        {
                            Group = "general",
                            Key = "fr-FR",
                            Value = "{\"value\": \"1\", \"name\": \"French (France)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },

                        new
                        {
                            Group = "general",
                            Key = "hu-HU",
                            Value = "{\"value\": \"1\", \"name\": \"Hungarian (Hungary)\", \"templates\": {\"dateTemplate\": \"yyyy. MM. dd.\", \"timeTemplate\": \"HH:mm\"}}"
                        },

                        new
                        {
                            Group = "general",
                            Key = "ja-JP",
                            Value = "{\"value\": \"1\", \"name\": \"Japanese (Japan)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },

                        new
                        {
                            Group = "general",
                            Key = "nl-NL",
                            Value = "{\"value\": \"1\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"dd-MM-yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },

                        new
                        {
                            Group = "general",
                            Key = "pl-PL",
                            Value = "{\"value\": \"1\", \"name\": \"Polish (Poland)\", \"templates\": {\"dateTemplate\": \"yyyy-MM-dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },

                        new
                        {
                            Group = "general",
                            Key = "pt-BR",
                            Value = "{\"value\": \"1\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },

                        new
                        {
                            Group = "general",
                            Key = "ru-RU",
                            Value = "{\"value\": \"1\", \"name\": \"Russian (Russia)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },

                        new
                        {
                            Group = "general",
                            Key = "ro-RO",
                            Value = "{\"value\": \"1\", \"name\": \"Romanian (Romania)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },

                        new
                        {
                            Group = "general",
                            Key = "tr-TR",
                            Value = "{\"value\": \"1\", \"name\": \"Turkish (Turkey)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        },

                        new
                        {
                            Group = "general",
                            Key = "zh-CN",
                            Value = "{\"value\": \"1\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },

                        new
                        {
                            Group = "general",
                            Key = "zh-TW",
                            Value = "{\"value\": \"1\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
                        },

                        new
                        {
                            Group = "general",
                            Key = "uk-UA",
                            Value = "{\"value\": \"1\", \"name\": \"Ukrainian (Ukraine)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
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
                            AdditionalValue = "465",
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
                            Key = "Ixdalin_BackendUrl",
                            Value = "1",
                            AdditionalValue = ""
                        },

                        new
                        {
                            Group = "general",
                            Key = "Ixdalin_FrontChannelUrl",
                            Value = "1",
                            AdditionalValue = ""
                        },

                        new
                        {
                            Group = "general",
                            Key = "Ixdalin_BackendConnectionEnabled",
                            Value = "0",
                           
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonEmail",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonDepartment",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonPosition",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonCompany",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonPersNo",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonUploadPhoto",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonDateOfBirth",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonGender",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonTitle",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonLicensePlateNumber",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonPhoneNumber",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonCountry",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonCity",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonStreetAndNumber",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonZipCode",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonPatronymic",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonFirstName",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonLastName",
                            Value = "1",
                            AdditionalValue = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonClass",
                            Value = "1",
                            AdditionalValue = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonNotes",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonGeneralInformationArea",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonGeneralInformationAreaHeader",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonCompanyDetailsArea",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonCompanyDetailsAreaHeader",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonPhoto",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonCapturePhoto",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonPin",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonCardsArea",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonCardsAreaHeader",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonAuthArea",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonAuthAreaHeader",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonAuthFrom",
                            Value = "1",
                        },

                        new
                        {
                            Group = "operator",
                            Key = "PersonAuthUntil",
                            Value = "1",
                        },
                        
                        new 
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_companyName",
                            Value = "1",
                        },

                        new 
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_firstName",
                            Value = "1",
                        },

                        new 
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_lastName",
                            Value = "1",
                        },

                        new 
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_email",
                            Value = "1",
                        },

                        new 
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_phoneNumber",
                            Value = "1",
                        },

                        new 
                        {
                            Group = "general",
                            Key = "MA_Ixdalin_Installer_notes",
                            Value = "1",
                        });
                });

            // Per-language texts for configuration entries. The key adds Language to Group and
            // Key, so one setting can carry one text per language. No relationship to
            // ConfigurationSystem is declared, so the database does not require a matching
            // configuration row. No seed rows are defined, so this table starts out empty.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    // Same 120-character width as ConfigurationSystem.Group, so any group name
                    // valid there also fits here.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Key matches the ConfigurationSystem column width as well. The link to a
                    // configuration entry exists only through equal values and is not enforced by
                    // a foreign key.
                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // Language is capped at 50 characters and is the last key column. Culture
                    // names such as those used as locale keys in the seed data fit well within it.
                    b.Property<string>("Language")
                        .HasMaxLength(50)
                        .HasColumnType("nvarchar(50)");

                    // A non-nullable bool maps to a NOT NULL bit column, so every row carries a
                    // flag. When the property is left at its default, EF writes false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    // The text itself is nullable and unbounded, and it is not indexed.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The key order Group, Key, Language keeps all languages of one entry next to
                    // each other in the clustered index. Fetching every translation of one setting
                    // is therefore a single range.
                    b.HasKey("Group", "Key", "Language");

                    // Maps to ConfigurationSystemTexts in the default schema, using the same
                    // null-builder form as the other tables.
                    b.ToTable("ConfigurationSystemTexts", (string)null);
                });

            // Email templates, identified by a Guid, each with a numeric type, a subject, two
            // carbon copy fields and an optional link to a stored File through FileID.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key lets EF create the value when a new
                    // template is added with an empty Guid. Seed rows still need explicit ids,
                    // which is why the HasData entries below carry fixed Guids.
                    b.Property<Guid>("EmailTemplateID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // An unbounded, nullable string. The schema imposes no address format, so
                    // parsing and validating it is up to the code that sends mail.
                    b.Property<string>("BindCarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    // Same shape as BindCarbonCopy: nullable free text with no format rule in the
                    // schema.
                    b.Property<string>("CarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    // The type is a plain int with no foreign key, check constraint or unique
                    // index. The seeds use 0 and 1, readers map the numbers to meanings
                    // themselves, and nothing stops two templates from sharing a type.
                    b.Property<int>("EmailTemplateTypeID")
                        .HasColumnType("int");

                    // Nullable, so a template can exist without a file. This is the foreign key
                    // column that the relationship block at the end of the method connects to
                    // File.
                    b.Property<Guid?>("FileID")
                        .HasColumnType("uniqueidentifier");

                    // The subject line is nullable and unbounded. It is the only text the seed
                    // rows fill in.
                    b.Property<string>("Subject")
                        .HasColumnType("nvarchar(max)");

                    // A single-column Guid primary key. Seeded templates are found and diffed by
                    // this value.
                    b.HasKey("EmailTemplateID");

                    // A non-unique index on FileID. Several templates can point to the same file,
                    // and finding the templates for a file avoids a table scan.
                    b.HasIndex("FileID");

                    // Maps to EmailTemplates in the default schema.
                    b.ToTable("EmailTemplates", (string)null);

                    // Two templates with fixed ids and types 0 and 1, with only Subject set, so
                    // their other columns start as NULL. Changing one of these Guids makes the
                    // next migration delete the old row and insert a new one, which discards any
                    // edits made to that row in a live database.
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

            // Stored files, with the content bytes kept in the database next to their metadata.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
                {
                    // A Guid key generated on add, like EmailTemplateID. This is the value that
                    // EmailTemplate.FileID refers to.
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // A free-text comment that is nullable and unbounded.
                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    // The content type is stored as given, with no length limit or format check in
                    // the schema.
                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // datetimeoffset keeps the UTC offset together with the moment it was
                    // recorded. The date is nullable, so a file can have no recorded creation
                    // time.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // Also nullable, so a file can have no expiry. The schema does not require
                    // ExpirationDate to fall after CreationDate.
                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // varbinary(max) holds up to 2 GB per value on SQL Server. Loading a File
                    // entity brings this whole column into memory unless the query projects it
                    // away.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // The upload name is kept as nullable, unbounded text.
                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a NOT NULL 32-bit int, so its largest value is 2,147,483,647 and it
                    // defaults to 0. The schema does not tie it to the actual length of FileValue.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    // A single Guid key, which is the target of the EmailTemplate foreign key.
                    b.HasKey("FileID");

                    // Maps to Files in the default schema.
                    b.ToTable("Files", (string)null);
                });

            // Mobile access invites keyed by CardId, each holding an email address and an invite
            // link. The key allows at most one invite row per card id.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.MobileAccessInvite", b =>
                {
                    // A string key with no max length maps to nvarchar(450) on SQL Server. This
                    // keeps the 900-byte clustered key within the engine's limit, and longer ids
                    // are rejected by the database.
                    b.Property<string>("CardId")
                        .HasColumnType("nvarchar(450)");

                    // The email address is nullable and unbounded, and the schema does not index
                    // it or require it to be unique.
                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    // The invite link is stored as plain nullable text of any length.
                    b.Property<string>("InviteLink")
                        .HasColumnType("nvarchar(max)");

                    // CardId alone is the primary key, so saving a second invite for the same card
                    // id conflicts with the first.
                    b.HasKey("CardId");

                    // Only the table name is passed here. This maps to MobileAccessInvites in the
                    // default schema, the same as the null-builder form used for the other tables.
                    b.ToTable("MobileAccessInvites");
                });

            // Settings that hold opaque binary values keyed only by a Guid. The schema gives a
            // setting no name or type, so the reading code has to know which id to ask for and how
            // to decode its bytes.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Setting", b =>
                {
                    // A Guid generated on add when left empty, and the only way to address a
                    // setting.
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // Nullable varbinary(max), so a setting can hold no bytes at all or a blob of
                    // up to 2 GB.
                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    // A single-column primary key on SettingID.
                    b.HasKey("SettingID");

                    // Maps to Settings in the default schema.
                    b.ToTable("Settings", (string)null);
                });

            // Calling Entity again with the same name returns the EmailTemplate builder configured
            // above and only adds the relationship. The call is placed after File is declared, so
            // both ends exist.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    // A template points to at most one File, and WithMany() with no argument gives
                    // File no collection of templates. FileID is nullable, so the relationship is
                    // optional. With no OnDelete given, EF's default for optional relationships
                    // applies. Deleting a File does not cascade: EF sets FileID to null on tracked
                    // templates, while the database constraint takes no action. As a result,
                    // deleting a file that untracked template rows still reference fails with a
                    // foreign key violation.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID");

                    // Registers File as the navigation on EmailTemplate for this relationship, so
                    // a query with Include fills it in from the matching FileID.
                    b.Navigation("File");
                });
#pragma warning restore 612, 618
        }
    }
}
