namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers
{
    /// <summary>
    /// Методы расширения для типов документа и пола
    /// </summary>
    public static class DocumentAndGenderExtensions
    {
        /// <summary>
        /// Получить название пола по ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetGenderName(this int id)
        {
            // ID to name: 1 is "Male", 2 is "Female", any other ID gives an empty string.
            switch (id)
            {
                case 1:
                    return "Male";
                case 2:
                    return "Female";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Получить название типа документа по ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetDocumentName(this int id)
        {
            // ID to name: 1, 2, 4 and 99 are mapped; 3 and any other ID give an empty string.
            switch (id)
            {
                case 1:
                    return "Passport";
                case 2:
                    return "DriverLicenceNumber";
                case 4:
                    return "IdentityCard";
                case 99:
                    return "OtherDoc";
                default:
                    return string.Empty;
            }
        }
    }
}
