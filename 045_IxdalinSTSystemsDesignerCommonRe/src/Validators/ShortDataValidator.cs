/*
 * Fails when the value is null or its text is shorter than the minimum length, putting the minimum
 * into the message, otherwise runs chained validators.
 */
using Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration.Validators
{
   internal class ShortDataValidator : DataValidator
   {
      private readonly int _minLength;

      internal ShortDataValidator(int minLength)
      {
         _minLength = minLength;
      }

      public override DataValidationStates Validate(object value, out string errorMessage)
      {
         // A length equal to the minimum passes; for example, a minimum of 2 accepts "ab".
         if (value == null || value.ToString().Length < _minLength)
         {
            errorMessage = string.Format(Resources.ValidatorEntryIsTooShort, _minLength);
            return DataValidationStates.Error;
         }

         return base.Validate(value, out errorMessage);
      }
   }
}
