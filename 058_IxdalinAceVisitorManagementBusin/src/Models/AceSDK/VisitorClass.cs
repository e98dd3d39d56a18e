namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK
{
    public class VisitorClass
    {
        /// <summary>
        /// ID
        /// </summary>
        public string PersClassID { get; set; }

        /// <summary>
        /// Тип категории (сотрудник/посетитель)
        /// </summary>
        public string PersClassType { get; set; }

        /// <summary>
        /// Название категории
        /// </summary>
        public string DisplayText { get; set; }

        public bool IsCustomerClass { get; set; }
    }
}
