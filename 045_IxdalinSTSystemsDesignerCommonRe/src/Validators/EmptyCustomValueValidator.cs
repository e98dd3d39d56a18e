/*
 * Fails when any selected EditableSelectableValue in a list has a null or empty EditableValue;
 * other values go on to chained validators.
 */
using System.Collections;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration.Validators
{
   internal class EmptyCustomValueValidator : DataValidator
   {
      public override DataValidationStates Validate(object value, out string errorMessage)
      {
         // Null, non-list and empty values skip the check, and OfType ignores items of other
         // types.
         if (value is IList items && items.Count > 0)
         {
            var result = items.OfType<EditableSelectableValue>();
            if (result.Any(item => item.IsSelected && string.IsNullOrEmpty(item.EditableValue)))
            {
               errorMessage = Resources.ValidatorEmptyCustomValue;
               return DataValidationStates.Error;
            }
         }

         return base.Validate(value, out errorMessage);
      }
   }
}
