namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// Represents a person class
    /// </summary>
    public class PersonClass
    {
        /// <summary>
        /// Identifier
        /// </summary>
        public string PersClassID { get; set; }

        /// <summary>
        /// Person class type
        /// </summary>
        public string PersClassType { get; set; }


        /// <summary>
        /// Person class Name
        /// </summary>
        public string DisplayText { get; set; }


        /// <summary>
        /// Person class text that is visible to the customer
        /// </summary>
        public string DisplayTextCustomer { get; set; }


        /// <summary>
        /// Order number of the person class
        /// </summary>
        public int OrderNO { get; set; }


        /// <summary>
        /// Idetifies whether ace record has the locked profile
        /// </summary>
        public bool HasLockedAccessProfile { get; set; }
    }
}
