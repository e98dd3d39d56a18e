/*
 * Fails when the value's text is longer than the maximum length, putting the limit into the
 * message, otherwise runs chained validators.
 */
using Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration.Validators
{
   internal class LongDataValidator : DataValidator
   {
      private readonly int _maxLength;

      internal LongDataValidator(int maxLength)
      {
         _maxLength = maxLength;
      }

      public override DataValidationStates Validate(object value, out string errorMessage)
      {
         // Null passes, and a length equal to the maximum passes; for example, a maximum of 3
         // accepts "abc".
         if (value != null && value.ToString().Length > _maxLength)
         {
            errorMessage = string.Format(Resources.ValidatorEntryIsTooLong, _maxLength);
            return DataValidationStates.Error;
         }

         return base.Validate(value, out errorMessage);
      }
   }
}
