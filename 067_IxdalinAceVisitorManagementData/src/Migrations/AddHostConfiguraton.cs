/*
 * Seeds the ConfigurationSystems table with 43 rows in the "host" group and removes the same rows
 * again when the migration is reverted. Entity Framework Core calls Up when the migration is
 * applied and Down when it is rolled back. Up adds the rows in five InsertData batches, grouped by
 * key prefix, and every row gets the string "1" as its Value. Down issues one DeleteData per key
 * and matches rows on Group and Key only. Because of that, Up and Down must spell every key
 * identically, or a rollback leaves rows behind.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ixdalin.Ace.VisitorManagement.Data.Migrations
{
    public partial class AddHostConfiguraton : Migration
    {
        /// <summary>
        /// Each InsertData call adds one row for each line of its object[,]. A line's values follow
        /// the order of the columns array, so the third entry goes into AdditionalValue and the
        /// fourth into Value. Columns left out of that array are filled by the database. Nothing
        /// here checks for rows that already exist, so a row already holding the same Group and Key
        /// is inserted a second time unless a database constraint rejects it.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            #region Host

            #region PersonalDataPhoto
            // Three photo keys, each with a null AdditionalValue and Value "1". Down deletes
            // PersonalDataCapturePhoto under its own region but deletes PersonalDataPhoto and
            // PersonalDataUploadPhoto inside its alphabetical block, so renaming any of these keys
            // means editing two separate places in Down.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "host", "PersonalDataPhoto", null, "1" },
                    { "host", "PersonalDataUploadPhoto", null, "1" },
                    { "host", "PersonalDataCapturePhoto", null, "1" },
                });

            #endregion
            #region PersonalDataIdentityDocumentArea

            // Eight identity-document keys. The Area and AreaHeader keys are stored as plain rows
            // next to the field keys. They have no parent column linking them, so their grouping
            // shows only in the shared PersonalDataIdentityDocument prefix. Adding a key here
            // needs a matching DeleteData in Down for the rollback to stay complete.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "host", "PersonalDataIdentityDocumentArea", null, "1" },
                    { "host", "PersonalDataIdentityDocumentAreaHeader", null, "1" },
                    { "host", "PersonalDataScanDocument", null, "1" },
                    { "host", "PersonalDataDocument", null, "1" },
                    { "host", "PersonalDataDocumentNumber", null, "1" },
                    { "host", "PersonalDataNationality", null, "1" },
                    { "host", "PersonalDataDateOfIssue", null, "1" },
                    { "host", "PersonalDataDateOfExpiry", null, "1" },
                });

            #endregion
            #region PersonalDataGeneralInformationArea

            // Seventeen general-information keys, the largest batch. PersonalDataLastName is the
            // only row among all 43 with a non-null AdditionalValue, holding "1" there as well as
            // in Value. Down matches on Group and Key alone, so changing that AdditionalValue
            // needs no edit in Down. A new or renamed key here does need one.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "host", "PersonalDataGeneralInformationArea", null, "1" },
                    { "host", "PersonalDataGeneralInformationAreaHeader", null, "1" },
                    { "host", "PersonalDataTitle", null, "1" },
                    { "host", "PersonalDataGender", null, "1" },
                    { "host", "PersonalDataVisitorId", null, "1" },
                    { "host", "PersonalDataFirstName", null, "1" },
                    { "host", "PersonalDataLastName", "1", "1" },
                    { "host", "PersonalDataCompany", null, "1" },
                    { "host", "PersonalDataDateOfBirth", null, "1" },
                    { "host", "PersonalDataLicensePlateNumber", null, "1" },
                    { "host", "PersonalDataStreetAndNumber", null, "1" },
                    { "host", "PersonalDataZipCode", null, "1" },
                    { "host", "PersonalDataCity", null, "1" },
                    { "host", "PersonalDataCountry", null, "1" },
                    { "host", "PersonalDataPhoneNumber", null, "1" },
                    { "host", "PersonalDataEmail", null, "1" },
                    { "host", "PersonalDataNotes", null, "1" },

                });

            #endregion
            #region PersonalDataDocumentArea

            // Four document-area keys: the area row, its header row and the two signed-document
            // rows. Each has AdditionalValue null and Value "1", like most rows in this migration.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "host", "PersonalDataDocumentArea", null, "1" },
                    { "host", "PersonalDataDocumentAreaHeader", null, "1" },
                    { "host", "PersonalDataNdaSigned", null, "1" },
                    { "host", "PersonalDataTermsOfUseSigned", null, "1" },
                });

            #endregion
            #region Visit

            // Eleven visit keys. Visit_VisitDetailAreaHeader contains an underscore that the other
            // keys lack. VisitDepature and VisitDepatureTime are spelled as shown. The deletes in
            // Down repeat these exact strings, and changing the spelling on only one side leaves
            // that row in the table after a rollback.
            migrationBuilder.InsertData(
                table: "ConfigurationSystems",
                columns: new[] { "Group", "Key", "AdditionalValue", "Value" },
                values: new object[,]
                {
                    { "host", "VisitVisitDetailArea", null, "1" },
                    { "host", "Visit_VisitDetailAreaHeader", null, "1" },
                    { "host", "VisitAccessProfile", null, "1" },
                    { "host", "VisitHost", null, "1" },
                    { "host", "VisitExpectedArrival", null, "1" },
                    { "host", "VisitDepature", null, "1" },
                    { "host", "VisitExpectedArrivalTime", null, "1" },
                    { "host", "VisitDepatureTime", null, "1" },
                    { "host", "VisitLocation", null, "1" },
                    { "host", "VisitBaggage", null, "1" },
                    { "host", "VisitReason", null, "1" },
                });

            #endregion

            #endregion
        }

        /// <summary>
        /// Removes exactly the 43 host rows that Up inserts, each matched by its (Group, Key) pair.
        /// Host rows not inserted here, such as IxdalinSupergraphic and IxdalinLogo, and all
        /// receptionist rows are left untouched. The snapshot declares no foreign keys on
        /// ConfigurationSystems, so the order of these deletes does not matter.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            #region Host

            #region PersonalDataPhoto

            // PersonalDataCapturePhoto is the only photo key deleted under this region. The other
            // two photo keys are removed further down with the alphabetically sorted block.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataCapturePhoto" });

            #endregion
            #region DataPhotoArea

            // This block holds 31 deletes sorted alphabetically by key. It covers the
            // identity-document, general-information and document-area batches, plus
            // PersonalDataPhoto and PersonalDataUploadPhoto from the photo batch. Together with
            // the single delete above and the eleven visit deletes below, that makes 43, one for
            // each row Up inserts. Keeping the alphabetical order makes it easy to check a key
            // against the Up batches.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataCity" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataCompany" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataCountry" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataDateOfBirth" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataDateOfExpiry" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataDateOfIssue" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataDocument" });

            // PersonalDataDocumentArea and PersonalDataDocumentAreaHeader are removed here, next
            // to PersonalDataDocument and PersonalDataDocumentNumber. They sit together because of
            // the alphabetical order, although Up inserts them in two different batches.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataDocumentArea" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataDocumentAreaHeader" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataDocumentNumber" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataEmail" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataFirstName" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataGender" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataGeneralInformationArea" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataGeneralInformationAreaHeader" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataIdentityDocumentArea" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataIdentityDocumentAreaHeader" });

            // The match uses only Group "host" and Key PersonalDataLastName. The row is removed
            // whatever its AdditionalValue holds, so this delete needs no change if that value
            // changes in Up.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataLastName" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataLicensePlateNumber" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataNationality" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataNdaSigned" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataNotes" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataPhoneNumber" });

            // PersonalDataPhoto from the first Up batch is deleted here by alphabetical position,
            // between PersonalDataPhoneNumber and PersonalDataScanDocument, not under the photo
            // region above.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataPhoto" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataScanDocument" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataStreetAndNumber" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataTermsOfUseSigned" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataTitle" });

            // PersonalDataUploadPhoto, also from the first Up batch, falls here alphabetically
            // between PersonalDataTitle and PersonalDataVisitorId.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataUploadPhoto" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataVisitorId" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "PersonalDataZipCode" });

            #endregion
            #region Visit

            // Eleven deletes remove the eleven visit rows inserted by Up. This key keeps the
            // underscore exactly as inserted, because a different spelling would match no row and
            // leave the inserted one in place.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "Visit_VisitDetailAreaHeader" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitAccessProfile" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitBaggage" });

            // VisitDepature and, on the next delete, VisitDepatureTime use the same spelling as
            // the Up batch. Both sides must change together if that spelling is ever changed.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitDepature" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitDepatureTime" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitExpectedArrival" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitExpectedArrivalTime" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitHost" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitLocation" });

            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitReason" });

            // VisitVisitDetailArea is the last delete. With Visit_VisitDetailAreaHeader at the
            // start of this region, it removes both area-level visit rows, and Down then finishes
            // with all 43 host rows from Up removed.
            migrationBuilder.DeleteData(
                table: "ConfigurationSystems",
                keyColumns: new[] { "Group", "Key" },
                keyValues: new object[] { "host", "VisitVisitDetailArea" });

            #endregion

            #endregion
        }
    }
}
