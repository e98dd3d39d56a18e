/*
 * Adds a nullable ACEUpdateDate text column to the Visitors table and records the complete entity
 * model that results, so EF Core can move a SQL Server database forward or back by this one step.
 * Up and Down are the only methods here that change a schema: Up adds the column, and Down drops
 * it again along with whatever it held. BuildTargetModel describes every table, key, index,
 * relationship and seed row as they stand once Up has run. EF Core reads that description as the
 * migration's target model when it generates the SQL for this step. The seed rows give
 * ConfigurationSystems per-group default settings, each identified by its Group and Key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    /// <summary>
    /// DbContext ties this migration to VMContext, so it is discovered and applied only for that
    /// context. The Migration attribute supplies the ID that is written to the migrations history
    /// table once Up has run. EF Core orders migrations by sorting these IDs as strings, so the
    /// leading digits decide where this step falls among the others. If the ID is renamed after a
    /// database has recorded it, EF Core treats this class as a new, unapplied migration and runs
    /// Up again, which fails because the column already exists.
    /// </summary>
    [DbContext(typeof(VMContext))]
    [Migration("20210120205326_propACEUpdateDate")]
    public class propACEUpdateDate : Migration
    {
        /// <summary>
        /// Runs when the database is migrated forward to or past this migration. The column is
        /// nullable, so existing Visitors rows need no default value and hold NULL until code
        /// writes one. Making it required here would call for a default for those rows. The
        /// operation names no store type, so the SQL Server generator takes the column facets from
        /// the target model built below, where ACEUpdateDate is mapped to nvarchar(max).
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The value is kept as text rather than as datetimeoffset like the other dates in this
            // model, so the column holds whatever string the writer supplies. Sorting or comparing
            // it in SQL follows string order, not time order: "9" sorts after "10".
            migrationBuilder.AddColumn<string>(
                name: "ACEUpdateDate",
                table: "Visitors",
                nullable: true);
        }

        /// <summary>
        /// Runs when the database is migrated back to the previous migration. It undoes Up by
        /// removing the column, so any values stored in ACEUpdateDate are lost. Migrating forward
        /// again recreates the column with NULL in every row.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "ACEUpdateDate",
                table: "Visitors");
        }

        /// <summary>
        /// Declares the whole model as it stands after Up, not just the change. EF Core exposes it
        /// as this migration's TargetModel and passes it to the SQL generator for Up. It is also
        /// the starting model when Down is generated for the migration that follows. Editing this
        /// method changes no database; schema changes come only from Up and Down operations.
        /// Entities are named by string rather than by CLR type, so later edits to the model
        /// classes do not alter this description.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // ProductVersion records which EF Core wrote this model. MaxIdentifierLength 128 is
            // SQL Server's identifier limit, so names that EF Core builds for keys, indexes and
            // foreign keys are shortened to fit. IdentityColumn makes integer keys default to
            // IDENTITY columns. Every key declared below is a Guid or a string, so this setting
            // changes no column in this model.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.11")
                .HasAnnotation("Relational:MaxIdentifierLength", 128)
                .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

            // Card rows are keyed by a Guid marked ValueGeneratedOnAdd. With SQL Server, EF Core
            // generates such Guid keys on the client when an entity is added, so the column
            // carries no database default of its own. Each string property with no length or
            // required setting maps to a nullable nvarchar(max) column, and SQL Server cannot use
            // such a column as an index key.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
                {
                    b.Property<Guid>("CardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACECardID")
                        .HasColumnType("nvarchar(max)");

                    // The four CODEDATA columns are independent nullable text columns. Nothing in
                    // this model links them to each other or to any other table, so any rule about
                    // which of them must be filled lives outside the schema.
                    b.Property<string>("CODEDATA")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA2")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA3")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("CODEDATA4")
                        .HasColumnType("nvarchar(max)");

                    // Number is stored as text, so leading zeros and non-digit characters are kept
                    // as written. Ordering by it in SQL uses string order: "10" sorts before "9".
                    b.Property<string>("Number")
                        .HasColumnType("nvarchar(max)");

                    // CardID is the only key. The VisitCard relationship near the end of this
                    // method points its required CardID foreign key here with cascade delete, so
                    // deleting a Card row also deletes its VisitCards rows.
                    b.HasKey("CardID");

                    b.ToTable("Cards");
                });

            // Holds settings addressed by a Group and a Key together. Only the pair has to be
            // unique, so the same Key can appear in several groups. PersonalDataCapturePhoto, for
            // example, is seeded in the receptionist, host and visitor groups, each with its own
            // Value.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
                {
                    // Group and Key are capped at 120 characters, which lets them form the primary
                    // key. At two bytes per nvarchar character the pair takes at most 240 + 240 =
                    // 480 bytes, within SQL Server's 900-byte limit for a clustered index key. An
                    // nvarchar(max) column could not be a key column at all.
                    b.Property<string>("Group")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    b.Property<string>("Key")
                        .HasMaxLength(120)
                        .HasColumnType("nvarchar(120)");

                    // AdditionalValue is optional. Most seed rows below leave it out, which stores
                    // NULL, and a few set it to "1" next to Value, so a reader has to handle both
                    // a NULL and a set value.
                    b.Property<string>("AdditionalValue")
                        .HasColumnType("nvarchar(max)");

                    // Value is free text. The seeds use "0" and "1" for most keys and multi-digit
                    // strings such as "365" for a few, so each reader parses the string itself and
                    // decides how to treat NULL or non-numeric content.
                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    // The composite key puts Group before Key. SQL Server clusters a primary key
                    // by default, so rows of one group sit together, and lookups by Group alone or
                    // by Group and Key can seek on this index. A lookup by Key alone cannot seek
                    // on it and scans instead.
                    b.HasKey("Group", "Key");

                    // Every HasData call below must give both key columns. EF Core rejects a seed
                    // row that leaves a key value unset, and it rejects two seed rows with the
                    // same Group and Key, so a new setting needs a pair that is not yet used. The
                    // rows are anonymous objects because the entity is referenced here only by
                    // name. Any property left out, such as AdditionalValue on most rows, is seeded
                    // as NULL.
                    b.ToTable("ConfigurationSystems");

                    // ### DEFAULT CONFIGURATION START ###

                    //  <-- General -->

                    b.HasData(new
                    {
                        Key = "ReceptionistFirstSave",
                        Group = "general",
                        Value = "0"
                    });


                    //  <-- Receptionist -->

                    b.HasData(new
                    {
                        Key = "CanAssignmentCard",
                        Group = "receptionist",
                        Value = "1"
                    });

                    //  <-- Host -->

                    b.HasData(new
                    {
                        Key = "CanAssignmentCard",
                        Group = "host",
                        Value = "0"
                    });

                    //  <-- Receptionist::Blacklisting -->

                    b.HasData(new
                    {
                        Key = "BlacklistingEnabled",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // Every receptionist blacklisting row seeds Value "1", including the keys
                    // whose names end in Text. These rows store only the Value string.
                    // ConfigurationSystemTexts, defined further down, has its own Value column
                    // keyed by Group, Key and Language, but this model seeds no rows there, so no
                    // text entry is created for these keys.
                    b.HasData(new
                    {
                        Key = "BlacklistingCalloutText",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // Callout and exempt-callout text are separate keys, so each can be switched
                    // on its own; both start as "1".
                    b.HasData(new
                    {
                        Key = "BlacklistingExemptCalloutText",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "BlacklistingBlacklistedBy",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // BlacklistingCanRemove and BlacklistingCanExempt are seeded only in the
                    // receptionist group. A lookup for either key under host or visitor finds no
                    // seeded row.
                    b.HasData(new
                    {
                        Key = "BlacklistingCanRemove",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "BlacklistingCanExempt",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // This is the only blacklisting row that also seeds AdditionalValue "1". The
                    // other receptionist blacklisting rows leave AdditionalValue NULL, so code
                    // that reads it for this family must expect either state.
                    b.HasData(new
                    {
                        Key = "BlacklistingReasonEnabled",
                        Group = "receptionist",
                        Value = "1",
                        AdditionalValue = "1"
                    });

                    b.HasData(new
                    {
                        Key = "BlacklistingReasonDialogEnabled",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "BlacklistingReasonDialogHintText",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // Keys are matched as stored strings, so a reader must use the exact spelling
                    // seeded here, such as Lable and Modale in these keys. A lookup with any other
                    // spelling finds no seeded row.
                    b.HasData(new
                    {
                        Key = "BlacklistingReasonDialogLableText",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "BlacklistingReasonDialogModaleText",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "BlacklistingReasonDialogTextField",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // The success and warning dialogs each come as an Enabled row plus a
                    // ModaleText row. Both rows of each pair are seeded "1" in the receptionist
                    // group.
                    b.HasData(new
                    {
                        Key = "BlacklistingSuccessDialogEnabled",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "BlacklistingSuccessDialogModaleText",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "BlacklistingWarningDialogEnabled",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "BlacklistingWarningDialogModaleText",
                        Group = "receptionist",
                        Value = "1"
                    });

                    //  <-- Receptionist::PersonalData -->

                    b.HasData(new
                    {
                        Key = "PersonalDataDeleteSuccessDialogEnabled",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // The personal-data delete dialogs follow the same Enabled and ModaleText
                    // pairing as the blacklisting dialogs above. Every one of them is seeded "1",
                    // and only in the receptionist group; neither host nor visitor has rows for
                    // these keys.
                    b.HasData(new
                    {
                        Key = "PersonalDataDeleteSuccessDialogModaleText",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDeleteWarningDialogEnabled",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // This is the last receptionist dialog row. After it, a second General section
                    // continues the general group.
                    b.HasData(new
                    {
                        Key = "PersonalDataDeleteWarningDialogModaleText",
                        Group = "receptionist",
                        Value = "1"
                    });

                    //  <-- General -->

                    b.HasData(new
                    {
                        Key = "IxdalinSupergraphic",
                        Group = "general",
                        Value = "1"
                    });

                    // This second General section adds more general-group rows. The order of
                    // HasData calls does not affect the stored rows, which are identified only by
                    // Group and Key, so splitting the general settings into two sections changes
                    // nothing in the database.
                    b.HasData(new
                    {
                        Key = "IxdalinLogo",
                        Group = "general",
                        Value = "1"
                    });

                    // Stored as the string "365". Anything that needs a number parses it, and
                    // because the column accepts any text, the value can become unparsable once
                    // someone edits the row.
                    b.HasData(new
                    {
                        Key = "RetentionPeriodDays",
                        Group = "general",
                        Value = "365"
                    });

                    // Seeded as the string "12". Like the other numeric-looking general values, it
                    // is not checked as a number by the schema.
                    b.HasData(new
                    {
                        Key = "DefaultDocumentExpPeriodMonth",
                        Group = "general",
                        Value = "12"
                    });

                    // Seeded as the string "100". It is one of the few seed values other than "0"
                    // and "1", so code that expects only a two-state flag must not be pointed at
                    // this key.
                    b.HasData(new
                    {
                        Key = "BuildingCapacity",
                        Group = "general",
                        Value = "100"
                    });

                    // Seeded as "1". Nothing in this model restricts the value to a fixed set of
                    // strings.
                    b.HasData(new
                    {
                        Key = "DocumentUploadMode",
                        Group = "general",
                        Value = "1"
                    });

                    //  <-- Receptionist::Form -->
                    b.HasData(new
                    {
                        Key = "PersonalDataPhoto",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // PersonalDataPhoto, PersonalDataUploadPhoto and PersonalDataCapturePhoto are
                    // separate rows, so each can be switched on its own. In the receptionist group
                    // all three are "1", while the host group further down seeds capture as "0".
                    b.HasData(new
                    {
                        Key = "PersonalDataUploadPhoto",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataCapturePhoto",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataIdentityDocumentArea",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataIdentityDocumentAreaHeader",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // Receptionist and visitor seed document scanning as "1"; the host group seeds
                    // the same key as "0".
                    b.HasData(new
                    {
                        Key = "PersonalDataScanDocument",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDocument",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDocumentNumber",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataNationality",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDateOfIssue",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDateOfExpiry",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // The form keys come as area rows, header rows and field rows, for example
                    // PersonalDataGeneralInformationArea, its Header, then Title, Gender and so
                    // on. Each has its own "1" here, so turning an area off in data does not
                    // change the field rows beneath it.
                    b.HasData(new
                    {
                        Key = "PersonalDataGeneralInformationArea",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataGeneralInformationAreaHeader",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataTitle",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataGender",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataVisitorId",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataFirstName",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // PersonalDataLastName is the only personal-data field row that also seeds
                    // AdditionalValue "1". It does so in the receptionist, host and visitor groups
                    // alike, so all three groups start with the same pair of values for this key.
                    b.HasData(new
                    {
                        Key = "PersonalDataLastName",
                        Group = "receptionist",
                        Value = "1",
                        AdditionalValue = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataCompany",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDateOfBirth",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // License plate, address and contact keys follow the same per-field pattern,
                    // and every one is seeded "1" for the receptionist.
                    b.HasData(new
                    {
                        Key = "PersonalDataLicensePlateNumber",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataStreetAndNumber",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataZipCode",
                        Group = "receptionist",
                        Value = "1"
                    });
                    b.HasData(new
                    {
                        Key = "PersonalDataCity",
                        Group = "receptionist",
                        Value = "1"
                    });
                    b.HasData(new
                    {
                        Key = "PersonalDataCountry",
                        Group = "receptionist",
                        Value = "1"
                    });
                    b.HasData(new
                    {
                        Key = "PersonalDataPhoneNumber",
                        Group = "receptionist",
                        Value = "1"
                    });
                    b.HasData(new
                    {
                        Key = "PersonalDataEmail",
                        Group = "receptionist",
                        Value = "1"
                    });
                    // PersonalDataNotes has receptionist and host rows, but the visitor group
                    // seeds no row for it.
                    b.HasData(new
                    {
                        Key = "PersonalDataNotes",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // The document area and its header open the block of signed-document keys. All
                    // of these are "1" here, while the host group seeds the same five keys as "0".
                    b.HasData(new
                    {
                        Key = "PersonalDataDocumentArea",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDocumentAreaHeader",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // The Visit table below has NdaSigned and TermsOfUseSigned bit columns with
                    // matching names. Nothing in this model ties a setting row to a column, so any
                    // link between them is made outside the model.
                    b.HasData(new
                    {
                        Key = "PersonalDataNdaSigned",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataOtherDocsSigned",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataTermsOfUseSigned",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // Visit-prefixed keys live in the same receptionist group as the personal-data
                    // keys. Only the prefix in the Key separates visit settings from personal-data
                    // settings.
                    b.HasData(new
                    {
                        Key = "VisitCurrentVisitArea",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitCurrentVisitAreaHeader",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // VisitAccessProfile seeds AdditionalValue "1" in the receptionist and host
                    // groups. The visitor row for the same key leaves AdditionalValue NULL.
                    b.HasData(new
                    {
                        Key = "VisitAccessProfile",
                        Group = "receptionist",
                        Value = "1",
                        AdditionalValue = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitHost",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitExpectedArrival",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitExpectedDeparture",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitLocation",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitBaggage",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitReason",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitExtendedDoorOpeningTimes",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // VisitAttendant and the receptionist rows after it through
                    // VisitShowListedCards have no counterpart in the host group, whose visit keys
                    // stop at VisitExtendedDoorOpeningTimes. A lookup for these keys under host
                    // finds no seeded row.
                    b.HasData(new
                    {
                        Key = "VisitAttendant",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitArrival",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitDeparture",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitNotes",
                        Group = "receptionist",
                        Value = "1"
                    });
                    // The visitor-cards area and its header are seeded only for the receptionist.
                    b.HasData(new
                    {
                        Key = "VisitVisitorCardsArea",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitVisitorCardsAreaHeader",
                        Group = "receptionist",
                        Value = "1"
                    });

                    // VisitShowAllVisits and VisitShowListedCards end the receptionist block. Both
                    // are "1" and appear in no other group.
                    b.HasData(new
                    {
                        Key = "VisitShowAllVisits",
                        Group = "receptionist",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitShowListedCards",
                        Group = "receptionist",
                        Value = "1"
                    });

                    //  <-- Host::Form -->
                    b.HasData(new
                    {
                        Key = "PersonalDataPhoto",
                        Group = "host",
                        Value = "1"
                    });

                    // The host block repeats the receptionist personal-data keys under Group
                    // "host". Because Group is part of the key, these rows do not collide with the
                    // receptionist rows of the same name.
                    b.HasData(new
                    {
                        Key = "PersonalDataUploadPhoto",
                        Group = "host",
                        Value = "1"
                    });

                    // Capture is "0" for the host while upload stays "1", so the host group starts
                    // with photo upload on and photo capture off.
                    b.HasData(new
                    {
                        Key = "PersonalDataCapturePhoto",
                        Group = "host",
                        Value = "0"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataIdentityDocumentArea",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataIdentityDocumentAreaHeader",
                        Group = "host",
                        Value = "1"
                    });

                    // Scanning is "0" for the host, but the manual document fields that follow are
                    // "1".
                    b.HasData(new
                    {
                        Key = "PersonalDataScanDocument",
                        Group = "host",
                        Value = "0"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDocument",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDocumentNumber",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataNationality",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDateOfIssue",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDateOfExpiry",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataGeneralInformationArea",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataGeneralInformationAreaHeader",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataTitle",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataGender",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataVisitorId",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataFirstName",
                        Group = "host",
                        Value = "1"
                    });

                    // The host copy of PersonalDataLastName also seeds AdditionalValue "1",
                    // matching the receptionist and visitor rows.
                    b.HasData(new
                    {
                        Key = "PersonalDataLastName",
                        Group = "host",
                        Value = "1",
                        AdditionalValue = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataCompany",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDateOfBirth",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataLicensePlateNumber",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataStreetAndNumber",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataZipCode",
                        Group = "host",
                        Value = "1"
                    });
                    b.HasData(new
                    {
                        Key = "PersonalDataCity",
                        Group = "host",
                        Value = "1"
                    });
                    b.HasData(new
                    {
                        Key = "PersonalDataCountry",
                        Group = "host",
                        Value = "1"
                    });
                    b.HasData(new
                    {
                        Key = "PersonalDataPhoneNumber",
                        Group = "host",
                        Value = "1"
                    });
                    b.HasData(new
                    {
                        Key = "PersonalDataEmail",
                        Group = "host",
                        Value = "1"
                    });
                    b.HasData(new
                    {
                        Key = "PersonalDataNotes",
                        Group = "host",
                        Value = "1"
                    });

                    // From here through PersonalDataTermsOfUseSigned the host rows are "0", while
                    // the receptionist rows for the same five keys are "1". These five, together
                    // with capture, scanning and CanAssignmentCard, are the host keys seeded "0".
                    b.HasData(new
                    {
                        Key = "PersonalDataDocumentArea",
                        Group = "host",
                        Value = "0"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDocumentAreaHeader",
                        Group = "host",
                        Value = "0"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataNdaSigned",
                        Group = "host",
                        Value = "0"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataOtherDocsSigned",
                        Group = "host",
                        Value = "0"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataTermsOfUseSigned",
                        Group = "host",
                        Value = "0"
                    });

                    // The host visit keys mirror the first ten receptionist visit keys, from
                    // VisitCurrentVisitArea to VisitExtendedDoorOpeningTimes, all seeded "1".
                    b.HasData(new
                    {
                        Key = "VisitCurrentVisitArea",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitCurrentVisitAreaHeader",
                        Group = "host",
                        Value = "1"
                    });

                    // As with the receptionist row, VisitAccessProfile for host carries
                    // AdditionalValue "1".
                    b.HasData(new
                    {
                        Key = "VisitAccessProfile",
                        Group = "host",
                        Value = "1",
                        AdditionalValue = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitHost",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitExpectedArrival",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitExpectedDeparture",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitLocation",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitBaggage",
                        Group = "host",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitReason",
                        Group = "host",
                        Value = "1"
                    });

                    // This is the last Visit-prefixed host row. The three host-only rows after it,
                    // the dashboard and the two pre-registration switches, exist in no other
                    // group.
                    b.HasData(new
                    {
                        Key = "VisitExtendedDoorOpeningTimes",
                        Group = "host",
                        Value = "1"
                    });
                    // HOST Dashboard component permissions
                    b.HasData(new
                    {
                        Key = "HostDashboard",
                        Group = "host",
                        Value = "1"
                    });
                    // HOST pre registration with visitor id 
                    b.HasData(new
                    {
                        Key = "HostPreRegistrationWithVisitorId",
                        Group = "host",
                        Value = "1"
                    });
                    // HOST pre registration without visitor id
                    b.HasData(new
                    {
                        Key = "HostPreRegistrationWithoutVisitorId",
                        Group = "host",
                        Value = "1"
                    });

                    // <-- Visitor -->

                    //  <-- Visitor::AdvAuth -->

                    b.HasData(new
                    {
                        Key = "VisitorAdvAuthDialogEnabled",
                        Group = "visitor",
                        Value = "1"
                    });

                    // The visitor group starts here. Its keys mostly carry a Visitor prefix, but
                    // it also reuses PersonalData and Visit keys further down under Group
                    // "visitor".
                    b.HasData(new
                    {
                        Key = "VisitorAdvAuthEnabled",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorAdvAuthQuestion",
                        Group = "visitor",
                        Value = "1"
                    });

                    // VisitorAdvAuthNoteTitle and VisitorAdvAuthNoteHelpText are the only
                    // visitor-group rows seeded "0"; every other visitor row starts at "1".
                    b.HasData(new
                    {
                        Key = "VisitorAdvAuthNoteTitle",
                        Group = "visitor",
                        Value = "0"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorAdvAuthNoteHelpText",
                        Group = "visitor",
                        Value = "0"
                    });

                    //  <-- Visitor::CheckIn -->

                    b.HasData(new
                    {
                        Key = "VisitorScanOptionEnabled",
                        Group = "visitor",
                        Value = "1"
                    });

                    // The scan-option rows split the title and the help texts for scanning and for
                    // manual entry into separate keys, each "1".
                    b.HasData(new
                    {
                        Key = "VisitorScanOptionTitle",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorScanOptionScanBtnHelpText",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorScanOptionManualEnterHelpText",
                        Group = "visitor",
                        Value = "1"
                    });

                    // The counter and self check-in options each have an Enabled row and an Info
                    // row, so the two options can be switched apart.
                    b.HasData(new
                    {
                        Key = "VisitorCheckInCounterEnabled",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorCheckInCounterInfo",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorCheckInEnabled",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorCheckInHeader",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorCheckInSelfEnabled",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorCheckInSelfInfo",
                        Group = "visitor",
                        Value = "1"
                    });

                    //  <-- Visitor::Reception -->

                    b.HasData(new
                    {
                        Key = "VisitorReceptionAdvAuthCallout",
                        Group = "visitor",
                        Value = "1"
                    });

                    // Three reception rows, VisitorReceptionAdvAuthEnabled,
                    // VisitorReceptionBlacklistEnabled and VisitorReceptionVisitorEnabled, also
                    // seed AdditionalValue "1". The Callout and Info rows beside them leave it
                    // NULL.
                    b.HasData(new
                    {
                        Key = "VisitorReceptionAdvAuthEnabled",
                        Group = "visitor",
                        Value = "1",
                        AdditionalValue = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorReceptionAdvAuthInfo",
                        Group = "visitor",
                        Value = "1"
                    });

                    // The blacklist reception rows follow the same Enabled, Callout and Info
                    // pattern as the advanced-auth rows above.
                    b.HasData(new
                    {
                        Key = "VisitorReceptionBlacklistEnabled",
                        Group = "visitor",
                        Value = "1",
                        AdditionalValue = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorReceptionBlacklistCallout",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorReceptionBlacklistInfo",
                        Group = "visitor",
                        Value = "1"
                    });

                    // VisitorReceptionVisitorEnabled carries AdditionalValue "1" like the other
                    // two Enabled rows of this section, while VisitorReceptionEnabled at the end
                    // of the section does not.
                    b.HasData(new
                    {
                        Key = "VisitorReceptionVisitorEnabled",
                        Group = "visitor",
                        Value = "1",
                        AdditionalValue = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorReceptionCheckInCallout",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorReceptionCheckInInfo",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorReceptionEnabled",
                        Group = "visitor",
                        Value = "1"
                    });

                    //  <-- Visitor::Goodbye -->

                    b.HasData(new
                    {
                        Key = "VisitorGoodbyeEnabled",
                        Group = "visitor",
                        Value = "1"
                    });

                    // Goodbye settings are separate rows for the callout, the badge and printout
                    // reception messages, the farewell and info texts, and an overall enable flag.
                    b.HasData(new
                    {
                        Key = "VisitorGoodbyeCallout",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorGoodbyeBadgeReception",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorGoodbyeGoodDay",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorGoodbyeInfo",
                        Group = "visitor",
                        Value = "1"
                    });

                    // VisitorGoodbye is a distinct key from VisitorGoodbyeEnabled, so each has its
                    // own row and value.
                    b.HasData(new
                    {
                        Key = "VisitorGoodbye",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorGoodbyePrintoutReception",
                        Group = "visitor",
                        Value = "1"
                    });

                    //  <-- Vistor::CapturePhoto -->

                    b.HasData(new
                    {
                        Key = "VisitorCapturePhotoEnabled",
                        Group = "visitor",
                        Value = "1"
                    });

                    // The capture-photo header and the next-button hover text are separate keys
                    // from VisitorCapturePhotoEnabled.
                    b.HasData(new
                    {
                        Key = "VisitorCapturePhotoHeader",
                        Group = "visitor",
                        Value = "1"
                    });


                    b.HasData(new
                    {
                        Key = "VisitorCapturePhotoNextButtonHover",
                        Group = "visitor",
                        Value = "1"
                    });

                    // This row sits under the CapturePhoto comment, but what counts is its Group
                    // and Key. It is the visitor group's PersonalDataCapturePhoto and does not
                    // clash with the host and receptionist rows of the same Key.
                    b.HasData(new
                    {
                        Key = "PersonalDataCapturePhoto",
                        Group = "visitor",
                        Value = "1"
                    });

                    //  <-- Visitor::NDA -->

                    b.HasData(new
                    {
                        Key = "VisitorNDAEnabled",
                        Group = "visitor",
                        Value = "1"
                    });

                    // The NDA block holds a general enable flag, a dialog flag, header and note
                    // texts, a header link and signature options, each "1".
                    b.HasData(new
                    {
                        Key = "VisitorNDADialogEnabled",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorNDAHeaderHelp",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorNDAHeader",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorNDANextButtonHover",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorNDANoteHelpText",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorNDANoteTitle",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorNDASigningHeaderHelp",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorNDAHeaderLink",
                        Group = "visitor",
                        Value = "1"
                    });

                    // Signature display and signature-pad use are separate rows, so one can change
                    // without the other.
                    b.HasData(new
                    {
                        Key = "VisitorNDASignature",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorNDAUseSignaturePad",
                        Group = "visitor",
                        Value = "1"
                    });

                    //  <-- Visitor::Registration -->

                    b.HasData(new
                    {
                        Key = "VisitorRegistrationWithVisitorId",
                        Group = "visitor",
                        Value = "1"
                    });

                    // The visitor registration keys come with and without a visitor ID, matching
                    // the host pre-registration pair seeded earlier. Both start as "1" in each
                    // group.
                    b.HasData(new
                    {
                        Key = "VisitorRegistrationWithoutVisitorId",
                        Group = "visitor",
                        Value = "1"
                    });

                    //  <-- Visitor::Start -->

                    b.HasData(new
                    {
                        Key = "VisitorWelcome",
                        Group = "visitor",
                        Value = "1"
                    });

                    // The start-screen rows cover the welcome, visitor-ID entry and help prompts.
                    b.HasData(new
                    {
                        Key = "VisitorEnterYourVisitorId",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitorNeedHelp",
                        Group = "visitor",
                        Value = "1"
                    });

                    //  <-- Visitor::PersonalData -->

                    b.HasData(new
                    {
                        Key = "PersonalDataIdentityDocumentArea",
                        Group = "visitor",
                        Value = "1"
                    });

                    // The visitor personal-data rows reuse receptionist key names under Group
                    // "visitor". Their set differs from the receptionist set: no photo upload row
                    // and no Notes row here, for example.
                    b.HasData(new
                    {
                        Key = "PersonalDataIdentityDocumentAreaHeader",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataScanDocument",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDocument",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDocumentNumber",
                        Group = "visitor",
                        Value = "1"
                    });

                    // PersonalDataAcceptTermsOfUse is seeded only in the visitor group.
                    b.HasData(new
                    {
                        Key = "PersonalDataAcceptTermsOfUse",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataNationality",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDateOfIssue",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDateOfExpiry",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataGeneralInformationArea",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataGeneralInformationAreaHeader",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataTitle",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataGender",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataVisitorId",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataFirstName",
                        Group = "visitor",
                        Value = "1"
                    });

                    // The visitor copy of PersonalDataLastName also carries AdditionalValue "1".
                    b.HasData(new
                    {
                        Key = "PersonalDataLastName",
                        Group = "visitor",
                        Value = "1",
                        AdditionalValue = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataCompany",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataDateOfBirth",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataLicensePlateNumber",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataStreetAndNumber",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataZipCode",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataCity",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataCountry",
                        Group = "visitor",
                        Value = "1"
                    });

                    // The contact-information area and its header are seeded only for visitors.
                    // The receptionist and host groups list phone and email without such an area
                    // row.
                    b.HasData(new
                    {
                        Key = "PersonalDataContactInformationArea",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataContactInformationAreaHeader",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataPhoneNumber",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "PersonalDataEmail",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitCurrentVisitArea",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitCurrentVisitAreaHeader",
                        Group = "visitor",
                        Value = "1"
                    });

                    // The visitor group seeds only some visit keys: reason, baggage, expected
                    // departure and access profile, plus the current-visit area and header.
                    b.HasData(new
                    {
                        Key = "VisitReason",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitBaggage",
                        Group = "visitor",
                        Value = "1"
                    });

                    b.HasData(new
                    {
                        Key = "VisitExpectedDeparture",
                        Group = "visitor",
                        Value = "1"
                    });

                    // Unlike the receptionist and host rows for VisitAccessProfile, this one seeds
                    // no AdditionalValue, so it is NULL.
                    b.HasData(new
                    {
                        Key = "VisitAccessProfile",
                        Group = "visitor",
                        Value = "1"
                    });

                    // This last seed row has no matching PersonalDataDocumentAreaHeader row for
                    // visitors, unlike the receptionist and host groups.
                    b.HasData(new
                    {
                        Key = "PersonalDataDocumentArea",
                        Group = "visitor",
                        Value = "1"
                    });
                    // ### DEFAULT CONFIGURATION END ###
                });

            // Keys text settings by Group, Key and Language. The same setting can therefore hold
            // one row per language, and every key column is bounded: 120 + 120 + 50 characters is
            // 580 bytes of key, under the 900-byte limit. This model seeds no rows for this table.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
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

                    // IsEnabled is a non-nullable bool, so it maps to bit NOT NULL and every row
                    // stores true or false. An entity that never sets it saves false.
                    b.Property<bool>("IsEnabled")
                        .HasColumnType("bit");

                    b.Property<string>("Value")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("Group", "Key", "Language");

                    b.ToTable("ConfigurationSystemTexts");
                });

            // File rows hold their content as bytes inside the row, plus optional metadata. Other
            // tables reference Files for photos, badges, signatures and visitor attachments, as
            // the relationships at the end show.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    b.Property<Guid>("FileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("Comment")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ContentType")
                        .HasColumnType("nvarchar(max)");

                    // Both dates are nullable datetimeoffset columns, so a file can exist without
                    // a creation or expiry date, and any stored value keeps its UTC offset.
                    b.Property<DateTimeOffset?>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpirationDate")
                        .HasColumnType("datetimeoffset");

                    // varbinary(max) keeps the whole file in this column, so loading a File entity
                    // reads its bytes unless a query leaves this column out.
                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // LegalDocumentID is nullable, so a file need not belong to a legal document.
                    // The relationship below makes it an optional foreign key to LegalDocuments.
                    b.Property<Guid?>("LegalDocumentID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("OriginalName")
                        .HasColumnType("nvarchar(max)");

                    // Size is a non-nullable int: every row stores a number, 0 when unset, and no
                    // value above 2,147,483,647 fits.
                    b.Property<int>("Size")
                        .HasColumnType("int");

                    b.HasKey("FileID");

                    // EF Core indexes each foreign key column by convention, which is why
                    // LegalDocumentID gets an index. The same applies to the single-column indexes
                    // on VisitorID, BadgeID, CardID, VisitID, PhotoID, FileID and SignatureID
                    // below.
                    b.HasIndex("LegalDocumentID");

                    b.ToTable("Files");
                });

            // LegalDocuments also store their content as bytes in the row. Name and VersionNumber
            // are free text, so versions compare as strings, not as numbers.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", b =>
                {
                    b.Property<Guid>("LegalDocumentID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<byte[]>("FileValue")
                        .HasColumnType("varbinary(max)");

                    // IsActiveVersion is a plain bit. No unique index or constraint in this model
                    // limits how many rows per LegalDocumentTypeID carry true, so that count is
                    // whatever the writing code leaves.
                    b.Property<bool>("IsActiveVersion")
                        .HasColumnType("bit");

                    // LegalDocumentTypeID is a required int with no relationship declared, so the
                    // database does not check it against any table.
                    b.Property<int>("LegalDocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Name")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VersionNumber")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("LegalDocumentID");

                    b.ToTable("LegalDocuments");
                });

            // Mirrors ConfigurationSystems but adds PersonID to the key, so each PersonID can hold
            // its own copy of a Group and Key setting. Three nvarchar(120) key columns take at
            // most 720 bytes.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystem", b =>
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

                    // With PersonID last in the key, all preview rows of one Group and Key sit
                    // together, and a lookup by PersonID alone cannot seek on this index.
                    b.HasKey("Group", "Key", "PersonID");

                    b.ToTable("PreviewConfigurationSystems");
                });

            // Mirrors ConfigurationSystemTexts with PersonID added, giving a four-part key. 120 +
            // 120 + 50 + 120 characters is 410 characters, or 820 bytes, still under the 900-byte
            // key limit.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.PreviewConfigurationSystemText", b =>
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

                    b.ToTable("PreviewConfigurationSystemTexts");
                });

            // A Setting row is only a Guid key and a binary Value. With no name column, a row is
            // found by its SettingID alone, and how the bytes are read is up to the caller.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Setting", b =>
                {
                    b.Property<Guid>("SettingID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<byte[]>("Value")
                        .HasColumnType("varbinary(max)");

                    b.HasKey("SettingID");

                    b.ToTable("Settings");
                });

            // Visit rows record one visit of a Visitor through the required VisitorID foreign key,
            // along with expected and actual times, approval and in/out status, blacklist
            // exemption and audit user IDs.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    b.Property<Guid>("VisitID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    // The ACE person IDs are stored as text with no relationship in this model, so
                    // the database does not check them.
                    b.Property<string>("ACEAttendantPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("ACEHostPersonID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("AdvancedAccessNeeded")
                        .HasColumnType("bit");

                    // Arrival and Departure are nullable and separate from the nullable ExpArrival
                    // and ExpDeparture further down, so a visit can hold expected times with no
                    // actual times yet, or the reverse.
                    b.Property<DateTimeOffset?>("Arrival")
                        .HasColumnType("datetimeoffset");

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

                    b.Property<string>("BlacklistReason")
                        .HasColumnType("nvarchar(max)");

                    // CreationDate is non-nullable, so every Visit must carry it. It is also the
                    // last key column of the status index below, which supports range scans on it
                    // within one status combination.
                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("CreatorUserID")
                        .HasColumnType("nvarchar(max)");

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

                    b.Property<DateTimeOffset?>("ExpArrival")
                        .HasColumnType("datetimeoffset");

                    b.Property<DateTimeOffset?>("ExpDeparture")
                        .HasColumnType("datetimeoffset");

                    b.Property<bool>("ExtOpenTime")
                        .HasColumnType("bit");

                    b.Property<string>("HostFirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("HostLastName")
                        .HasColumnType("nvarchar(max)");

                    // IsDelete is a non-nullable bit that leads two of the indexes below, so
                    // queries that filter on it first can seek those indexes.
                    b.Property<bool>("IsDelete")
                        .HasColumnType("bit");

                    // IsExemptBlacklist is a nullable bool and has three states: NULL, false and
                    // true. Code that tests it must decide how to treat NULL.
                    b.Property<bool?>("IsExemptBlacklist")
                        .HasColumnType("bit");

                    b.Property<bool>("IsSelfRegister")
                        .HasColumnType("bit");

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

                    b.Property<bool>("NdaSigned")
                        .HasColumnType("bit");

                    b.Property<string>("Notes")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Reason")
                        .HasColumnType("nvarchar(max)");

                    // StatusApproveID and StatusInOutID are required ints with no relationship
                    // declared, so any mapping of their numbers to statuses lives outside the
                    // schema. Both sit in the status index below.
                    b.Property<int>("StatusApproveID")
                        .HasColumnType("int");

                    b.Property<int>("StatusInOutID")
                        .HasColumnType("int");

                    b.Property<bool>("TermsOfUseSigned")
                        .HasColumnType("bit");

                    // UpdateDate is non-nullable and is the last key column of the retention index
                    // below.
                    b.Property<DateTimeOffset>("UpdateDate")
                        .HasColumnType("datetimeoffset");

                    b.Property<string>("VisitorClassID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("VisitorClassName")
                        .HasColumnType("nvarchar(max)");

                    // VisitorID is a non-nullable Guid. The relationship at the end makes it a
                    // required foreign key to Visitors with cascade delete.
                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<bool>("WasAppliedRetentionPolicy")
                        .HasColumnType("bit");

                    // WrongFillData is a non-nullable int, so it stores 0 when unset.
                    b.Property<int>("WrongFillData")
                        .HasColumnType("int");

                    b.HasKey("VisitID");

                    b.HasIndex("VisitorID");

                    // The key columns order IsDelete, StatusInOutID, StatusApproveID and
                    // CreationDate. A query that fixes the first three and ranges over
                    // CreationDate can seek here. The SqlServer:Include annotation adds
                    // ExpArrival, ExpDeparture, VisitorID, Arrival and Departure to the index
                    // leaf, so such a query can return those columns without reading the table
                    // row.
                    b.HasIndex("IsDelete", "StatusInOutID", "StatusApproveID", "CreationDate")
                        .HasAnnotation("SqlServer:Include", new[] { "ExpArrival", "ExpDeparture", "VisitorID", "Arrival", "Departure" });

                    // This index serves queries that fix IsDelete, VisitorID and
                    // WasAppliedRetentionPolicy and then filter or order by UpdateDate. A filter
                    // on VisitorID alone uses the separate VisitorID index instead.
                    b.HasIndex("IsDelete", "VisitorID", "WasAppliedRetentionPolicy", "UpdateDate");

                    b.ToTable("Visits");
                });

            // VisitCard rows join a Card to a Visit, with an optional BadgeID pointing at a File.
            // CardID and VisitID are required, so each row needs both.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    b.Property<Guid>("VisitCardID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("BadgeID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("CardID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<DateTimeOffset>("CreationDate")
                        .HasColumnType("datetimeoffset");

                    // IsActive is a plain bit. No unique index here limits active rows per Card or
                    // per Visit.
                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<string>("Layout")
                        .HasColumnType("nvarchar(max)");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitCardID");

                    b.HasIndex("BadgeID");

                    b.HasIndex("CardID");

                    b.HasIndex("VisitID");

                    b.ToTable("VisitCards");
                });

            // Visitor rows hold the person's data, blacklist state and external ACE identifiers.
            // Its Visits and VisitorFiles point back to it with cascade delete.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    b.Property<Guid>("VisitorID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("ACELockoutID")
                        .HasColumnType("nvarchar(max)");

                    // This is the column that Up adds. It is mapped as nullable nvarchar(max),
                    // which is the column type Up creates in the database.
                    b.Property<string>("ACEUpdateDate")
                        .HasColumnType("nvarchar(max)");

                    // ACEVisitorID is limited to nvarchar(450) because it is an index key column.
                    // 450 characters at two bytes each is 900 bytes, the largest width EF Core
                    // gives indexed strings by default, whereas nvarchar(max) cannot be indexed.
                    b.Property<string>("ACEVisitorID")
                        .HasColumnType("nvarchar(450)");

                    // ActiveVisitID is a nullable Guid with no relationship declared, so the
                    // database does not check that it names an existing Visit.
                    b.Property<Guid?>("ActiveVisitID")
                        .HasColumnType("uniqueidentifier");

                    // The blacklist columns are all optional except IsBlacklist further down, so a
                    // row can be marked blacklisted without a date, reason or user recorded.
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

                    // DateOfBirth and the document dates use datetime, not datetimeoffset. No
                    // offset is stored, and values carry SQL Server datetime's limited range and
                    // roughly 3-millisecond precision.
                    b.Property<DateTime?>("DateOfBirth")
                        .HasColumnType("datetime");

                    b.Property<string>("DeletedUserID")
                        .HasColumnType("nvarchar(max)");

                    b.Property<DateTime?>("DocumentDateOfExpiry")
                        .HasColumnType("datetime");

                    b.Property<DateTime?>("DocumentDateOfIssue")
                        .HasColumnType("datetime");

                    b.Property<string>("DocumentNumber")
                        .HasColumnType("nvarchar(max)");

                    // DocumentTypeID and GenderID are nullable ints with no relationship declared,
                    // so the database does not check their values.
                    b.Property<int?>("DocumentTypeID")
                        .HasColumnType("int");

                    b.Property<string>("Email")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("FirstName")
                        .HasColumnType("nvarchar(max)");

                    b.Property<int?>("GenderID")
                        .HasColumnType("int");

                    // IsBlacklist and IsDelete are non-nullable bits, so every row stores false
                    // unless set. IsDelete leads both composite indexes below.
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

                    // PhotoID is an optional foreign key to Files, declared in the relationships
                    // at the end.
                    b.Property<Guid?>("PhotoID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<string>("StreetHouseNo")
                        .HasColumnType("nvarchar(max)");

                    b.Property<string>("Title")
                        .HasColumnType("nvarchar(max)");

                    // UniqueID is nvarchar(450) for the same reason as ACEVisitorID: it is a key
                    // column of an index.
                    b.Property<string>("UniqueID")
                        .HasColumnType("nvarchar(450)");

                    b.Property<string>("ZipCode")
                        .HasColumnType("nvarchar(max)");

                    b.HasKey("VisitorID");

                    b.HasIndex("PhotoID");

                    // Neither composite index is unique, so the database accepts two Visitors with
                    // the same IsDelete and ACEVisitorID, or the same IsDelete and UniqueID. A
                    // lookup on either identifier alone, without IsDelete, cannot seek these
                    // indexes.
                    b.HasIndex("IsDelete", "ACEVisitorID");

                    b.HasIndex("IsDelete", "UniqueID");

                    b.ToTable("Visitors");
                });

            // VisitorFile rows attach a File to both a Visitor and a Visit, with a numeric type
            // and an optional signature file.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    b.Property<Guid>("VisitorFileID")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("FileID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid?>("SignatureID")
                        .HasColumnType("uniqueidentifier");

                    b.Property<Guid>("VisitID")
                        .HasColumnType("uniqueidentifier");

                    // VisitorFileTypeID is a required int with no relationship declared, so the
                    // database does not check its value.
                    b.Property<int>("VisitorFileTypeID")
                        .HasColumnType("int");

                    b.Property<Guid>("VisitorID")
                        .HasColumnType("uniqueidentifier");

                    b.HasKey("VisitorFileID");

                    b.HasIndex("FileID");

                    b.HasIndex("SignatureID");

                    b.HasIndex("VisitID");

                    b.HasIndex("VisitorID");

                    b.ToTable("VisitorFiles");
                });

            // Relationships are declared in a second pass, after all entity shapes, by calling
            // Entity again with the same names. This extends the same entity definitions rather
            // than creating new ones, so each foreign key can name a principal whose key is
            // already described.
            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
                {
                    // This is an optional relationship with no inverse navigation and no OnDelete.
                    // EF Core then uses ClientSetNull: the database refuses to delete a
                    // LegalDocument that Files still reference, and only Files tracked in the
                    // context get their LegalDocumentID set to NULL first.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.LegalDocument", "LegalDocument")
                        .WithMany()
                        .HasForeignKey("LegalDocumentID");
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
                {
                    // This is a required relationship with cascade delete. Deleting a Visitor also
                    // deletes its Visits, and through the VisitCard relationship below it then
                    // deletes those visits' VisitCards too.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                        .WithMany("Visits")
                        .HasForeignKey("VisitorID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
                {
                    // Badge is optional with default delete behaviour, so deleting a File that a
                    // VisitCard still uses as its badge is refused by the database unless the
                    // tracked VisitCard has its BadgeID cleared first.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                        .WithMany()
                        .HasForeignKey("BadgeID");

                    // Deleting a Card cascades to every VisitCard that references it.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                        .WithMany("VisitCards")
                        .HasForeignKey("CardID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a Visit cascades to its VisitCards. VisitCards is the inverse
                    // collection on Visit.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany("VisitCards")
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
                {
                    // Photo is optional and has no inverse navigation. Deleting a File still used
                    // as a photo is refused by the database unless the tracked Visitor's PhotoID
                    // is cleared first.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                        .WithMany()
                        .HasForeignKey("PhotoID");
                });

            modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
                {
                    // The required File link cascades: deleting a File removes the VisitorFiles
                    // rows that point to it through FileID.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                        .WithMany("VisitorFiles")
                        .HasForeignKey("FileID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Signature is a second, optional link to Files through its own SignatureID
                    // column. One File row can therefore serve as the main file of one VisitorFile
                    // and the signature of another; this link has no inverse collection and no
                    // cascade.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Signature")
                        .WithMany()
                        .HasForeignKey("SignatureID");

                    // The Visit link is required and cascades, but declares no inverse collection,
                    // so Visit has no navigation to these rows.
                    b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                        .WithMany()
                        .HasForeignKey("VisitID")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The Visitor link is required and cascades, with VisitorFiles as the inverse
                    // collection on Visitor. Deleting a Visitor removes its VisitorFiles rows.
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
