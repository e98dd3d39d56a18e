namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK
{
    public class ResultSyncDataFromACE
    {
        /// <summary>
        /// Признак необходимости обновить UI
        /// </summary>
        public bool NeedRefreshUI { get; set; }

        /// <summary>
        /// Список посетителей которых нужно добавить в локальную БД
        /// </summary>
        public Dictionary<Guid?, List<AceUpdateVisitor>> NeedToCreateVisits { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public ResultSyncDataFromACE()
        {
            // The dictionary is keyed by visit ID; the Guid.Empty key is created up front, so
            // writers can add to its list without a check.
            NeedToCreateVisits = new Dictionary<Guid?, List<AceUpdateVisitor>>();
            NeedToCreateVisits.Add(Guid.Empty, new List<AceUpdateVisitor>());
        }
    }
}
