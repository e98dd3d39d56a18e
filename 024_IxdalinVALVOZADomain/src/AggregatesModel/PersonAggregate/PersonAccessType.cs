/*
 * Defines the six fixed access types, with ids 1 to 6. Each name is the lowercased field name, so
 * UserStandard is named "userstandard". List returns the six in id order. FromName and From search
 * only that list, so a new type must also be added to List before it can be resolved. Equality and
 * hashing use Id alone. This lets PersonAccess compare any instance it receives against the static
 * fields.
 */
using Ixdalin.VALVOZA.Domain.Exceptions.Persons;
using Ixdalin.VALVOZA.Domain.SeedWork;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.VALVOZA.Domain.AggregatesModel.PersonAggregate
{
    public sealed class PersonAccessType : Enumeration, IEquatable<PersonAccessType>
    {
        public static readonly PersonAccessType UserStandard = new PersonAccessType(1, nameof(UserStandard).ToLowerInvariant());
        public static readonly PersonAccessType UserTemporary = new PersonAccessType(2, nameof(UserTemporary).ToLowerInvariant());
        public static readonly PersonAccessType UserOneTime = new PersonAccessType(3, nameof(UserOneTime).ToLowerInvariant());
        public static readonly PersonAccessType InstallerStandard = new PersonAccessType(4, nameof(InstallerStandard).ToLowerInvariant());
        public static readonly PersonAccessType InstallerTemporary = new PersonAccessType(5, nameof(InstallerTemporary).ToLowerInvariant());
        public static readonly PersonAccessType InstallerOneTime = new PersonAccessType(6, nameof(InstallerOneTime).ToLowerInvariant());

        private PersonAccessType()
        { }

        public PersonAccessType(int id, string name)
            : base(id, name)
        { }

        public static IEnumerable<PersonAccessType> List()
            => new[] { UserStandard, UserTemporary, UserOneTime, InstallerStandard, InstallerTemporary, InstallerOneTime };

        public static PersonAccessType FromName(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new PersonAccessTypeBadNameException();
            // Matching ignores case under the current culture, so both "UserStandard" and
            // "USERSTANDARD" resolve to UserStandard. An unknown name gives null and falls through
            // to the throw below.
            var state = List().SingleOrDefault(e => string.Equals(e.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (state != null)
                return state;

            throw new PersonAccessTypeBadNameException();
        }

        public static PersonAccessType From(int id)
        {
            // An id outside 1 to 6 gives null and ends in PersonAccessTypeBadIdentifierException.
            var state = List().SingleOrDefault(e => e.Id == id);

            if (state != null)
                return state;

            throw new PersonAccessTypeBadIdentifierException();
        }

        /// <summary>
        /// The hash uses Id only, matching Equals, so types that compare equal also hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return Equals(obj as PersonAccessType);
        }

        public bool Equals(PersonAccessType other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Names are not compared, so new PersonAccessType(1, "x") equals UserStandard.
            if (Id != other.Id)
                return false;

            return true;
        }
    }
}
