/*
 * Checks each selected EditableSelectableValue in a list against a maximum length; null, non-list
 * or empty values go straight to chained validators.
 */
using System.Collections;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration.Validators
{
   internal class LongCustomValueValidator : DataValidator
   {
      private readonly int _maxLength;

      internal LongCustomValueValidator(int maxLength)
      {
         _maxLength = maxLength;
      }

      public override DataValidationStates Validate(object value, out string errorMessage)
      {
         if (value is IList items && items.Count > 0)
         {
            var result = items.OfType<EditableSelectableValue>();
            // A selected item with a null or empty EditableValue also fails with the too-long
            // message; for example, with a maximum of 5, "abcdef" fails and "abc" passes.
            if (result.Any(item => item.IsSelected && (string.IsNullOrEmpty(item.EditableValue) || item.EditableValue.Length > _maxLength)))
            {
               errorMessage = string.Format(Resources.ValidatorEntryIsTooLong, _maxLength);
               return DataValidationStates.Error;
            }
         }

         return base.Validate(value, out errorMessage);
      }
   }
}
