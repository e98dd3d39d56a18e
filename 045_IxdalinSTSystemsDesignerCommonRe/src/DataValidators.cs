using System.Linq;
using System.Collections;
using Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>
    /// Type of validator which checks if a collection is empty.
    /// </summary>
    internal class EmptyCollectionValidator : DataValidator
    {
        #region Members

        private readonly string _entryName;

        #endregion Members

        #region Methods

        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="EmptyCollectionValidator"/> class.
        /// </summary>
        /// <param name="entryName">Name of the field.</param>
        internal EmptyCollectionValidator (string entryName)
        {
            _entryName = entryName;
        }

        #endregion Construction

        /// <summary>
        /// <see cref="DataValidator.Validate"/>
        /// </summary>
        public override DataValidationStates Validate (object value, out string errorMessage)
        {
            // Only IList values are counted; other enumerables are treated like null.
            IList collection = value as IList;

            // A null or non-list value fails the same way as an empty list.
            if (collection == null || collection.Count == 0)
            {
                errorMessage = string.Format(Resources.ValidatorEntryIsEmpty, _entryName);
                return DataValidationStates.Error;
            }

            // Sub-validators run only after this check has passed.
            return base.Validate(value, out errorMessage);
        }

        #endregion Methods
    }

    /// <summary>
    /// Type of validator which checks if a collection contains an empty custom value.
    /// </summary>
    internal class EmptyCustomValueValidator : DataValidator
    {
        #region Methods

        /// <summary>
        /// <see cref="DataValidator.Validate"/>
        /// </summary>
        public override DataValidationStates Validate (object value, out string errorMessage)
        {
            // Non-list or empty values skip this check and go straight to the sub-validators.
            IList collection = value as IList;

            if (collection != null && collection.Count > 0)
            {
                // Only selected entries are checked, and only items of type
                // EditableSelectableValue. Unselected entries with blank text and other item types
                // are ignored.
                var hasEmptyValue = collection.OfType<EditableSelectableValue>().Any (item => item.IsSelected && string.IsNullOrEmpty(item.EditableValue));

                if (hasEmptyValue)
                {
                    errorMessage = Resources.ValidatorEmptyCustomValue;
                    return DataValidationStates.Error;
                }
            }

            return base.Validate(value, out errorMessage);
        }

        #endregion Methods
    }

    /// <summary>
    /// Type of validator which checks if a string is empty.
    /// </summary>
    internal class EmptyDataValidator : DataValidator
    {
        #region Members

        private readonly string _entryName;

        #endregion Members

        #region Methods

        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="EmptyDataValidator"/> class.
        /// </summary>
        /// <param name="entryName">Name of the field.</param>
        internal EmptyDataValidator (string entryName)
        {
            _entryName = entryName;
        }

        #endregion Construction

        /// <summary>
        /// <see cref="DataValidator.Validate"/>
        /// </summary>
        public override DataValidationStates Validate (object value, out string errorMessage)
        {
            // The value's ToString() is checked, so whitespace-only text counts as empty.
            if (value == null || string.IsNullOrWhiteSpace(value.ToString()))
            {
                errorMessage = string.Format(Resources.ValidatorEntryIsEmpty, _entryName);
                return DataValidationStates.Error;
            }

            // Sub-validators are reached only for non-blank values.
            return base.Validate(value, out errorMessage);
        }

        #endregion Methods
    }

    /// <summary>
    /// Type of validator which checks if a collection contains a custom value that's length is too long.
    /// </summary>
    internal class LongCustomValueValidator : DataValidator
    {
        #region Members

        private readonly int _maxLength;

        #endregion Members

        #region Methods

        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="LongCustomValueValidator"/> class.
        /// </summary>
        /// <param name="maxLength">Max. length.</param>
        internal LongCustomValueValidator (int maxLength)
        {
            // No range check is made; a negative value makes every non-null value fail.
            _maxLength = maxLength;
        }

        #endregion Construction

        /// <summary>
        /// <see cref="DataValidator.Validate"/>
        /// </summary>
        public override DataValidationStates Validate (object value, out string errorMessage)
        {
            IList collection = value as IList;

            if (collection != null && collection.Count > 0)
            {
                // A selected entry fails if its text is null or empty, or longer than the limit.
                // With _maxLength 5, "abcdef" fails and "abcde" passes.
                var hasInvalidValue = collection.OfType<EditableSelectableValue>().Any (item => item.IsSelected && (string.IsNullOrEmpty(item.EditableValue) || item.EditableValue.Length > _maxLength));

                if (hasInvalidValue)
                {
                    // The message always reports the limit, even when the entry failed for being
                    // empty.
                    errorMessage = string.Format(Resources.ValidatorEntryIsTooLong, _maxLength);
                    return DataValidationStates.Error;
                }
            }

            return base.Validate(value, out errorMessage);
        }

        #endregion Methods
    }

    /// <summary>
    /// Type of validator which checks if a string is too long.
    /// </summary>
    internal class LongDataValidator : DataValidator
    {
        #region Members

        private readonly int _maxLength;

        #endregion Members

        #region Methods

        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="LongDataValidator"/> class.
        /// </summary>
        /// <param name="maxLength">Max. length.</param>
        internal LongDataValidator (int maxLength)
        {
            _maxLength = maxLength;
        }

        #endregion Construction

        /// <summary>
        /// <see cref="DataValidator.Validate"/>
        /// </summary>
        public override DataValidationStates Validate (object value, out string errorMessage)
        {
            // Null passes this check. Length is in UTF-16 code units of ToString(), so a character
            // outside the BMP counts as two.
            if (value != null && value.ToString().Length > _maxLength)
            {
                errorMessage = string.Format(Resources.ValidatorEntryIsTooLong, _maxLength);
                return DataValidationStates.Error;
            }

            // Sub-validators run only after the length check has passed.
            return base.Validate(value, out errorMessage);
        }

        #endregion Methods
    }

    /// <summary>
    /// Type of validator which checks if a string is too short.
    /// </summary>
    internal class ShortDataValidator : DataValidator
    {
        #region Members

        private readonly int _minLength;

        #endregion Members

        #region Methods

        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="ShortDataValidator"/> class.
        /// </summary>
        /// <param name="minLength">Min. length.</param>
        internal ShortDataValidator (int minLength)
        {
            _minLength = minLength;
        }

        #endregion Construction

        /// <summary>
        /// <see cref="DataValidator.Validate"/>
        /// </summary>
        public override DataValidationStates Validate (object value, out string errorMessage)
        {
            // Null always fails here, unlike LongDataValidator. With _minLength 3, "ab" fails and
            // "abc" passes. Whitespace counts toward the length.
            if (value == null || value.ToString().Length < _minLength)
            {
                errorMessage = string.Format(Resources.ValidatorEntryIsTooShort, _minLength);
                return DataValidationStates.Error;
            }

            // Sub-validators run only after the minimum length is met.
            return base.Validate(value, out errorMessage);
        }

        #endregion Methods
    }
}
