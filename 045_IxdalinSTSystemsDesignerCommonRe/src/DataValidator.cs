using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    /// <summary>
    /// Base class for data validation rules.
    /// </summary>
    public abstract class DataValidator : IDataValidator
    {
        /// <summary>
        /// Sub-validators run in the order they were added.
        /// </summary>
        private readonly List<IDataValidator> _validators = new List<IDataValidator>();

        /// <summary>
        /// Validates a particular value and sets the error message from the validation.
        /// </summary>
        /// <param name="value">Value which should be validated.</param>
        /// <param name="errorMessage">Error message from the validation.</param>
        public virtual DataValidationStates Validate(object value, out string errorMessage)
        {
            // This stays null when there are no sub-validators or all of them pass, so success
            // reports a null message.
            string tmpErrorMessage = null;
            DataValidationStates state = DataValidationStates.Success;

            // The chain stops at the first sub-validator that does not return Success, and that
            // result and message are returned.
            foreach (var validator in this._validators)
            {
                state = validator.Validate(value, out tmpErrorMessage);
                if (state != DataValidationStates.Success)
                {
                    errorMessage = tmpErrorMessage;
                    break;
                }
            }

            // This also covers the case where no break happens, which the compiler requires for
            // the out parameter.
            errorMessage = tmpErrorMessage;
            return state;
        }

        /// <summary>
        /// Adds additional validator for the pipeline.
        /// </summary>
        /// <param name="validator">Makes validation.</param>
        /// <returns>The last validator.</returns>
        public IDataValidator Add(IDataValidator validator)
        {
            this._validators.Add(validator);
            // Returns this instance, not the added validator, so repeated Add calls all attach to
            // the same parent.
            return this;
        }
    }
}
