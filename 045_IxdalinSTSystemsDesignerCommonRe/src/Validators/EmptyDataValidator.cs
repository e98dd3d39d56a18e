/*
 * Fails with an empty-entry message naming the entry when the value is null or its text is empty
 * or whitespace, otherwise runs chained validators.
 */
using Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration.Validators
{
   internal class EmptyDataValidator : DataValidator
   {
      private readonly string _entryName;

      internal EmptyDataValidator(string entryName)
      {
         _entryName = entryName;
      }

      public override DataValidationStates Validate(object value, out string errorMessage)
      {
         // Whitespace-only text such as "  " counts as empty.
         if (value == null || string.IsNullOrWhiteSpace(value.ToString()))
         {
            errorMessage = string.Format(Resources.ValidatorEntryIsEmpty, _entryName);
            return DataValidationStates.Error;
         }

         return base.Validate(value, out errorMessage);
      }
   }
}
