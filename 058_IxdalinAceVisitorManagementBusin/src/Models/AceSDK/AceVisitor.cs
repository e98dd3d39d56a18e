using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Interfaces;
using System.Text.Json.Serialization;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// Visitor profile as serialised to JSON; ACEPersonID, ACELockoutID and Photo are marked
    /// JsonIgnore and left out of it.
    /// </summary>
    public class AceVisitor
    {
        /// <summary>
        /// Имя
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Фамилия
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Отчество
        /// </summary>
        public string Patronymic { get; set; }

        /// <summary>
        /// ACE ID посетителя
        /// </summary>
        public string ACEVisitorID { get; set; }

        /// <summary>
        /// ACE ID посетителя (реальное значение из ACE)
        /// </summary>
        public string VisitorUniqueID { get; set; }

        /// <summary>
        /// ACE Person ID (JSON IGNORE)
        /// </summary>
        [JsonIgnore]
        public string ACEPersonID { get; set; }

        /// <summary>
        /// Имя компании
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Телефон
        /// </summary>
        public string PhoneMobile { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// День рождения
        /// </summary>
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Расширенное время
        /// </summary>
        public bool ExtendedDoorOpeningTimes { get; set; }

        /// <summary>
        /// Местоположение
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Номер автомобиля
        /// </summary>
        public string CarLicenceNumber { get; set; }

        /// <summary>
        /// Город
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Страна
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// ID пола
        /// </summary>
        public int? GenderID { get; set; }

        /// <summary>
        /// Национальность
        /// </summary>
        public string Nationality { get; set; }

        /// <summary>
        /// Улица, дом
        /// </summary>
        public string StreetHouseNo { get; set; }

        /// <summary>
        /// Обращение
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Почтовый индекс
        /// </summary>
        public string ZipCode { get; set; }

        /// <summary>
        /// Примечание
        /// </summary>
        public string Notes { get; set; }

        /// <summary>
        /// ID типа документа
        /// </summary>
        public int? DocumentTypeID { get; set; }

        /// <summary>
        /// Название документа
        /// </summary>
        public string DocumentOtherName { get; set; }

        /// <summary>
        /// Номер документа
        /// </summary>
        public string DocumentNumber { get; set; }

        /// <summary>
        /// Действительно до
        /// </summary>
        public DateTime? DocumentDateOfExpiry { get; set; }

        /// <summary>
        /// Дата выдачи
        /// </summary>
        public DateTime? DocumentDateOfIssue { get; set; }

        /// <summary>
        /// Причина посещения
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// В черном списке
        /// </summary>
        public bool IsBlacklist { get; set; }

        /// <summary>
        /// Причина СЧС
        /// </summary>
        public string BlacklistReason { get; set; }

        /// <summary>
        /// Посетитель, добавивший в ЧС
        /// </summary>
        public string BlacklistedBy { get; set; }

        /// <summary>
        /// ACE ID блокировки
        /// </summary>
        [JsonIgnore]
        public string ACELockoutID { get; set; }

        /// <summary>
        /// Фото
        /// </summary>
        [JsonIgnore]
        public byte[] Photo { get; set; }

        /// <summary>
        /// Сопровождающий
        /// </summary>
        public string ACEAttendantPersonID { get; set; }

        /// <summary>
        /// Имя сопровождающего
        /// </summary>
        public string AttendantFirstName { get; set; }

        /// <summary>
        /// Фамилия сопровождающего
        /// </summary>
        public string AttendantLastName { get; set; }

        /// <summary>
        /// ACE ID хоста
        /// </summary>
        public string ACEHostPersonID { get; set; }

        /// <summary>
        /// Фамилия хоста
        /// </summary>
        public string HostLastName { get; set; }

        /// <summary>
        /// Имя хоста
        /// </summary>
        public string HostFirstName { get; set; }

        /// <summary>
        /// Email хоста
        /// </summary>
        public string HostEmail { get; set; }
    }
}
