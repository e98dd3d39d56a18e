/*
 * Visitor record contract: Get loads a visitor by object id, the properties expose its fields, and
 * Add, Update and Delete return API_RETURN_CODES_CS codes. Further calls manage cards, photo,
 * lockouts and person class, and getters return the ids and the created, updated and deleted
 * dates.
 */
#pragma warning disable 1591

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces {
    
    public interface IACEVisitors {
        
        API_RETURN_CODES_CS Get(string objectId);
        
        System.DateTime GetDateDeleted();
        
        string GetPersonId();
        
        API_RETURN_CODES_CS RemoveAllCards();
        
        API_RETURN_CODES_CS Delete();
        
        API_RETURN_CODES_CS SetPersClassId(string strPersClassId);
        
        string GetVisitorId();
        
        API_RETURN_CODES_CS Add();
        
        /// <summary>
        /// GetPhoto writes into a caller-supplied byte array and passes its size by ref;
        /// GetPhotoSize reports a size through its ref parameter, which can be used to allocate
        /// that array.
        /// </summary>
        API_RETURN_CODES_CS GetPhoto(byte[] picture, ref int size);
        
        API_RETURN_CODES_CS GetPhotoSize(ref int size);
        
        API_RETURN_CODES_CS SetPhoto(byte[] picture, int size, string imageType);
        
        API_RETURN_CODES_CS Update();
        
        API_RETURN_CODES_CS AddCard(string cardId);
        
        API_RETURN_CODES_CS RemoveCard(string cardId);
        
        API_RETURN_CODES_CS DeletePhoto();
        
        System.DateTime GetDateUpdated();
        
        System.DateTime GetDateCreated();
        
        API_RETURN_CODES_CS AddLockout(ACELockoutInfo lockoutInfo);
        
        API_RETURN_CODES_CS DeleteLockout(string lockoutId);
        
        /// <summary>
        /// Lockout ids come back in a caller-supplied string array, with the count passed by ref as
        /// for the photo.
        /// </summary>
        API_RETURN_CODES_CS GetAllLockoutIds(string[] lockoutIds, ref int size);

        string LASTNAME { get; set; }

        string FIRSTNAME { get; set; }

        string ADDITIONALLASTNAME { get; set; }

        string PHONEPRIVATE { get; set; }

        string EMAIL { get; set; }

        ACEDateT DATEOFBIRTH { get; set; }

        ACEBoolT EXTOPENTIME { get; set; }

        string NUMBERPLATE { get; set; }

        string CITY { get; set; }

        string COUNTRY { get; set; }

        string LOCATION { get; set; }

        string NATIONALITY { get; set; }

        string GRADE { get; set; }

        string ZIPCODE { get; set; }

        string STREETHOUSENO { get; set; }

        string ACTIVITY { get; set; }

        string PASSPORTNO { get; set; }

        string REASON { get; set; }

        ACESexT SEX { get; set; }

        string COMPANYID { get; set; }

        ACEVisitorIdentifyT IDENTIFIEDBY { get; set; }

        string IDENTPAPER { get; set; }

        ACEDateT IDVALIDUNTIL { get; set; }

        /// <summary>
        /// The arrival, departure and card dates are plain DateTime, unlike DATEOFBIRTH and
        /// IDVALIDUNTIL, which use ACEDateT.
        /// </summary>
        System.DateTime ARRIVALDATE { get; set; }

        System.DateTime DEPARTDATE { get; set; }

        string ATTENDANTID { get; set; }

        string VISITEDPID { get; set; }

        System.DateTime DEPARTEXPECTED { get; set;}

        System.DateTime ARRIVALEXPECTED { get; set;}

        System.DateTime DATELASTCARD { get; set;}

        /// <summary>
        /// AUTHUNTIL and AUTHFROM are the only Nullable&lt;DateTime&gt; members, so either can be
        /// left unset.
        /// </summary>
        System.Nullable<System.DateTime> AUTHUNTIL { get; set;}

        System.Nullable<System.DateTime> AUTHFROM { get; set;}
    }
}

#pragma warning restore 1591
