namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK
{

    public class Company
    {
        /// <summary>
        /// ID
        /// </summary>
        public string CompanyID { get; set; }

        /// <summary>
        /// Название
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Внешний код
        /// </summary>
        public string CompanyNO { get; set; }
    }
}
