namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK
{
    public class Person
    {
        /// <summary>
        /// ID
        /// </summary>
        public string ACEPersonID { get; set; }

        /// <summary>
        /// Имя
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Фамилия
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }
    }
}
