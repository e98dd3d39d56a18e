using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// Flat record that joins person, class, company and one card, used to sync data into or out of
    /// the engine.
    /// </summary>
    public class AceUpdatePerson
    {
        /// <summary>
        /// Person Identifier 
        /// </summary>
        public string ACEPersonID { get; set; }

        /// <summary>
        /// Person class identifier
        /// </summary>
        public string PERSCLASSID { get; set; }

        /// <summary>
        /// Person class name
        /// </summary>
        public string PERSCLASSNAME { get; set; }

        /// <summary>
        /// Person company name
        /// </summary>
        public string COMPANYNAME { get; set; }

        /// <summary>
        /// Card Id
        /// </summary>
        public string CARDID { get; set; }

        /// <summary>
        /// Card number acording to the encoding standard
        /// </summary>
        public string CARDNO { get; set; }

        /// <summary>
        /// Code data - data read from sensor
        /// </summary>
        public string CODEDATA { get; set; }

        /// <summary>
        /// LockerManagement components use CODEDATA3 field for transfering LM status.
        /// This does not apply to the main card data and is only used for LM status identification and purposes.
        /// Values that are saved: 
        /// - { not empty }   - desired status is ON, current status in the lockers is ON for corresponding person
        /// - {empty}         - desired status is OFF, current status is OFF
        /// - { assigned }    - desired status is ON, current status in lockers is OFF
        /// - { un_assigned } - desired status is OFF, current status in lockers is ON for corresponding person
        /// </summary>
        public string STATUS { get; set; }

        /// <summary>
        /// Code data - data read from sensor
        /// </summary>
        public string CODEDATA2 { get; set; }

        /// <summary>
        /// Code data - data read from sensor
        /// </summary>
        public string CODEDATA4 { get; set; }

        /// <summary>
        /// Code data - data read from sensor
        /// </summary>
        public string CODEDATA3 { get; set; }

        /// <summary>
        /// Code type of the card - corresponds to the code reader type described below:
        /// 1 - Normal card reader 
        /// 2 - Extended output
        /// 3 - Analog output
        /// 4 - Video output
        /// </summary>
        public CardTypeEnum CARDTYPE { get; set; }

        /// <summary>
        /// Code length of the card
        /// </summary>
        public int CODELEN { get; set; }

        /// <summary>
        /// Card type of the card or token - corresponds to the code reader type described below:
        /// 0 - Mifare
        /// 1 - Desfire
        /// 2 - Weigand 
        /// 3 - EM
        /// 4 - Psec Finger
        /// 5 - Keypad
        /// 6 - Phantom card
        /// 7 - Generic - stamping format is used
        /// 8 - MIFARE Plus
        /// 9 - BAR
        /// 10 - Motorola
        /// 11 - Hitag 1
        /// 12 - Hitag 2
        /// 13 - Hitag S
        /// 14 - Legic
        /// 15 - Legic Advant
        /// 16 - UID
        /// </summary>
        public ACECardTypeT CODETYPE { get; set; }

        /// <summary>
        /// Code variation of the card or token - corresponds to the code reader type described below:
        /// 0 - Internal number
        /// 1 - File contents - actual raw data that was written into the file
        /// 2 - Whole file - includes ACE data in the file such as encryption keys
        /// 3 - Sector data
        /// 4 - UID
        /// 5 - File settings
        /// 6 - File list - gets the name and ID of all the files
        /// </summary>
        public ACECardVariationT CODEVAR { get; set; }

        /// <summary>
        /// Used to check if person record was deleted
        /// </summary>
        public bool IsDELETED { get; set; }


        /// <summary>
        /// String identifier for person authorisation identifier AuthID aka AuthGroupID
        /// Is's used for comparision date of last update. This is needed to get latest data from ace.
        /// </summary>
        public string DateLastUpdateIdentifier { get; set; }

        /// <summary>
        /// Used to update only personal information
        /// </summary>
        public bool IsUpdateOnlyPersonalData { get; set; }

    }
}
