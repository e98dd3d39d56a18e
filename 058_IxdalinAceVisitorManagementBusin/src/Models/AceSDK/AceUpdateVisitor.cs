using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// One row of visitor, person and card data used during synchronisation.
    /// </summary>
    public class AceUpdateVisitor
    {
        /// <summary>
        ///  ACE ID  посетителя
        /// </summary>
        public string? ACEVisitorID { get; set; }
        /// <summary>
        ///  ACE ID персона, которого посетили
        /// </summary>
        public string? ACEPersonID { get; set; }
        /// <summary>
        /// Гость 301/сотрудник 51
        /// </summary>
        public string PERSCLASSID { get; set; }
        /// <summary>
        /// Посетитель/сотрудник
        /// </summary>
        public string PERSCLASSNAME { get; set; }
        /// <summary>
        /// ID карты
        /// </summary>
        public string? CARDID { get; set; }
        /// <summary>
        /// Номер карты
        /// </summary>
        public string? CARDNO { get; set; }
        /// <summary>
        /// Код карты
        /// </summary>
        public string? CODEDATA { get; set; }
        /// <summary>
        /// Статус карты
        /// </summary>
        public string STATUS { get; set; }
        /// <summary>
        /// Код карты альтернативный
        /// </summary>
        public string? CODEDATA2 { get; set; }
        /// <summary>
        /// Код карты report
        /// </summary>
        public string? CODEDATA4 { get; set; }
        /// <summary>
        /// Код карты common
        /// </summary>
        public string? CODEDATA3 { get; set; }
        /// <summary>
        /// Card type as an enum, while the other card fields stay strings.
        /// </summary>
        public CardTypeEnum CARDTYPE { get; set; }
        /// <summary>
        /// Признак удаления
        /// </summary>
        public bool IsDELETED { get; set; }
        /// <summary>
        /// Актуальная дата прибытия
        /// </summary>
        public DateTime? ARRIVALDATE { get; set; }
        /// <summary>
        /// Актуальная дата "Время ухода"
        /// </summary>
        public DateTime? DEPARTDATE { get; set; }
        /// <summary>
        /// Предполагаемая дата "Время прибытия"
        /// </summary>
        public DateTime? ARRIVALEXPECTED { get; set; }
        /// <summary>
        /// Expected departure time; nullable like the other dates, so a missing value stays null.
        /// </summary>
        public DateTime? DEPARTEXPECTED { get; set; }

        /// <summary>
        /// Начало действия карты
        /// </summary>
        public DateTime? AUTHFROM { get; set; }

        /// <summary>
        /// Окончание действия карты
        /// </summary>
        public DateTime? AUTHUNTIL { get; set; }

        /// <summary>
        /// Kept as a string, so it is not parsed or compared as a date here.
        /// </summary>
        public string DateLastUpdate { get; set; }

        /// <summary>
        /// Id в ACE
        /// </summary>
        public Guid? ActiveVisitID { get; set; }

        /// <summary>
        /// Обновлять только персональные данные
        /// </summary>
        public bool IsUpdateOnlyPersonalData { get; set; }

    }
}
