/*
 * Implements INotifyDataErrorInfo over a dictionary from property name to error texts. Validate
 * rebuilds that dictionary from data annotation attributes plus the results of an overridable
 * Validate(ValidationContext). It removes every old entry and adds one per member name. AddErrors
 * and RemoveErrors are the only writers and raise ErrorsChanged, a change of ErrorString, and a
 * change of HasErrors when it flips between true and false.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using Ixdalin.Frontend.Framework.Common;
using Ixdalin.Infrastructure.ArgumentGuard;

namespace Ixdalin.Frontend.Framework.Wpf
{
    public abstract class NotifyDataErrorInfoBase : BindableBase, INotifyDataErrorInfo
    {
        public virtual bool HasErrors
        {
            // A property counts as erroneous while it has an entry, even if its list is empty.
            get { return errors.Any(); }
        }

        public virtual string ErrorString
        {
            get
            {
                var errorString = new StringBuilder();
                foreach(var errorList in errors.Values)
                {
                    foreach(var error in errorList)
                    {
                        // Each text is added once on its own line; a text already contained in the
                        // collected string, even as part of a longer one, is skipped.
                        if(string.IsNullOrEmpty(errorString.ToString()))
                        {
                            errorString.Append(error);
                        }
                        else if(!errorString.ToString().Contains(error))
                        {
                            errorString.Append("\n" + error);
                        }
                    }
                }

                return errorString.ToString();
            }
        }

        protected bool HasErrorsForProperty(string propertyName)
        {
            ArgumentGuard.VerifyNullOrEmpty(propertyName, nameof(propertyName));
            return errors.ContainsKey(propertyName);
        }

        public event System.EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        private readonly Dictionary<string, List<string>> errors = new Dictionary<string, List<string>>();

        public IEnumerable GetErrors(string propertyName)
        {
            // A null or unknown name yields an empty sequence rather than throwing.
            return propertyName != null && errors.ContainsKey(propertyName) ? errors[propertyName] : Enumerable.Empty<string>();
        }

        protected virtual void RaiseErrorsChanged(string propertyName)
        {
            ArgumentGuard.VerifyNullOrEmpty(propertyName, nameof(propertyName));

            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        protected void AddErrors(string propertyName, List<string> errorTexts)
        {
            ArgumentGuard.VerifyNullOrEmpty(propertyName, nameof(propertyName));

            // Captures HasErrors before the change so HasErrors is raised only on a flip, such as
            // the first entry turning it from false to true.
            var rasieHasErrorsChanged = HasErrors;

            // Replaces any earlier list for the property rather than merging.
            errors[propertyName] = errorTexts;
            RaiseErrorsChanged(propertyName);
            RaisePropertyChanged(nameof(ErrorString));

            if (HasErrors != rasieHasErrorsChanged)
            {
                RaisePropertyChanged(nameof(HasErrors));
            }
        }

        protected void RemoveErrors(string propertyName)
        {
            ArgumentGuard.VerifyNullOrEmpty(propertyName, nameof(propertyName));

            var rasieHasErrorsChanged = HasErrors;

            errors.Remove(propertyName);
            RaiseErrorsChanged(propertyName);
            RaisePropertyChanged(nameof(ErrorString));

            if (HasErrors != rasieHasErrorsChanged)
            {
                RaisePropertyChanged(nameof(HasErrors));
            }
        }

        protected void ClearErrors()
        {
            // Copies the keys first because RemoveErrors deletes from the dictionary during the
            // loop.
            var propertyNames = errors.Keys.ToList();
            foreach (var propertyName in propertyNames)
            {
                RemoveErrors(propertyName);
            }
        }

        protected void Validate()
        {
            ClearErrors();
            var validationResults = new List<ValidationResult>();
            var context = new ValidationContext(this);
            // The last argument checks all validation attributes, not only Required.
            Validator.TryValidateObject(this, context, validationResults, true);
            validationResults.AddRange(Validate(context));
            if (validationResults.Any())
            {
                // Results without member names produce no entry, and a result naming several
                // members adds its message to each; duplicate messages per member are dropped.
                foreach (var propertyName in validationResults.SelectMany(r => r.MemberNames).Distinct().ToList())
                {
                    AddErrors(propertyName, validationResults.Where(r => r.MemberNames.Contains(propertyName)).Select(r => r.ErrorMessage).Distinct().ToList());
                }
            }
        }

        /// <summary>
        /// Override to yield extra results, such as rules spanning several properties; the base
        /// yields none.
        /// </summary>
        protected virtual IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            yield break;
        }
    }
}
