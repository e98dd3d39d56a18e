namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// One rights entry; Rights is stored as a string and not parsed here.
    /// </summary>
    public class UserRight
    {
        /// <summary>
        /// ID профиля пользователя
        /// </summary>
        public string UprofileID { get; set; }

        /// <summary>
        /// ID элемента
        /// </summary>
        public string ItemID { get; set; }

        /// <summary>
        /// Права
        /// </summary>
        public string Rights { get; set; }
    }
}
