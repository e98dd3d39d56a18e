/*
 * Carries what a visitor submits when registering themselves: validated text fields, uploaded
 * photo and signature files, and internal IDs hidden from JSON. ToModel turns this into a
 * VisitEdit marked as self-registered. It starts WrongFillData at OK and adds a flag for
 * WrongSignedPad and for WrongWebCamera. NdaSigned depends on both WrongSignedPad and SignatureID,
 * so SignatureID has to be set before ToModel runs for a signature to count.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Microsoft.AspNetCore.Http;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class VisitSelfRegistration
    {
        /// <summary>
        /// Only the listed fields are copied. ActiveVisitID, NearestVisitID, the uploaded files and
        /// SignaturePath are not. PhotoPath is passed as the same byte array.
        /// </summary>
        public VisitEdit ToModel()
        {
            var model = new VisitEdit
            {
                ACEVisitorID = ACEVisitorID,
                VisitorUniqueID = VisitorUniqueID,
                Baggage = Baggage,
                CarLicenceNumber = CarLicenceNumber,
                City = City,
                CompanyName = CompanyName,
                Country = Country,
                DateOfBirth = DateOfBirth,
                DocumentDateOfExpiry = DocumentDateOfExpiry,
                DocumentNumber = DocumentNumber,
                DocumentDateOfIssue = DocumentDateOfIssue,
                DocumentTypeID = DocumentTypeID,
                DocumentOtherName = DocumentOtherName,
                Email = Email,
                ExpDeparture = ExpDeparture,
                FirstName = FirstName,
                GenderID = GenderID,
                LastName = LastName,
                Location = Location,
                Nationality = Nationality,
                Patronymic = Patronymic,
                PhoneMobile = PhoneMobile,
                PhotoID = PhotoID,
                PhotoPath = PhotoPath,
                Reason = Reason,
                StreetHouseNo = StreetHouseNo,
                Title = Title,
                VisitNotes = VisitNotes,
                VisitorNotes = VisitorNotes,
                ZipCode = ZipCode,
                AdvancedAccessNeeded = AdvancedAccessNeeded,
                VisitorClassID = VisitorClassID,
                TermsOfUseSigned = TermsOfUseSigned,
                WrongFillData =  WrongFillDataEnum.OK,
                IsSelfRegister = true,
                VisitID = VisitID,
                VisitorHost = VisitorHost,
                HideVisitorHostIndication = HideVisitorHostIndication
            };

            // Each problem ORs its bit onto the starting OK value, so with both problems
            // WrongFillData holds SignedPad and WebCamera together. A pad problem also forces
            // NdaSigned to false.
            if (WrongSignedPad)
            {
                model.WrongFillData |= WrongFillDataEnum.SignedPad;
                model.NdaSigned = false;
            }
            
            if (WrongWebCamera)
            {
                model.WrongFillData |= WrongFillDataEnum.WebCamera;
            }

            // With a working pad, NdaSigned becomes true only if SignatureID is non-null; without
            // one, this method leaves NdaSigned unassigned. For example, WrongSignedPad false with
            // SignatureID set gives true, while WrongSignedPad true with SignatureID set gives
            // false.
            if (!WrongSignedPad)
            {
                if (SignatureID != null)
                {
                    model.NdaSigned = true;
                }
            }

            return model;
        }

        public Guid? VisitID { get; set; }

        /// <summary>
        /// System.Text.Json neither reads nor writes JsonIgnore properties, so a JSON body cannot
        /// supply this or the other ignored IDs and paths.
        /// </summary>
        [JsonIgnore]
        public string ACEVisitorID { get; set; }

        [JsonIgnore]
        public string VisitorClassID { get; set; }

        [JsonIgnore]
        public Guid? ActiveVisitID { get; set; }

        [JsonIgnore]
        public Guid? NearestVisitID { get; set; }

        public bool AdvancedAccessNeeded { get; set; }

        public DateTimeOffset? ExpDeparture { get; set; }

        #region Visit

        [MaxLength(512)]
        public string Location { get; set; }

        [MaxLength(512)]
        public string Reason { get; set; }

        [MaxLength(512)]
        public string Baggage { get; set; }

        [MaxLength(512)]
        public string VisitorNotes { get; set; }

        [MaxLength(512)]
        public string VisitNotes { get; set; }

        [MaxLength(512)]
        public string VisitorUniqueID { get; set; }

        #endregion

        #region User

        /// <summary>
        /// The only Required field, so data-annotation validation fails on a null, empty or
        /// whitespace-only LastName. Most other string fields are optional and limited to 512
        /// characters.
        /// </summary>
        [MaxLength(512)]
        [Required]
        public string LastName { get; set; }

        [MaxLength(512)]
        public string FirstName { get; set; }

        [MaxLength(512)]
        public string Patronymic { get; set; }

        public Int32? DocumentTypeID { get; set; }

        [MaxLength(512)]
        public string DocumentOtherName { get; set; }

        [MaxLength(512)]
        public string DocumentNumber { get; set; }

        public DateTime? DocumentDateOfIssue { get; set; }
        public DateTime? DocumentDateOfExpiry { get; set; }

        [MaxLength(512)]
        public string Nationality { get; set; }

        [MaxLength(512)]
        public string Title { get; set; }

        public int? GenderID { get; set; }

        [MaxLength(512)]
        public string CompanyName { get; set; }

        public DateTime? DateOfBirth { get; set; }

        [MaxLength(512)]
        public string CarLicenceNumber { get; set; }

        [MaxLength(512)]
        public string StreetHouseNo { get; set; }

        [MaxLength(512)]
        public string ZipCode { get; set; }

        [MaxLength(512)]
        public string City { get; set; }

        [MaxLength(512)]
        public string Country { get; set; }

        [MaxLength(512)]
        public string PhoneMobile { get; set; }

        [MaxLength(512)]
        public string Email { get; set; }

        /// <summary>
        /// Only PhotoID and PhotoPath are passed on by ToModel; the uploaded file itself is not.
        /// </summary>
        public IFormFile Photo { get; set; }
        [JsonIgnore]
        public Guid? PhotoID { get; set; }
        [JsonIgnore]
        public byte[] PhotoPath { get; set; }

        /// <summary>
        /// ToModel reads only SignatureID, to decide NdaSigned; Signature and SignaturePath are not
        /// passed on.
        /// </summary>
        public IFormFile Signature { get; set; }
        [JsonIgnore]
        public Guid? SignatureID { get; set; }
        [JsonIgnore]
        public byte[] SignaturePath { get; set; }

        public bool TermsOfUseSigned { get; set; }


        /// <summary>
        /// ToModel turns each of these into a WrongFillData bit, and WrongSignedPad also keeps
        /// NdaSigned false.
        /// </summary>
        public bool WrongWebCamera { get; set; }
        public bool WrongSignedPad { get; set; }
        [MaxLength(512)]
        public string VisitorHost { get; set; }
        public bool HideVisitorHostIndication { get; set; }
        #endregion
    }
}
