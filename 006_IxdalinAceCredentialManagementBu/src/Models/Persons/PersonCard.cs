/*
 * Represents one card held by a person, with its number, two code strings, type data and mobile
 * fields. Two cards match when ExtensionMethods.TrimZerosCard gives equal results for a pair of
 * their codes, so the class serves both as IEquatable and as its own IEqualityComparer.
 * CodeDataUint and CodeData2Uint read the start of a 16-character code as a hexadecimal number.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Enums;
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers;
using Ixdalin.Ace.CredentialManagement.Data.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class PersonCard : IEquatable<PersonCard>, IEqualityComparer<PersonCard>
    {
        public PersonCard() { }

        /// <summary>
        /// CardTypeID keeps the numeric value of the CardTypeEnum argument, while the ACE type and
        /// variation stay as enums.
        /// </summary>
        public PersonCard(string cardNumber, string codeData, string codeData2, CardTypeEnum cardType, CardTypeE aceCardType, CardVariationsE aceCardVariation, int codeLength)
        {
            CardNumber = cardNumber;
            CodeData = codeData;
            CodeData2 = codeData2;
            CardTypeID = (int)cardType;
            AceCardType = aceCardType;
            AceCardVariation = aceCardVariation;
            CodeLength = codeLength;
        }

        public string CardNumber { get; set; }
        public string CodeData { get; set; }
        public string CodeData2 { get; set; }
        public CardTypeE AceCardType { get; set; }
        public CardVariationsE AceCardVariation { get; set; }
        public int CodeLength { get; set; }
        public int CardTypeID { get; set; }

        public string MobileInvite { get; set; }

        public DateTimeOffset UpdateDate { get; set; }

        public string MobileEmail { get; set; }

        public string ACECardID { get; set; }

        /// <summary>
        /// This card's first code is always compared with both codes of other, but its second code
        /// joins in only when non-empty, so an empty CodeData2 here never causes a match. If
        /// this.CodeData and other.CodeData2 trim alike, the cards are equal even when their first
        /// codes differ.
        /// </summary>
        public bool Equals([AllowNull] PersonCard other)
        {
            if (other == null) { return false; }
            if (ExtensionMethods.TrimZerosCard(CodeData) == ExtensionMethods.TrimZerosCard(other.CodeData) || ExtensionMethods.TrimZerosCard(CodeData) == ExtensionMethods.TrimZerosCard(other.CodeData2)
                || !string.IsNullOrEmpty(CodeData2) && (ExtensionMethods.TrimZerosCard(CodeData2) == ExtensionMethods.TrimZerosCard(other.CodeData2) || ExtensionMethods.TrimZerosCard(CodeData2) == ExtensionMethods.TrimZerosCard(other.CodeData))) { return true; }
            return false;
        }

        /// <summary>
        /// Same slot-crossing rule with x in the place of this; ReferenceEquals makes two nulls
        /// equal, and one null gives false.
        /// </summary>
        public bool Equals([AllowNull] PersonCard x, [AllowNull] PersonCard y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x is null || y is null)
                return false;
            if (ExtensionMethods.TrimZerosCard(x.CodeData) == ExtensionMethods.TrimZerosCard(y.CodeData) || ExtensionMethods.TrimZerosCard(x.CodeData) == ExtensionMethods.TrimZerosCard(y.CodeData2) ||
                !string.IsNullOrEmpty(x.CodeData2) && (ExtensionMethods.TrimZerosCard(x.CodeData2) == ExtensionMethods.TrimZerosCard(y.CodeData) || ExtensionMethods.TrimZerosCard(x.CodeData2) == ExtensionMethods.TrimZerosCard(y.CodeData2))) { return true; }

            return false;
        }

        /// <summary>
        /// Returns the same hash for every card, because cards match across slots and ignore
        /// leading zeros, so no per-card value is shared by all equal cards.
        /// </summary>
        public int GetHashCode([DisallowNull] PersonCard obj)
        {
            if (obj is null) return 0;

            int hashProductCode = obj.CodeData == null ? 0 : obj.CodeData.GetHashCode();

            int hashProductName = obj.CodeData2 == null ? 0 : obj.CodeData2.GetHashCode();

            // A card equal to two others may share a different code with each, so only a constant
            // hash stays consistent with Equals.
            return 0;
        }

        /// <summary>
        /// Null unless CodeData has exactly 16 characters whose first eight parse as hexadecimal.
        /// </summary>
        public uint? CodeDataUint
        {
            get
            {
                return GetCodeDataUint(CodeData);
            }
        }

        public uint? CodeData2Uint
        {
            get
            {
                return GetCodeDataUint(CodeData2);
            }
        }

        /// <summary>
        /// Example: "0000ABCD" followed by any eight characters trims to "ABCD" and returns 43981;
        /// eight leading zeros return 0; a non-hex character among the first eight gives null.
        /// </summary>
        private uint? GetCodeDataUint(string codeData)
        {
            if (string.IsNullOrEmpty(codeData) || codeData.Length != 16)
            {
                return null;
            }

            string dataFirst8Sign = codeData.Substring(0, 8).TrimStart('0');
            // An all-zero prefix trims to empty, which TryParse would reject, so it is mapped to 0
            // here.
            if (string.IsNullOrEmpty(dataFirst8Sign))
            {
                return 0;
            }

            // At most eight hex digits reach FFFFFFFF, so the value always fits a uint; HexNumber
            // allows no sign.
            if (uint.TryParse(dataFirst8Sign, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out var dataUint))
            {
                return dataUint;
            }

            return null;
        }


    }
}
