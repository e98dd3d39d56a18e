namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// Rights holds the codes listed below for one item of one user profile.
    /// </summary>
    public class UserRight
    {
        //Available rights
        //R   : Read
        //RNp : Read where not [PersonalInformation.Authorised]
        //RSp : Read where [PersonalInformation.Authorised]
        //RSc : Read where [PersonalInformation.CompanyID]
        //W   : Write
        //WNp : Write where not [PersonalInformation.Authorised]
        //WSp : Write where [PersonalInformation.Authorised]
        //WSc : Write where [PersonalInformation.CompanyID]
        public string UprofileID { get; set; }
        /// <summary>
        /// Item the rights apply to.
        /// </summary>
        public string ItemID { get; set; }
        public string Rights { get; set; }

    }
}
