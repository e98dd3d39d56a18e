namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces
{
    /// <summary>
    ///  presents the class Cards
    /// </summary>
    public interface IAceCards
    {
        /// <summary>
        /// get a card with the specified number
        /// </summary>
        /// <returns>Card Number</returns>
        string GetCardId();

        /// <summary>
        /// Adds an object
        /// </summary>
        /// <returns>Success status and error code</returns>
        API_RETURN_CODES_CS Add();

        /// <summary>
        /// Retrieves an object by Id
        /// </summary>
        /// <param name="objectId">Object id</param>
        /// <returns>Success status and error code</returns>
        API_RETURN_CODES_CS Get(string objectId);

        /// <summary>
        /// Deletes an object
        /// </summary>
        /// <returns>Success status and error code</returns>
        API_RETURN_CODES_CS Delete();

        /// <summary>
        /// Gets or Sets CODEDATA4
        /// </summary>
        string CODEDATA4 { get; set; }

        /// <summary>
        /// Gets or Sets CODEDATA3
        /// </summary>
        string CODEDATA3 { get; set; }

        /// <summary>
        /// Gets or Sets CODEDATA2
        /// </summary>
        string CODEDATA2 { get; set; }

        /// <summary>
        /// Gets or Sets CODEDATA
        /// </summary>
        string CODEDATA { get; set; }

        /// <summary>
        /// Gets or Sets CARDNO
        /// </summary>
        string CARDNO { get; set; }

        /// <summary>
        /// Gets or Sets CODELEN
        /// </summary>
        short CODELEN { get; set; }

        /// <summary>
        /// Gets or Sets CODETYPE
        /// </summary>
        ACECardTypeT CODETYPE { get; set; }

        /// <summary>
        /// Gets or Sets CODEVAR
        /// </summary>
        ACECardVariationT CODEVAR { get; set; }
    }
}
