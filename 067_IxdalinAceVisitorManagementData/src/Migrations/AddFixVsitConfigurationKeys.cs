/*
 * Moves two visitor-group screen settings in the ConfigurationSystems table to new keys, and
 * records the full database model that results. Up deletes the rows (visitor,
 * VisitVisitDetailArea) and (visitor, Visit_VisitDetailAreaHeader). It then inserts (visitor,
 * VisitCurrentVisitArea) and (visitor, VisitCurrentVisitAreaHeader), each with Value "1" and a
 * null AdditionalValue. Down does the mirror image. BuildTargetModel sends nothing to the
 * database; EF Core reads it as the model state after this migration, including the seeded
 * configuration rows, the tables for cards, files, visits, visitors and their link tables, and the
 * foreign keys between them.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations;

/// <summary>
/// The DbContext attribute binds this migration to VMContext, so EF Core lists and applies it only
/// for that context. The Migration attribute supplies the ID that EF Core sorts migrations by and
/// writes to its history table once Up has run. Changing that string makes a database that already
/// ran this migration see it as pending again.
/// </summary>
[DbContext(typeof(VMContext))]
[Migration("20200924083542_AddFixVsitConfigurationKeys")]
public class AddFixVsitConfigurationKeys : Migration
{
    /// <summary>
    /// Up touches only rows whose Group is "visitor". Because the key is the pair (Group, Key), the
    /// host-group rows that carry VisitVisitDetailArea and Visit_VisitDetailAreaHeader in the seed
    /// data are left as they are. The two deletes and the two inserts use different key pairs, so
    /// their order causes no key conflict between them.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // DeleteData matches on both key columns, giving a DELETE whose WHERE clause requires
        // Group = 'visitor' and Key = 'Visit_VisitDetailAreaHeader'. Whatever Value or
        // AdditionalValue the row held is discarded with it, and Down does not bring those values
        // back.
        migrationBuilder.DeleteData(
            table: "ConfigurationSystems",
            keyColumns: new[] { "Group", "Key" },
            keyValues: new object[] { "visitor", "Visit_VisitDetailAreaHeader" });

        // The two old keys differ in form, one with an underscore after Visit and one without.
        // Each must be written exactly as stored, subject to the column's collation, for the
        // DELETE to find its row.
        migrationBuilder.DeleteData(
            table: "ConfigurationSystems",
            keyColumns: new[] { "Group", "Key" },
            keyValues: new object[] { "visitor", "VisitVisitDetailArea" });

        // InsertData writes all four columns, with AdditionalValue given explicitly as null and
        // Value as the string "1", matching the seed row (visitor, VisitCurrentVisitArea) in
        // BuildTargetModel. If a row with this Group and Key already exists, the insert violates
        // the primary key on (Group, Key) and the migration stops with an error.
        migrationBuilder.InsertData(
            table: "ConfigurationSystems",
            columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
            values: new object[] { "visitor", "VisitCurrentVisitArea", null, "1" });

        // Inserts the header key with the same values. Up removes two visitor rows and adds two,
        // one new key for each old one.
        migrationBuilder.InsertData(
            table: "ConfigurationSystems",
            columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
            values: new object[] { "visitor", "VisitCurrentVisitAreaHeader", null, "1" });
    }

    /// <summary>
    /// Down runs when the database is migrated back to the migration before this one. It deletes
    /// the two new visitor keys and re-inserts the two old ones, taking the steps in the reverse of
    /// Up's order.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Deletes the row Up inserted. Any Value written to it since Up ran is lost, because
        // nothing carries it over to the restored key.
        migrationBuilder.DeleteData(
            table: "ConfigurationSystems",
            keyColumns: new[] { "Group", "Key" },
            keyValues: new object[] { "visitor", "VisitCurrentVisitArea" });

        migrationBuilder.DeleteData(
            table: "ConfigurationSystems",
            keyColumns: new[] { "Group", "Key" },
            keyValues: new object[] { "visitor", "VisitCurrentVisitAreaHeader" });

        // Restores the old key with Value "1" and a null AdditionalValue. These are fixed
        // literals, not the values the row held before Up deleted it. If a row with this key
        // exists again by the time Down runs, the insert fails on the (Group, Key) primary key.
        migrationBuilder.InsertData(
            table: "ConfigurationSystems",
            columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
            values: new object[] { "visitor", "VisitVisitDetailArea", null, "1" });

        // Restores the underscore form of the old header key. Together with the previous insert,
        // this returns the visitor group to the two keys Up removed.
        migrationBuilder.InsertData(
            table: "ConfigurationSystems",
            columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
            values: new object[] { "visitor", "Visit_VisitDetailAreaHeader", null, "1" });
    }

    /// <summary>
    /// BuildTargetModel describes the whole model as it stands after Up. Entity types are named by
    /// their full type names as strings, and properties by name with explicit column types. EF Core
    /// compares this model with the next model change to decide what a later migration must
    /// contain.
    /// </summary>
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
        // These annotations set SQL Server model defaults. Identifiers may be up to 128
        // characters, the SQL Server limit for names of tables, columns and keys, and identity
        // columns are the value generation strategy for keys that need database-made numbers.
        // Every key below is a Guid or a string, so the identity strategy applies to no column in
        // this model.
        modelBuilder
            .HasAnnotation("ProductVersion", "3.1.2")
            .HasAnnotation("Relational:MaxIdentifierLength", 128)
            .HasAnnotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn);

        // Card is keyed by CardID. VisitCard rows reference it through CardID, and the
        // Card-to-VisitCards relationship near the end of this method deletes those rows when a
        // Card is deleted.
        modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Card", b =>
        {
            // ValueGeneratedOnAdd on a Guid key means EF Core supplies the value on insert when
            // the property is left at Guid.Empty. Every Guid primary key in this model uses the
            // same setting.
            b.Property<Guid>("CardID")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            // ACECardID is nvarchar(max) and has no index in this model. Only the two Visitor
            // columns that are indexed are capped at 450 characters.
            b.Property<string>("ACECardID")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("Number")
                .HasColumnType("nvarchar(max)");

            b.HasKey("CardID");

            b.ToTable("Cards");
        });

        // These settings are keyed by (Group, Key). The same Key may appear once per Group, such
        // as "IxdalinLogo" under "receptionist", "host" and "visitor", and each is a separate
        // row.
        modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystem", b =>
        {
            // SQL Server cannot use nvarchar(max) as an index key column, so the key columns have
            // fixed caps. At 2 bytes per character, the key is at most 2 × 120 + 2 × 120 = 480
            // bytes, under the 900-byte limit for a clustered index key.
            b.Property<string>("Group")
                .HasColumnType("nvarchar(120)")
                .HasMaxLength(120);

            b.Property<string>("Key")
                .HasColumnType("nvarchar(120)")
                .HasMaxLength(120);

            // AdditionalValue and Value are free-form strings with no length cap. The seed rows
            // store flags such as "1" and "0" in Value and leave AdditionalValue null in most
            // rows.
            b.Property<string>("AdditionalValue")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("Value")
                .HasColumnType("nvarchar(max)");

            b.HasKey("Group", "Key");

            b.ToTable("ConfigurationSystems");

            // HasData records the rows EF Core expects this table to hold after this migration. A
            // later migration is worked out by comparing these rows with the next model's seed
            // data, so rows added, changed or removed here become InsertData, UpdateData or
            // DeleteData calls there. Properties left out of an anonymous object, such as
            // AdditionalValue in most rows, are seeded as null. Each (Group, Key) pair may occur
            // once; EF Core rejects two seed rows with the same key when it builds the model. The
            // visitor group holds VisitCurrentVisitArea and VisitCurrentVisitAreaHeader, matching
            // Up, while the host group keeps VisitVisitDetailArea and Visit_VisitDetailAreaHeader.
            b.HasData(
                new
                {
                    Group = "receptionist",
                    Key = "ReceptionistFirstSave",
                    Value = "0"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingEnabled",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingCalloutText",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingBlacklistedBy",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingCanRemove",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingCanExempt",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingReasonEnabled",
                    AdditionalValue = "1",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingReasonDialogEnabled",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingReasonDialogHintText",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingReasonDialogLableText",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingReasonDialogModaleText",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingReasonDialogTextField",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingSuccessDialogEnabled",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingSuccessDialogModaleText",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingWarningDialogEnabled",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "BlacklistingWarningDialogModaleText",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "IxdalinSupergraphic",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "IxdalinSupergraphic",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "IxdalinSupergraphic",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "IxdalinLogo",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "IxdalinLogo",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "IxdalinLogo",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataPhoto",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataUploadPhoto",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataCapturePhoto",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataIdentityDocumentArea",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataIdentityDocumentAreaHeader",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataScanDocument",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataDocument",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataDocumentNumber",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataNationality",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataDateOfIssue",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataDateOfExpiry",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataGeneralInformationArea",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataGeneralInformationAreaHeader",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataTitle",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataGender",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataVisitorId",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataFirstName",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataLastName",
                    AdditionalValue = "1",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataCompany",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataDateOfBirth",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataLicensePlateNumber",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataStreetAndNumber",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataZipCode",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataCity",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataCountry",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataPhoneNumber",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataEmail",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataNotes",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataDocumentArea",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataDocumentAreaHeader",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataNdaSigned",
                    Value = "1"
                },
                new
                {
                    Group = "receptionist",
                    Key = "PersonalDataTermsOfUseSigned",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitCurrentVisitArea",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitCurrentVisitAreaHeader",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitAccessProfile",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitHost",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitExpectedArrival",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitExpectedDeparture",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitExpectedArrivalTime",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitExpectedDepartureTime",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitLocation",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitBaggage",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitReason",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitExtendedDoorOpeningTimes",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitAttendant",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitArrival",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitDeparture",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitArrivalTime",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitDepartureTime",
                    Value = "1"
                },
                new
                {
                    Group = "visitor",
                    Key = "VisitNotes",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataPhoto",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataUploadPhoto",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataCapturePhoto",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataIdentityDocumentArea",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataIdentityDocumentAreaHeader",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataScanDocument",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataDocument",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataDocumentNumber",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataNationality",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataDateOfIssue",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataDateOfExpiry",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataGeneralInformationArea",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataGeneralInformationAreaHeader",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataTitle",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataGender",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataVisitorId",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataFirstName",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataLastName",
                    AdditionalValue = "1",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataCompany",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataDateOfBirth",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataLicensePlateNumber",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataStreetAndNumber",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataZipCode",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataCity",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataCountry",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataPhoneNumber",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataEmail",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataNotes",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataDocumentArea",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataDocumentAreaHeader",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataNdaSigned",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "PersonalDataTermsOfUseSigned",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "VisitVisitDetailArea",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "Visit_VisitDetailAreaHeader",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "VisitAccessProfile",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "VisitHost",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "VisitExpectedArrival",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "VisitExpectedDeparture",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "VisitExpectedArrivalTime",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "VisitExpectedDepartureTime",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "VisitLocation",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "VisitBaggage",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "VisitReason",
                    Value = "1"
                },
                new
                {
                    Group = "host",
                    Key = "VisitExtendedDoorOpeningTimes",
                    Value = "1"
                });
        });

        // ConfigurationSystemText holds one text per (Group, Key, Language). It shares the Group
        // and Key shape of ConfigurationSystems but has no foreign key to it in this model. A text
        // row can therefore exist for a pair that has no setting row, and it stays when that
        // setting is deleted, as Up does for the old visitor keys.
        modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.ConfigurationSystemText", b =>
        {
            b.Property<string>("Group")
                .HasColumnType("nvarchar(120)")
                .HasMaxLength(120);

            b.Property<string>("Key")
                .HasColumnType("nvarchar(120)")
                .HasMaxLength(120);

            // Language is capped at 50 characters. Together with Group and Key, the key is at most
            // (120 + 120 + 50) × 2 = 580 bytes.
            b.Property<string>("Language")
                .HasColumnType("nvarchar(50)")
                .HasMaxLength(50);

            // IsEnabled is a non-nullable bit, so every text row holds an explicit true or false.
            // A row inserted without setting it gets false, the bool default.
            b.Property<bool>("IsEnabled")
                .HasColumnType("bit");

            b.Property<string>("Value")
                .HasColumnType("nvarchar(max)");

            b.HasKey("Group", "Key", "Language");

            b.ToTable("ConfigurationSystemTexts");
        });

        // File holds metadata such as original name, path, content type, size and dates.
        // Visit.PhotoID, VisitCard.BadgeID and VisitorFile.FileID all reference File rows.
        modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.File", b =>
        {
            b.Property<Guid>("FileID")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<string>("Comment")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("ContentType")
                .HasColumnType("nvarchar(max)");

            // Both dates are nullable and use the SQL Server datetime type. That type accepts
            // years 1753 through 9999 and rounds to increments of .000, .003 or .007 seconds, so a
            // DateTime read back may differ in milliseconds from the one written.
            b.Property<DateTime?>("CreationDate")
                .HasColumnType("datetime");

            b.Property<DateTime?>("ExpirationDate")
                .HasColumnType("datetime");

            b.Property<string>("OriginalName")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("PathName")
                .HasColumnType("nvarchar(max)");

            // Size is a non-nullable int, so it is 0 when not set and cannot exceed 2,147,483,647.
            b.Property<int>("Size")
                .HasColumnType("int");

            b.HasKey("FileID");

            b.ToTable("Files");
        });

        // Visit carries personal data, host and attendant names, expected and actual times,
        // approval and in/out status, blacklist exemption and deletion columns on each visit row.
        // It ties the row to exactly one Visitor through the required VisitorID.
        modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
        {
            b.Property<Guid>("VisitID")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<string>("ACEAttendantPersonID")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("ACEHostPersonID")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("AdditionalLastName")
                .HasColumnType("nvarchar(max)");

            b.Property<bool>("AdvancedAccessNeeded")
                .HasColumnType("bit");

            // Arrival and Departure are nullable, so a visit row can exist before either is
            // recorded. The expected times are kept in the separate ExpArrival and ExpDeparture
            // columns.
            b.Property<DateTime?>("Arrival")
                .HasColumnType("datetime");

            b.Property<string>("AttendantFirstName")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("AttendantLastName")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("Baggage")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("CarLicenceNumber")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("City")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("CompanyName")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("Country")
                .HasColumnType("nvarchar(max)");

            // CreationDate and UpdateDate are non-nullable datetime columns, so each insert must
            // send a date within the datetime range. A DateTime left at its default of year 1 lies
            // outside that range, and SQL Server rejects the row.
            b.Property<DateTime>("CreationDate")
                .HasColumnType("datetime");

            b.Property<string>("CreatorUserID")
                .HasColumnType("nvarchar(max)");

            b.Property<DateTime?>("DateOfBirth")
                .HasColumnType("datetime");

            b.Property<DateTime?>("DeletedDate")
                .HasColumnType("datetime");

            b.Property<string>("DeletedUserID")
                .HasColumnType("nvarchar(max)");

            b.Property<DateTime?>("Departure")
                .HasColumnType("datetime");

            b.Property<DateTime?>("DocumentDateOfExpiry")
                .HasColumnType("datetime");

            b.Property<DateTime?>("DocumentDateOfIssue")
                .HasColumnType("datetime");

            b.Property<string>("DocumentNumber")
                .HasColumnType("nvarchar(max)");

            // DocumentTypeID and GenderID are nullable ints with no foreign key in this model, so
            // the database does not check their values against any table.
            b.Property<int?>("DocumentTypeID")
                .HasColumnType("int");

            b.Property<string>("Email")
                .HasColumnType("nvarchar(max)");

            b.Property<DateTime?>("ExemptBlacklistDate")
                .HasColumnType("datetime");

            b.Property<string>("ExemptBlacklistedByUserID")
                .HasColumnType("nvarchar(max)");

            b.Property<DateTime?>("ExpArrival")
                .HasColumnType("datetime");

            b.Property<DateTime?>("ExpDeparture")
                .HasColumnType("datetime");

            b.Property<bool>("ExtOpenTime")
                .HasColumnType("bit");

            b.Property<string>("FirstName")
                .HasColumnType("nvarchar(max)");

            b.Property<int?>("GenderID")
                .HasColumnType("int");

            b.Property<string>("HostFirstName")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("HostLastName")
                .HasColumnType("nvarchar(max)");

            // IsDelete is a non-nullable flag kept beside DeletedDate and DeletedUserID. A row
            // with it set still stays in the table and still holds its foreign keys.
            b.Property<bool>("IsDelete")
                .HasColumnType("bit");

            // IsExemptBlacklist is the only nullable bool in Visit, so it has three states: null,
            // false and true. ExemptBlacklistDate and ExemptBlacklistedByUserID sit beside it.
            b.Property<bool?>("IsExemptBlacklist")
                .HasColumnType("bit");

            b.Property<bool>("IsPreRegister")
                .HasColumnType("bit");

            b.Property<string>("LastName")
                .HasColumnType("nvarchar(max)");

            b.Property<DateTime?>("LastUpdateStatusApproveTime")
                .HasColumnType("datetime");

            b.Property<string>("LastUpdateStatusApproveUserID")
                .HasColumnType("nvarchar(max)");

            b.Property<DateTime?>("LastUpdateStatusInOutTime")
                .HasColumnType("datetime");

            b.Property<string>("LastUpdateStatusInOutTimeUserID")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("Location")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("MaidenName")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("Nationality")
                .HasColumnType("nvarchar(max)");

            b.Property<bool>("NdaSigned")
                .HasColumnType("bit");

            b.Property<string>("Notes")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("PhoneMobile")
                .HasColumnType("nvarchar(max)");

            b.Property<Guid?>("PhotoID")
                .HasColumnType("uniqueidentifier");

            b.Property<string>("Reason")
                .HasColumnType("nvarchar(max)");

            // StatusApproveID and StatusInOutID are non-nullable ints without foreign keys, so an
            // unset status is stored as 0. Each has its own LastUpdateStatus time and user
            // columns.
            b.Property<int>("StatusApproveID")
                .HasColumnType("int");

            b.Property<int>("StatusInOutID")
                .HasColumnType("int");

            b.Property<string>("StreetHouseNo")
                .HasColumnType("nvarchar(max)");

            b.Property<bool>("TermsOfUseSigned")
                .HasColumnType("bit");

            b.Property<string>("Title")
                .HasColumnType("nvarchar(max)");

            b.Property<DateTime>("UpdateDate")
                .HasColumnType("datetime");

            b.Property<string>("VisitorClassID")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("VisitorClassName")
                .HasColumnType("nvarchar(max)");

            // VisitorID has no ValueGeneratedOnAdd because it holds the key of the owning Visitor.
            // The relationship further down makes it required.
            b.Property<Guid>("VisitorID")
                .HasColumnType("uniqueidentifier");

            b.Property<bool>("WasAppliedRetentionPolicy")
                .HasColumnType("bit");

            b.Property<string>("ZipCode")
                .HasColumnType("nvarchar(max)");

            b.HasKey("VisitID");

            // The index on CreationDate serves range and ordering queries by creation time.
            // PhotoID and VisitorID are indexed as foreign key columns.
            b.HasIndex("CreationDate");

            b.HasIndex("PhotoID");

            b.HasIndex("VisitorID");

            b.ToTable("Visits");
        });

        // VisitCard links one Card to one Visit, with an optional badge File, an IsActive flag and
        // a Layout string. The same Card or Visit may appear in many rows, because the CardID and
        // VisitID indexes are not unique.
        modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
        {
            b.Property<Guid>("VisitCardID")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<Guid?>("BadgeID")
                .HasColumnType("uniqueidentifier");

            b.Property<Guid>("CardID")
                .HasColumnType("uniqueidentifier");

            b.Property<DateTime>("CreationDate")
                .HasColumnType("datetime");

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

        // Visitor holds the blacklist state and the identifiers a visitor is looked up by. It owns
        // its visits and three collections of VisitorFile rows.
        modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", b =>
        {
            b.Property<Guid>("VisitorID")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            // ACEVisitorID and UniqueID are limited to 450 characters so they can be indexed. An
            // nvarchar(450) value takes at most 900 bytes, the SQL Server limit for an index key,
            // while nvarchar(max) columns cannot be index keys at all.
            b.Property<string>("ACEVisitorID")
                .HasColumnType("nvarchar(450)");

            b.Property<DateTime?>("BlacklistDate")
                .HasColumnType("datetime");

            b.Property<string>("BlacklistReason")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("BlacklistedByUserFullName")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("BlacklistedByUserID")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("DeletedUserID")
                .HasColumnType("nvarchar(max)");

            b.Property<bool>("IsBlacklist")
                .HasColumnType("bit");

            b.Property<bool>("IsDelete")
                .HasColumnType("bit");

            b.Property<string>("Notes")
                .HasColumnType("nvarchar(max)");

            b.Property<string>("UniqueID")
                .HasColumnType("nvarchar(450)");

            b.HasKey("VisitorID");

            // Both indexes are non-unique, so two Visitor rows may share an ACEVisitorID or a
            // UniqueID. A lookup by either column can return more than one row.
            b.HasIndex("ACEVisitorID");

            b.HasIndex("UniqueID");

            b.ToTable("Visitors");
        });

        // VisitorFile ties one File to one Visit. It may also point at a Visitor through
        // NonDisclosureAgreementID, OtherDocumentID or TermsOfUseID, and each of these fills a
        // different collection on Visitor.
        modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
        {
            b.Property<Guid>("VisitorFileID")
                .ValueGeneratedOnAdd()
                .HasColumnType("uniqueidentifier");

            b.Property<Guid>("FileID")
                .HasColumnType("uniqueidentifier");

            // The three Visitor references are separate nullable columns, so a row can set none,
            // one or more of them. Nothing in this model limits a row to one.
            b.Property<Guid?>("NonDisclosureAgreementID")
                .HasColumnType("uniqueidentifier");

            b.Property<Guid?>("OtherDocumentID")
                .HasColumnType("uniqueidentifier");

            b.Property<Guid?>("TermsOfUseID")
                .HasColumnType("uniqueidentifier");

            b.Property<Guid>("VisitID")
                .HasColumnType("uniqueidentifier");

            b.HasKey("VisitorFileID");

            b.HasIndex("FileID");

            b.HasIndex("NonDisclosureAgreementID");

            b.HasIndex("OtherDocumentID");

            b.HasIndex("TermsOfUseID");

            b.HasIndex("VisitID");

            b.ToTable("VisitorFiles");
        });

        // Calling Entity again with the same type name configures the entity declared above. The
        // relationships are added here, after every entity type and its key and foreign key
        // properties exist in the model.
        modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", b =>
        {
            // Photo is optional: PhotoID is nullable and no delete behavior is given, so EF Core's
            // default for optional relationships applies. EF Core sets PhotoID to null on loaded
            // visits when their File is deleted, but the database constraint does not cascade.
            // Deleting a File still referenced by visits not loaded in the context is therefore
            // refused by the database.
            b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Photo")
                .WithMany()
                .HasForeignKey("PhotoID");

            // A Visit must belong to a Visitor, and deleting a Visitor deletes its visits in the
            // database. That delete then cascades on to each VisitCard and VisitorFile row of
            // those visits through their VisitID relationships.
            b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "Visitor")
                .WithMany("Visits")
                .HasForeignKey("VisitorID")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();
        });

        modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitCard", b =>
        {
            // Badge follows the same optional pattern as Photo: BadgeID is nullable and stays null
            // when a VisitCard has no badge File.
            b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "Badge")
                .WithMany()
                .HasForeignKey("BadgeID");

            // CardID and VisitID are both required with cascade, so a VisitCard row is removed
            // when either its Card or its Visit is deleted. For example, deleting one Card with
            // three VisitCard rows removes those three rows and leaves the visits in place.
            b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Card", "Card")
                .WithMany("VisitCards")
                .HasForeignKey("CardID")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                .WithMany("VisitCards")
                .HasForeignKey("VisitID")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();
        });

        modelBuilder.Entity("Ixdalin.Ace.VisitorManagement.Data.Models.VisitorFile", b =>
        {
            // FileID is required and cascades, so deleting a File removes every VisitorFile row
            // that references it. Deleting a Visit does the same through VisitID below.
            b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.File", "File")
                .WithMany()
                .HasForeignKey("FileID")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            // The three Visitor relationships have no delete behavior set, so the database does
            // not cascade them. EF Core's default for such optional relationships sets the column
            // to null on loaded rows when their Visitor is deleted.
            b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "NonDisclosureAgreement")
                .WithMany("NonDisclosureAgreements")
                .HasForeignKey("NonDisclosureAgreementID");

            b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "OtherDocument")
                .WithMany("OtherDocuments")
                .HasForeignKey("OtherDocumentID");

            b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visitor", "TermsOfUse")
                .WithMany("TermsOfUses")
                .HasForeignKey("TermsOfUseID");

            // WithMany() has no collection name here, so Visit has no navigation to its files and
            // they are reached by querying VisitorFile. Deleting the Visit deletes those rows.
            b.HasOne("Ixdalin.Ace.VisitorManagement.Data.Models.Visit", "Visit")
                .WithMany()
                .HasForeignKey("VisitID")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();
        });
    }
}
