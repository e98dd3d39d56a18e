/*
 * Checks a value against a chain of validators added with Add, in insertion order, stopping at the
 * first non-Success result; subclasses test their own rule, then call the base to run the chain.
 */
using System.Collections.Generic;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration.Validators
{
   public abstract class DataValidator : IDataValidator
   {
      private readonly List<IDataValidator> _validators = new List<IDataValidator>();

      /// <summary>
      /// With nothing added, this returns Success with a null message.
      /// </summary>
      public virtual DataValidationStates Validate(object value, out string errorMessage)
      {
         string localErrorMessage = null;
         var result = DataValidationStates.Success;
         foreach (var validator in _validators)
         {
            result = validator.Validate(value, out localErrorMessage);
            if (result != DataValidationStates.Success)
            {
               errorMessage = localErrorMessage;
               break;
            }
         }
         errorMessage = localErrorMessage;
         return result;
      }

      public IDataValidator Add(IDataValidator validator)
      {
         _validators.Add(validator);
         return this;
      }
   }
}
