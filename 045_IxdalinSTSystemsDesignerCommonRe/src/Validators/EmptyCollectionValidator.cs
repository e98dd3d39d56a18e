/*
 * Fails with an empty-entry message naming the entry unless the value is a non-empty IList, then
 * defers to chained validators.
 */
using System.Collections;
using Ixdalin.ST.SystemsDesigner.Common.Registration.TextResources;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration.Validators
{
   internal class EmptyCollectionValidator : DataValidator
   {
      private readonly string _entryName;

      internal EmptyCollectionValidator(string entryName)
      {
         _entryName = entryName;
      }

      public override DataValidationStates Validate(object value, out string errorMessage)
      {
         // A null or non-list value fails as well; for example, the string "abc" is not an IList.
         if (!(value is IList items) || items.Count == 0)
         {
            errorMessage = string.Format(Resources.ValidatorEntryIsEmpty, _entryName);
            return DataValidationStates.Error;
         }

         return base.Validate(value, out errorMessage);
      }
   }
}
