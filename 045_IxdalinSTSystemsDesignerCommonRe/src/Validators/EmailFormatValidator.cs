/*
 * Rejects a value whose text EmailAddressAttribute does not accept, then runs any chained
 * validators.
 */
using System.ComponentModel.DataAnnotations;
using Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration.Validators
{
   public class EmailFormatValidator : DataValidator
   {
      public override DataValidationStates Validate(object value, out string errorMessage)
      {
         // A null value stays null here, and EmailAddressAttribute accepts null, so null passes
         // this check.
         string userEmail = value?.ToString();
         var emailChecker = new EmailAddressAttribute();
         if (!emailChecker.IsValid(userEmail))
         {
            errorMessage = Resources.ValidatorEmailWrongFormat;
            return DataValidationStates.Error;
         }

         return base.Validate(value, out errorMessage);
      }
   }
}
