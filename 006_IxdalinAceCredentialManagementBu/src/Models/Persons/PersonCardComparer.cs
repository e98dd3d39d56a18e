/*
 * Standalone comparer applying the same cross-slot code match as PersonCard's own comparer
 * methods, for use wherever an IEqualityComparer<PersonCard> is expected.
 */
using Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Models.Persons
{
    public class PersonCardComparer : IEqualityComparer<PersonCard>
    {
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
        /// obj must not be null, as obj.CodeData is read without a null check. The constant result
        /// puts every card in one hash bucket, so hashed lookups compare against each stored card.
        /// </summary>
        public int GetHashCode([DisallowNull] PersonCard obj)
        {
            int hashProductCode = obj.CodeData == null ? 0 : obj.CodeData.GetHashCode();

            int hashProductName = obj.CodeData2 == null ? 0 : obj.CodeData2.GetHashCode();

            // Equality matches trimmed codes across either slot, so one code can link cards whose
            // other codes differ; only a constant hash stays consistent with Equals.
            return 0;
        }
    }
}
