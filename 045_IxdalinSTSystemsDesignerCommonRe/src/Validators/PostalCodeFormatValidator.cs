/*
 * Rejects null or text with any non-digit character, otherwise runs chained validators.
 */
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration.Validators
{
   internal class PostalCodeFormatValidator : DataValidator
   {
      public override DataValidationStates Validate(object value, out string errorMessage)
      {
         // Empty text passes, since All is true when there are no characters; char.IsDigit accepts
         // any Unicode decimal digit.
         if (value == null || !value.ToString().All(char.IsDigit))
         {
            errorMessage = Resources.ValidatorPostalCodeFormatWrong;
            return DataValidationStates.Error;
         }

         return base.Validate(value, out errorMessage);
      }
   }
}
