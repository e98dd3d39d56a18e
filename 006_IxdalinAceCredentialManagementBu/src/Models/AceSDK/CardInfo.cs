using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.CredentialManagement.Data.Models;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.AceSDK
{
    /// <summary>
    /// Card information.
    /// Please see <see cref="AcePersonCard"/> for references how to add or find card
    /// </summary>
    public class CardInfo : IEqualityComparer<CardInfo> , IEquatable<CardInfo>
    {
        /// <summary>
        /// Card Number
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Primary card code; compared with leading zeros trimmed.
        /// </summary>
        public string CODEDATA { get; set; }


       

        /// <summary>
        /// Second card code; a card also matches when one card's CODEDATA equals the other's
        /// CODEDATA2.
        /// </summary>
        public string CODEDATA2 { get; set; }

        /// <summary>
        /// Type of the card
        /// </summary>
        public CardTypeE AceCardType { get; set; }

        /// <summary>
        /// Variation of the card
        /// </summary>
        public CardVariationsE AceCardVariation { get; set; }


        /// <summary>
        /// Length of the encoded card number
        /// </summary>
        public int CodeLength { get; set; }


        /// <summary>
        /// The id of the card
        /// </summary>
        public string ACECardID { get; set; }


        /// <summary>
        /// Identifies whether a card is used by the person
        /// </summary>
        public bool IsUseByPerson => ! string.IsNullOrEmpty(ACEPersonID);

        public string PersonID { get; set; }

        public int CardTypeID { get; set; }

        public string MobileInvite { get; set; }

        public string MobileEmail { get; set; }

        public string ACEPersonID { get; set; }

        /// <summary>
        /// A card matches another when any pair of codes matches after trimming zeros, e.g. "00123"
        /// equals "123". An empty CODEDATA2 is never matched on the left side.
        /// </summary>
        public bool Equals([AllowNull] CardInfo other)
        {
            if (other == null)
            {
                return false;
            }

            // Throws if either CODEDATA is null, because TrimZerosCard returns null and comparing
            // null to null gives true.
            if (CODEDATA.TrimZerosCard() == other.CODEDATA.TrimZerosCard() ||
                CODEDATA.TrimZerosCard() == other.CODEDATA2.TrimZerosCard()||
                (!string.IsNullOrEmpty(CODEDATA2.TrimZerosCard()) &&
                (CODEDATA2.TrimZerosCard() == other.CODEDATA.TrimZerosCard()||
                 CODEDATA2.TrimZerosCard()==other.CODEDATA2.TrimZerosCard())))
            {
                return true;
            }

            
            return false;
        }

        /// <summary>
        /// Same match rule as Equals(CardInfo), used by collections that take an IEqualityComparer.
        /// </summary>
        public bool Equals([AllowNull] CardInfo x, [AllowNull] CardInfo y)
        {
            if (x == y)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            if (x.CODEDATA.TrimZerosCard() == y.CODEDATA.TrimZerosCard() ||
                x.CODEDATA.TrimZerosCard() == y.CODEDATA2.TrimZerosCard() ||
                (!string.IsNullOrEmpty(x.CODEDATA2.TrimZerosCard()) && 
                 (x.CODEDATA2.TrimZerosCard() == y.CODEDATA.TrimZerosCard() ||
                  x.CODEDATA2.TrimZerosCard() == y.CODEDATA2.TrimZerosCard())))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// |CODEDATA and CODEDATA2 could be equal in case when they have differences at the beginning of the code
        /// this is a restriction of ACE
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int GetHashCode([DisallowNull] CardInfo obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // Equals matches trimmed codes across either field, so cards (A, B) and (A, C) are
            // equal; only a constant hash stays consistent with that.
            return 0;
        }
    }
}
