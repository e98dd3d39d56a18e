namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Interfaces;

/// <summary>
/// Provides access to create/edit Person in ACE
/// </summary>
public interface IAcePersons
{
    /// <summary>
    /// Retrieves an object by ID
    /// </summary>
    /// <param name="objectId">Object ID</param>
    /// <returns>Success status and error code</returns>
    API_RETURN_CODES_CS Get(string objectId);

    /// <summary>
    /// Gets or Sets FIRSTNAME
    /// </summary>
    string FIRSTNAME { get; set; }

    /// <summary>
    /// Gets or Sets LASTNAME
    /// </summary>
    string LASTNAME { get; set; }

    /// <summary>
    /// Gets or Sets PERSCLASSID
    /// </summary>
    string PERSCLASSID { get; set; }

    /// <summary>
    /// Gets or Sets COMPANYID
    /// </summary>
    string COMPANYID { get; set; }

    /// <summary>
    /// Gets or Sets ADDITIONALLASTNAME
    /// </summary>
    string ADDITIONALLASTNAME { get; set; }

    /// <summary>
    /// Gets or Sets PHONEMOBILE
    /// </summary>
    string PHONEMOBILE { get; set; }

    /// <summary>
    /// Gets or Sets EMAIL
    /// </summary>
    string EMAIL { get; set; }

    /// <summary>
    /// Gets or Sets NUMBERPLATE
    /// </summary>
    string NUMBERPLATE { get; set; }

    /// <summary>
    /// Gets or Sets CITY
    /// </summary>
    string CITY { get; set; }

    /// <summary>
    /// Gets or Sets COUNTRY
    /// </summary>
    string COUNTRY { get; set; }

    /// <summary>
    /// Gets or Sets GRADE
    /// </summary>
    string GRADE { get; set; }

    /// <summary>
    /// Gets or Sets ZIPCODE
    /// </summary>
    string ZIPCODE { get; set; }

    /// <summary>
    /// Gets or Sets STREETHOUSENO
    /// </summary>
    string STREETHOUSENO { get; set; }

    /// <summary>
    /// Gets or Sets REMARK
    /// </summary>
    string REMARK { get; set; }

    /// <summary>
    /// Gets or Sets DEPARTMENT
    /// </summary>
    string DEPARTMENT { get; set; }
    
    /// <summary>
    /// Gets or Sets JOB
    /// </summary>
    string JOB { get; set; }

    /// <summary>
    /// Gets or Sets PERSNO
    /// </summary>
    string PERSNO { get; set; }

    /// <summary>
    /// Gets or Sets DATEOFBIRTH
    /// </summary>
    ACEDateT DATEOFBIRTH { get; set; }

    /// <summary>
    /// Gets or Sets SEX
    /// </summary>
    ACESexT SEX { get; set; }

    /// <summary>
    /// Gets the ID of this object
    /// </summary>
    /// <returns>Person Id</returns>
    string GetPersonId();

    /// <summary>
    /// Gets date, when object was deleted
    /// </summary>
    /// <returns>Deleted date</returns>
    DateTime GetDateDeleted();

    /// <summary>
    /// Gets the date the object was last updated.
    /// </summary>
    DateTime GetDateUpdated();

    /// <summary>
    /// Gets the date the object was created.
    /// </summary>
    DateTime GetDateCreated();

    /// <summary>
    /// Gets or Sets DATELASTCARD
    /// </summary>
    DateTime DATELASTCARD { get; set; }

    /// <summary>
    /// Gets or Sets AUTHUNTIL, the end of the authorization period.
    /// </summary>
    DateTime AUTHUNTIL { get; set; }

    /// <summary>
    /// Gets or Sets AUTHFROM, the start of the authorization period.
    /// </summary>
    DateTime AUTHFROM { get; set; }

    /// <summary>
    /// Deletes this person.
    /// </summary>
    API_RETURN_CODES_CS Delete();

    API_RETURN_CODES_CS DeletePhoto();

    /// <summary>
    /// Copies the photo into the given buffer; size is passed by reference, so the buffer should be
    /// sized from GetPhotoSize first.
    /// </summary>
    API_RETURN_CODES_CS GetPhoto(byte[] picture, ref int size);

    /// <summary>
    /// Returns the photo size in bytes through the reference argument.
    /// </summary>
    API_RETURN_CODES_CS GetPhotoSize(ref int size);

    /// <summary>
    /// Removes every card from this person.
    /// </summary>
    API_RETURN_CODES_CS RemoveAllCards();

    /// <summary>
    /// Adds a lockout with the given info to this person.
    /// </summary>
    API_RETURN_CODES_CS AddLockout(ACELockoutInfo lockoutInfo);

    API_RETURN_CODES_CS DeleteLockout(string lockoutId);

    /// <summary>
    /// Fills the given array with lockout IDs; size is passed by reference and carries a count in
    /// and out.
    /// </summary>
    API_RETURN_CODES_CS GetAllLockoutIds(string[] lockoutIds, ref int size);

    API_RETURN_CODES_CS RemoveCard(string cardId);

    /// <summary>
    /// Adds the card with the given ID to this person.
    /// </summary>
    API_RETURN_CODES_CS AddCard(string cardId);

    /// <summary>
    /// Stores the photo from the first size bytes of the buffer, tagged with the given image type.
    /// </summary>
    API_RETURN_CODES_CS SetPhoto(byte[] picture, int size, string imageType);

    API_RETURN_CODES_CS Add();

    API_RETURN_CODES_CS Update();

    /// <summary>
    /// Removes the authorization with the given ID from this person.
    /// </summary>
    API_RETURN_CODES_CS RemoveAuthorization(string authId);

    API_RETURN_CODES_CS AddAuthorization(string authId);

    /// <summary>
    /// Creates a mobile card for the given person ID and returns the new card ID through the
    /// reference argument.
    /// </summary>
    API_RETURN_CODES_CS AutoCreateMobileCard(string persId, ref string cardId);
}
