/*
 * A card attached to a visit, with its number, two code values, type, and mobile and ACE fields.
 * Equality ignores the card number and compares only the code values after TrimZerosCard. Both the
 * IEquatable form and the IEqualityComparer form treat two cards as the same when a code of one
 * matches a code of the other.
 */
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Models.Visits
{
    public class VisitCard : IEquatable<VisitCard>, IEqualityComparer<VisitCard>
    {
        public VisitCard() { }

        /// <summary>
        /// Stores the enum as its integer value in CardTypeID.
        /// </summary>
        public VisitCard(string cardNumber, string codeData, string codeData2, CardTypeEnum cardType)
        {
            CardNumber = cardNumber;
            CodeData = codeData;
            CodeData2 = codeData2;
            CardTypeID = (int)cardType;
        }

        public string CardNumber { get; set; }
        public string CodeData { get; set; }
        public string CodeData2 { get; set; }
        public int CardTypeID { get; set; }

        public string MobileInvite { get; set; }
        public string MobileEmail { get; set; }

        public string ACECardID { get; set; }

        public bool IsTempCard { get; set; }

        /// <summary>
        /// Matches when this CodeData equals either code of other, or when this CodeData2 is
        /// non-empty and equals either of them. For example, CodeData "A" with CodeData2 "B"
        /// matches a card whose CodeData is "B".
        /// </summary>
        public bool Equals([AllowNull] VisitCard other)
        {
            if (other == null) return false;

            return (CodeData.TrimZerosCard() == other.CodeData.TrimZerosCard()
                    || CodeData.TrimZerosCard() == other.CodeData2.TrimZerosCard()
                    || (!string.IsNullOrEmpty(CodeData2) && (CodeData2.TrimZerosCard() == other.CodeData2.TrimZerosCard()
                                                             || CodeData2.TrimZerosCard() == other.CodeData.TrimZerosCard())));
        }

        /// <summary>
        /// Applies the same rule as the single-argument Equals, with x against y. The same instance
        /// or two nulls count as equal, and a single null counts as unequal.
        /// </summary>
        public bool Equals([AllowNull] VisitCard x, [AllowNull] VisitCard y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;

            return (x.CodeData.TrimZerosCard() == y.CodeData.TrimZerosCard()
                    || x.CodeData.TrimZerosCard() == y.CodeData2.TrimZerosCard()
                    || (!string.IsNullOrEmpty(x.CodeData2) && (x.CodeData2.TrimZerosCard() == y.CodeData.TrimZerosCard()
                        || x.CodeData2.TrimZerosCard() == y.CodeData2.TrimZerosCard())));
        }

        /// <summary>
        /// The hash is the same for every card. A card can equal two cards that do not equal each
        /// other, so any hash built from the codes could differ for equal cards. Hashed collections
        /// therefore fall back to Equals for every comparison.
        /// </summary>
        public int GetHashCode([DisallowNull] VisitCard obj)
        {
            if (obj == null) return 0;

            return 0;
        }
    }
}
