using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// Two cards count as equal when any of their codes match after TrimZerosCard, so one card can
    /// be found by its main or alternative code.
    /// </summary>
    public class CardInfo : IEquatable<CardInfo>, IEqualityComparer<CardInfo>
    {
        /// <summary>
        /// Номер карты
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Код карты
        /// </summary>
        public string? CODEDATA { get; set; }

        /// <summary>
        /// Альтернативный код карты
        /// </summary>
        public string? CODEDATA2 { get; set; }

        /// <summary>
        /// ID карты
        /// </summary>
        public string ACECardID { get; set; }

        /// <summary>
        /// ID персоны
        /// </summary>
        public string PersonID { get; set; }

        /// <summary>
        /// Временная карта
        /// </summary>
        public bool IsTempCard { get; set; }

        /// <summary>
        /// Тип карты
        /// </summary>
        public int CardTypeID { get; set; }

        /// <summary>
        /// Код приглашения
        /// </summary>
        public string MobileInvite { get; set; }

        /// <summary>
        /// Email для отправки приглашения
        /// </summary>
        public string MobileEmail { get; set; }

        /// <summary>
        /// Признак карты приверязанной к посетителю
        /// </summary>
        public bool IsUseByVisitor { get => !string.IsNullOrEmpty(ACEVisitorID); }

        /// <summary>
        /// ACE ID посетителя
        /// </summary>
        public string? ACEVisitorID { get; set; }

        /// <summary>
        /// Активна до
        /// </summary>
        public DateTimeOffset? AuthUntil { get; set; }

        /// <summary>
        /// Активна с
        /// </summary>
        public DateTimeOffset? AuthFrom { get; set; }

        /// <summary>
        /// Asymmetric: an empty CODEDATA2 on this card is not compared, but the other card's may
        /// still match this CODEDATA.
        /// </summary>
        public bool Equals(CardInfo? other)
        {
            if (other == null)
            {
                return false;
            }

            // Comparing CODEDATA with the other CODEDATA2 lets a card read by its alternative code
            // match the stored one.
            if ((
                        CODEDATA.TrimZerosCard() == other.CODEDATA.TrimZerosCard()) ||
                        CODEDATA.TrimZerosCard() == other.CODEDATA2.TrimZerosCard() ||
                        (!string.IsNullOrEmpty(CODEDATA2.TrimZerosCard()) &&
                            (CODEDATA2.TrimZerosCard() == other.CODEDATA.TrimZerosCard() ||
                                CODEDATA2.TrimZerosCard() == other.CODEDATA2.TrimZerosCard()))
                    )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Comparer version of the same rule; two nulls, or the same reference, count as equal.
        /// </summary>
        public bool Equals(CardInfo? x, CardInfo? y)
        {
            if ((x == null && y == null) || (ReferenceEquals(x, y)))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            if ((
                        x.CODEDATA.TrimZerosCard() == y.CODEDATA.TrimZerosCard()) ||
                        x.CODEDATA.TrimZerosCard() == y.CODEDATA2.TrimZerosCard() ||
                        (!string.IsNullOrEmpty(x.CODEDATA2.TrimZerosCard()) &&
                            (x.CODEDATA2.TrimZerosCard() == y.CODEDATA.TrimZerosCard() ||
                                x.CODEDATA2.TrimZerosCard() == y.CODEDATA2.TrimZerosCard()))
                    )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Equality compares trimmed codes across fields, so the hash is the same for every card
        /// to keep equal cards in one bucket.
        /// </summary>
        public int GetHashCode(CardInfo obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // Any code may match any code of the other card, so no single code can be hashed.
            return 0;
        }
    }
}
