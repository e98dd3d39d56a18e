using System;
using System.Security.Claims;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

namespace Ixdalin.Ace.CredentialManagement.Data.Migrations
{
    public partial class InitDB : Migration
    {
        /// <summary>
        /// This snapshot is what EF Core diffs the next migration against, so it has to match the
        /// model exactly as it stood after this migration. A hand edit here makes the next
        /// migration add, drop or reseed things that don't match the real database.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The identity strategy applies only to integer keys. Every key in this model is a
            // Guid or a string, so no identity columns are created. 128 is SQL Server's limit on
            // identifier length.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.11")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // A Card row carries only the card data. A card is tied to a person through
            // PersonCards, not through a column here.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Card", b =>
                {
                    // If the caller leaves the Guid empty, EF Core fills it in when the row is
                    // added, so inserts need not set it.
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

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

                    // CardTypeID is a non-nullable int, so a card always has a type value, and 0
                    // when none is set in code.
                    b.Property<int>("CardTypeID")
                        .HasColumnType("int");

                    b.Property<string>("MobileEmail")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("MobileInvite")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // Key-value settings with a composite key of Group and Key. Both parts are limited to
            // 120 characters so they fit in the primary key index.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // AdditionalValue is nullable. Most seeded rows leave it unset, and only some
                    // carry "1".
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Group", "Key");

                    b.ToTable("ConfigurationSystems");

                    // These rows are seeded through HasData and keyed by Group plus Key. Renaming
                    // a Key or moving it to another Group makes a later migration delete the old
                    // row and insert a new one, so any value saved under the old key is lost. Two
                    // rows with the same Group and Key would break the composite primary key on
                    // insert.
                    b.HasData(new {Group = "operator", Key = "CanAssignmentCard", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingEnabled", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingCalloutText", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingExemptCalloutText", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingBlacklistedBy", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingCanRemove", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingCanExempt", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingReasonEnabled", AdditionalValue = "1", Value = "1"

                        }, new {Group = "operator", Key = "BlacklistingReasonDialogEnabled", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingReasonDialogHintText", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingReasonDialogLableText", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingReasonDialogModaleText", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingReasonDialogTextField", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingSuccessDialogEnabled", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingSuccessDialogModaleText", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingWarningDialogEnabled", Value = "1"}, new
                        {Group = "operator", Key = "BlacklistingWarningDialogModaleText", Value = "1"}, new
                        {Group = "operator", Key = "PersonDeleteSuccessDialogEnabled", Value = "1"}, new
                        {Group = "operator", Key = "PersonDeleteSuccessDialogModaleText", Value = "1"}, new
                        {Group = "operator", Key = "PersonDeleteWarningDialogEnabled", Value = "1"}, new
                        {Group = "operator", Key = "PersonDeleteWarningDialogModaleText", Value = "1"}, new
                        {Group = "general", Key = "IxdalinSupergraphic", Value = "1"}, new
                        {Group = "general", Key = "IxdalinLogo", Value = "1"}, new
                        {Group = "general", Key = "RetentionPeriodDays", Value = "365"}, new
                        {Group = "general", Key = "DefaultDocumentExpPeriodDays", Value = "365"}, new
                        {Group = "general", Key = "DefaultDocumentWarningPeriodDays", Value = "30"}, new
                        {Group = "general", Key = "BuildingCapacity", Value = "100"}, new
                        {Group = "general", Key = "DocumentUploadMode", Value = "1"}, new
                        {Group = "general", Key = "ar-EG",
                            Value =
                                "{\"value\": \"0\", \"name\": \"Arabic (Egypt)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"hh:mm a\"}}"
                        }, new
                        {Group = "general", Key = "de-DE",
                            Value =
                                "{\"value\": \"1\", \"name\": \"German (Germany)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        }, new
                        {Group = "general", Key = "en-US",
                            Value =
                                "{\"value\":\"1\", \"name\":\"English (United States)\",\"templates\": {\"dateTemplate\":\"MM/dd/yyyy\",\"timeTemplate\":\"hh:mm a\"}}"
                        }, new
                        {Group = "general", Key = "es-AR",
                            Value =
                                "{\"value\": \"0\", \"name\": \"Spanish (Argentina)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}"
                        }, new
                        {Group = "general", Key = "fr-FR",
                            Value =
                                "{\"value\": \"0\", \"name\": \"French (France)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm a\"}}"
                        }, new
                        {Group = "general", Key = "hu-HU",
                            Value =
                                "{\"value\": \"0\", \"name\": \"Hungarian (Hungary)\", \"templates\": {\"dateTemplate\": \"yyyy. MM. dd.\", \"timeTemplate\": \"HH:mm\"}}"
                        }, new
                        {Group = "general", Key = "nl-NL",
                            Value =
                                "{\"value\": \"0\", \"name\": \"Dutch (Netherlands)\", \"templates\": {\"dateTemplate\": \"dd-MM-yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        }, new
                        {Group = "general", Key = "pl-PL",
                            Value =
                                "{\"value\": \"0\", \"name\": \"Polish (Poland)\", \"templates\": {\"dateTemplate\": \"yyyy-MM-dd\", \"timeTemplate\": \"HH:mm\"}}"
                        }, new
                        {Group = "general", Key = "pt-BR",
                            Value =
                                "{\"value\": \"0\", \"name\": \"Portuguese (Brazil)\", \"templates\": {\"dateTemplate\": \"dd/MM/yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        }, new
                        {Group = "general", Key = "ru-RU",
                            Value =
                                "{\"value\": \"0\", \"name\": \"Russian (Russia)\", \"templates\": {\"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        }, new
                        {Group = "general", Key = "tr-TR",
                            Value =
                                "{\"value\": \"0\", \"name\": \"Turkish (Turkey)\", \"templates\": { \"dateTemplate\": \"dd.MM.yyyy\", \"timeTemplate\": \"HH:mm\"}}"
                        }, new
                        {Group = "general", Key = "zh-CN",
                            Value =
                                "{\"value\": \"0\", \"name\": \"Chinese (Simplified, China)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
                        }, new
                        {Group = "general", Key = "zh-TW",
                            Value =
                                "{\"value\": \"0\", \"name\": \"Chinese (Traditional, Taiwan)\", \"templates\": { \"dateTemplate\": \"yyyy/MM/dd\", \"timeTemplate\": \"HH:mm\"}}"
                        }, new
                        {Group = "general", Key = "SmtpServer", AdditionalValue = "1", Value = ""}, new
                        {Group = "general", Key = "SmtpPort", Value = "465", AdditionalValue = "1"}, new
                        {Group = "general", Key = "SmtpSecureConnectionType", Value = "2"}, new
                        {Group = "general", Key = "SmtpUsername", Value = ""}, new
                        {Group = "general", Key = "SmtpPassword", Value = ""}, new
                        {Group = "general", Key = "EmailTemplateOptions", Value = ""}, new
                        {Group = "general", Key = "EmailTemplateSubject", AdditionalValue = "1", Value = ""}, new
                        {Group = "general", Key = "EmailTemplateCarbonCopy", Value = ""}, new
                        {Group = "general", Key = "EmailTemplateBindCarbonCopy", Value = ""}, new
                        {Group = "general", Key = "Yptokey_BackendConnectionEnabled", Value = "0"}, new
                        {Group = "general", Key = "Yptokey_Account", AdditionalValue = "1", Value = ""}, new
                        {Group = "general", Key = "Yptokey_Password", AdditionalValue = "1", Value = ""}, new
                        {Group = "general", Key = "Yptokey_ServerPassword", AdditionalValue = "1", Value = ""}, new
                        {Group = "general", Key = "Yptokey_SDKbackend", AdditionalValue = "1", Value = ""}, new
                        {Group = "general", Key = "Yptokey_CompanyName", AdditionalValue = "1", Value = ""}, new
                        {Group = "general", Key = "Yptokey_RegServerAddress", AdditionalValue = "1", Value = ""}, new
                        {Group = "general", Key = "Yptokey_DelegatorAddress", AdditionalValue = "1", Value = ""}, new
                        {Group = "general", Key = "Yptokey_OrgSmartContractAddress", AdditionalValue = "1", Value = ""}, new
                        {Group = "general", Key = "Ixdalin_BackendUrl", AdditionalValue = "1", Value = ""}, new
                        {Group = "general", Key = "Ixdalin_BackendConnectionEnabled", Value = "0"}, new
                        {Group = "operator", Key = "PersonEmail", Value = "1"}, new
                        {Group = "operator", Key = "PersonDepartment", Value = "1"}, new
                        {Group = "operator", Key = "PersonPosition", Value = "1"}, new
                        {Group = "operator", Key = "PersonCompany", Value = "1"}, new
                        {Group = "operator", Key = "PersonUniqueId", Value = "1"}, new
                        {Group = "operator", Key = "PersonOfficeAssistant", Value = "1"}, new
                        {Group = "operator", Key = "PersonManager", Value = "1"}, new
                        {Group = "operator", Key = "PersonUploadPhoto", Value = "1"}, new
                        {Group = "operator", Key = "PersonDateOfBirth", Value = "1"}, new
                        {Group = "operator", Key = "PersonGender", Value = "1"}, new
                        {Group = "operator", Key = "PersonTitle", Value = "1"}, new
                        {Group = "operator", Key = "PersonLicensePlateNumber", Value = "1"}, new
                        {Group = "operator", Key = "PersonPhoneNumber", Value = "1"}, new
                        {Group = "operator", Key = "PersonCountry", Value = "1"}, new
                        {Group = "operator", Key = "PersonCity", Value = "1"}, new
                        {Group = "operator", Key = "PersonStreetAndNumber", Value = "1"}, new
                        {Group = "operator", Key = "PersonZipCode", Value = "1"}, new
                        {Group = "operator", Key = "PersonPatronymic", Value = "1"}, new
                        {Group = "operator", Key = "PersonFirstName", Value = "1"}, new
                        {Group = "operator", Key = "PersonLastName", Value = "1", AdditionalValue = "1"}, new
                        {Group = "operator", Key = "PersonNotes", Value = "1"}, new
                        {Group = "operator", Key = "PersonGeneralInformationArea", Value = "1"}, new
                        {Group = "operator", Key = "PersonGeneralInformationAreaHeader", Value = "1"}, new
                        {Group = "operator", Key = "PersonCompanyDetailsArea", Value = "1"}, new
                        {Group = "operator", Key = "PersonCompanyDetailsAreaHeader", Value = "1"}, new
                        {Group = "operator", Key = "PersonPhoto", Value = "1"}, new
                        {Group = "operator", Key = "PersonCapturePhoto", Value = "1"}, new
                        {Group = "operator", Key = "PersonCardsArea", Value = "1"}, new
                        {Group = "operator", Key = "PersonCardsAreaHeader", Value = "1"});
                });

            // Texts are kept apart from ConfigurationSystems so a setting's display text can vary
            // by language while its value stays single.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.ConfigurationSystemText", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // Language is limited to 50 characters because it is part of the primary key.
                    b.Property<string>("Language")
                        .HasColumnType("nvarchar(50)")
                        .HasMaxLength(50);

                    // IsEnabled is a non-nullable bit, so every text row is either on or off, with
                    // no unknown state.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // Language is part of the key, so the same Group and Key holds one text row
                    // per language. A setting with no row for a language has no text in that
                    // language.
                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    b.Property<Guid>("EmailTemplateID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("BindCarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CarbonCopy")
                        .HasColumnType("nvarchar(max)");

                    // EmailTemplateTypeID is an int. The seeded rows use 0 and 1.
                    b.Property<int>("EmailTemplateTypeID")
                        .HasColumnType("int");

                    b.Property<Guid?>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Subject")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("EmailTemplateID");

                    // This index supports the optional foreign key to Files.
                    b.HasIndex("FileID");

                    b.ToTable("EmailTemplates");

                    // HasData needs explicit key values, which is why these GUIDs are fixed. If a
                    // GUID changes, a later migration deletes the row and inserts a new one. Any
                    // code that looks these templates up by id would then stop finding them.
                    b.HasData(new {EmailTemplateID = new Guid("8f3e4132-fcaf-417a-9e41-0b14d90fd581"),
                        EmailTemplateTypeID = 0, Subject = "Invite cardholder"}, new
                        {EmailTemplateID = new Guid("3ca66e47-f6ee-4dfa-80f8-c491ac09a063"),
                            EmailTemplateTypeID = 1, Subject = "Invite installer"});
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate is nullable on File but not on LegalDocument, Person or
                    // PersonCard.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // The file content is stored inline as varbinary(max), so reading a whole File
                    // row loads the full content.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Size is an int, so it cannot hold a value above int.MaxValue, about 2 GiB.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // datetimeoffset keeps the offset with the moment, unlike the datetime columns
                    // on Person.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // IsActiveVersion is a separate flag. The schema does not limit how many
                    // versions of a type are active at once.
                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // Deletion is soft, through IsDelete with DeletedDate and DeletedUserID, so rows stay
            // in the table and queries must filter on IsDelete.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Person", b =>
                {
                    b.Property<Guid>("PersonID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACECompanyID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    // nvarchar(450) is 900 bytes, which is the largest SQL Server index key for
                    // one column. It lets this column be part of the IsDelete index below, which
                    // nvarchar(max) could not be.
                    b.Property<string>("ACEPersonID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTimeOffset?>("AssignmentLastCardTime")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("AssignmentLastCardUserID")
                        .HasColumnType("nvarchar(max)");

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

                    // datetime stores no offset, so DateOfBirth and LastAccess are read back
                    // without any time zone.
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

                    b.Property<DateTimeOffset?>("ExemptBlacklistDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("ExemptBlacklistedByUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("FirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    b.Property<bool>("IsBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // This column is a nullable bit, unlike IsBlacklist, so it can hold null as
                    // well as true or false.
                    b.Property<bool?>("IsExemptBlacklist")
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

                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Position")
                        .HasColumnType("nvarchar(max)");

                    // StatusInOutID is a non-nullable int, so it defaults to 0 when not set.
                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // The length is limited to 450 for the same reason as ACEPersonID: the column
                    // is an index key.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    // This flag is non-nullable. Rows are marked once the retention policy has
                    // been applied to them.
                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("PersonID");

                    b.HasIndex("PhotoID");

                    // IsDelete comes first, so lookups by ACEPersonID that also filter on IsDelete
                    // can use this index. A lookup on ACEPersonID alone can only scan it.
                    b.HasIndex("IsDelete", "ACEPersonID");

                    // This index is not unique. Two rows may share UniqueID, whether deleted or
                    // not, so any uniqueness has to be enforced outside the database.
                    b.HasIndex("IsDelete", "UniqueID");

                    b.ToTable("Persons");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PersonCard", b =>
                {
                    // One PersonCard row links one person to one card. Nothing stops duplicate
                    // links between the same pair.
                    b.Property<Guid>("PersonCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // IsActive lets a link stay in the table while it is switched off.
                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("PersonID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("PersonCardID");

                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("PersonID");

                    b.ToTable("PersonCards");
                });

            // This mirrors ConfigurationSystem, with PersonID added to the key. It has no seeded
            // rows.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PreviewConfigurationSystem", b =>
                {
                    b.Property<string>("Group")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("Key")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    // PersonID here is nvarchar(120), not a uniqueidentifier, and it has no
                    // relationship to Persons. Nothing in the schema checks that it names an
                    // existing person.
                    b.Property<string>("PersonID")
                        .HasColumnType("nvarchar(120)")
                        .HasMaxLength(120);

                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // PersonID is part of the key, so each person can hold their own preview copy
                    // of any Group and Key without clashing with another person's copy.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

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

                    // The key adds Language to the preview key. One text row is kept per setting,
                    // language and person.
                    b.HasKey("Group", "Key", "Language", "PersonID");

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Setting", b =>
                {
                    // Settings has a Guid key and an opaque binary value. The schema does not
                    // define the content.
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    b.HasKey("SettingID");

                    b.ToTable("Settings");
                });

            // Relationships are declared apart from the properties. This block only adds the
            // optional link from EmailTemplate to File.
            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.EmailTemplate", b =>
                {
                    // FileID is optional, with EF Core's default delete behaviour for an optional
                    // link. A template can exist without a file.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "File")
                        .WithMany()
                        .HasForeignKey("FileID");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.File", b =>
                {
                    // LegalDocumentID on File is optional. Several files may point at the same
                    // legal document.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.Person", b =>
                {
                    // The Photo reference is optional. Many persons could point at the same File
                    // row, because the schema adds no uniqueness.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");
                });

            modelBuilder.Entity("Ixdalin.Ace.CredentialManagement.Data.Models.PersonCard", b =>
                {
                    // Badge is optional and no delete behaviour is set, so EF Core uses its
                    // default for optional links. Deleting the File does not delete the PersonCard
                    // row.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Both relationships cascade, so deleting a Card or a Person also removes the
                    // PersonCard rows that link them. The other side of the link is kept.
                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.Card", "Card")
                        .WithMany("PersonCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Ixdalin.Ace.CredentialManagement.Data.Models.Person", "Person")
                        .WithMany("PersonCards")
                        .HasForeignKey("PersonID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
        }
    }
}
