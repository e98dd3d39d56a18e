using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// Card model
    /// </summary>
    public class AcePersonCard
    {
        /// <summary>
        /// Card Id
        /// </summary>
        public string CardId { get; set; }

        /// <summary>
        /// Card number acording to the encoding standard
        /// </summary>
        public string CardNumber { get; set; }

        /// <summary>
        /// Data read from sensor
        /// </summary>
        public string CodeData { get; set; }

        /// <summary>
        /// Data read from sensor
        /// </summary>
        public string CodeData2 { get; set; }

        /// <summary>
        /// Data read from sensor
        /// </summary>
        public string CodeData3 { get; set; }

        /// <summary>
        /// Data read from sensor
        /// </summary>
        public string CodeData4 { get; set; }

        /// <summary>
        /// Code type of the card - corresponds to the code reader type described below:
        /// 1 - Normal card reader 
        /// 2 - Extended output
        /// 3 - Analog output
        /// 4 - Video output
        /// </summary>
        public CardTypeEnum CardType { get; set; }

        /// <summary>
        /// Set when the card record is read as deleted, so it can be filtered out instead of
        /// reassigned.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Number of bits
        /// </summary>
        public int NumberOfBits { get; set; }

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
        public ACECardTypeT TechnologyType { get; set; }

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
        public ACECardVariationT DataType { get; set; }
    }
}
