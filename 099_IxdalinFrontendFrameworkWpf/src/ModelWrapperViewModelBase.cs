/*
 * Buffers edits made through a view model until they are written to an underlying model,
 * discarded, or partly kept. Pending single values sit in NewValues keyed by property name. Child
 * view models and collections are IRestorable parts that track their own modifications, errors and
 * restore state. Errors, IsModified, initialization and deactivation combine the owner's state
 * with that of every part. The commit and reject methods walk pending values, then child view
 * models, then collections, and finish with an overridable hook; a value or part is restored
 * instead of written when the owner's error store holds its key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixdalin.Frontend.Framework.Wpf
{
    public abstract class ModelWrapperViewModelBase : NotifyDataErrorInfoBase, IInitializeViewModel, IDeactivateViewModel
    {
        /// <summary>
        /// Contract of a tracked part: IsModified reports pending edits, UpdateModel writes them to
        /// the model, and HasErrors and ErrorString feed the owner's aggregated error state.
        /// </summary>
        protected interface IUpdatable
        {
            bool IsModified { get; }

            void UpdateModel();

            void Initialize();
            
            void Deactivate();

            bool HasErrors { get; }

            string ErrorString { get; }
        }

        /// <summary>
        /// A part that can also drop its edits with Restore; both commit paths here call Reconcile
        /// right after UpdateModel.
        /// </summary>
        protected interface IRestorable : IUpdatable
        {
            void Restore();

            void Reconcile();
        }

        /// <summary>
        /// Pending values keyed by property name; any entry makes IsModified true, and the same key
        /// is looked up in the error store when committing.
        /// </summary>
        protected Dictionary<string, IUpdatable> NewValues { get; } = new Dictionary<string, IUpdatable>();

        protected Dictionary<string, IRestorable> Collections { get; } = new Dictionary<string, IRestorable>();
        
        protected Dictionary<string, IRestorable> ChildViewModels { get; } = new Dictionary<string, IRestorable>();

        public override string ErrorString
        {
            get
            {
                // Appends a part's error text on a new line unless the collected text already
                // contains it as a substring; with "Name is required" collected, a child reporting
                // "Name is required" adds nothing.
                string Result(string s, KeyValuePair<string, IRestorable> item)
                {
                    if (item.Value.HasErrors)
                    {
                        if (string.IsNullOrEmpty(s))
                        {
                            s = item.Value.ErrorString;
                        }
                        else if (!s.Contains(item.Value.ErrorString))
                        {
                            s += "\n" + item.Value.ErrorString;
                        }
                    }

                    return s;
                }

                var result = string.Empty;
                if (base.HasErrors)
                {
                    result = base.ErrorString;
                }
                
                foreach (var item in ChildViewModels.ToList())
                {
                    result = Result(result, item);
                }

                foreach (var item in Collections.ToList())
                {
                    result = Result(result, item);
                }

                return result;
            }
        }

        public override bool HasErrors
        {
            get
            {
                // Short-circuits on the first source with errors, checking own validation results,
                // then child view models, then collections.
                if (base.HasErrors)
                {
                    return true;
                }

                foreach (var item in ChildViewModels.ToList())
                {
                    if (item.Value.HasErrors)
                    {
                        return true;
                    }
                }

                foreach (var item in Collections.ToList())
                {
                    if (item.Value.HasErrors)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public IntPtr OwnerWindowHandle { get; set; }

        /// <summary>
        /// Parts are initialized before InitializeOverride, which by default runs Validate; an
        /// override that does not call the base skips that validation.
        /// </summary>
        public void Initialize()
        {
            foreach (var item in ChildViewModels.ToList())
            {
                item.Value.Initialize();
            }

            foreach (var item in Collections.ToList())
            {
                item.Value.Initialize();
            }

            InitializeOverride();
        }

        protected virtual void InitializeOverride()
        {
            Validate(); // Validation should only be performed after initialization, otherwise properties have invalid default values (false instead of null)!
        }

        /// <summary>
        /// Deactivates child view models, then collections, then runs DeactivateOverride, which is
        /// empty here.
        /// </summary>
        public void DeactivateViewModel()
        {
            foreach (var item in ChildViewModels.ToList())
            {
                item.Value.Deactivate();
            }

            foreach (var item in Collections.ToList())
            {
                item.Value.Deactivate();
            }

            DeactivateOverride();
        }

        protected virtual void DeactivateOverride()
        {
        }

        public bool IsModified
        {
            get
            {
                if (NewValues.Count > 0)
                {
                    return true;
                }

                if (ChildViewModels.Any(item => item.Value.IsModified))
                {
                    return true;
                }

                if (Collections.Any(item => item.Value.IsModified))
                {
                    return true;
                }
                
                return false;
            }
        }

        /// <summary>
        /// Commits what passes validation and discards the rest: a pending value or part whose key
        /// has errors is restored, everything else is written and, for parts, reconciled. Validate
        /// then recomputes errors against the resulting state before the hook runs.
        /// </summary>
        public void UpdateModelAndRejectInvalidChanges()
        {
            // ToList is required because RemoveNewValue deletes from NewValues while this loop
            // runs.
            foreach (var item in NewValues.ToList())
            {
                if (HasErrorsForProperty(item.Key))
                {
                    RemoveNewValue(item);
                }
                else
                {
                    CallUpdateModel(item);
                }
            }

            // Written values leave NewValues here; rejected ones were already removed one by one.
            NewValues.Clear();

            foreach (var item in ChildViewModels.ToList())
            {
                if (HasErrorsForProperty(item.Key))
                {
                    RestoreViewModel(item);
                }
                else
                {
                    item.Value.UpdateModel();
                    item.Value.Reconcile();
                }
            }

            foreach (var item in Collections.ToList())
            {
                if (HasErrorsForProperty(item.Key))
                {
                    // Collections are restored without the property change notifications that
                    // RestoreViewModel raises for child view models.
                    item.Value.Restore();
                }
                else
                {
                    item.Value.UpdateModel();
                    item.Value.Reconcile();
                }
            }

            Validate();

            OnAfterUpdateModelAndRejectInvalidChanges();
        }

        protected virtual void OnAfterUpdateModelAndRejectInvalidChanges()
        {
        }

        /// <summary>
        /// Writes every pending value and part regardless of validation errors and does not call
        /// Validate, so the error state stays as it was.
        /// </summary>
        public void AcceptChanges()
        {
            foreach (var item in NewValues.ToList())
            {
                CallUpdateModel(item);
            }

            NewValues.Clear();

            foreach (var item in ChildViewModels.ToList())
            {
                item.Value.UpdateModel();
                item.Value.Reconcile();
            }

            foreach (var item in Collections.ToList())
            {
                item.Value.UpdateModel();
                item.Value.Reconcile();
            }

            OnAfterAcceptChanges();
        }

        protected virtual void OnAfterAcceptChanges()
        {
        }

        /// <summary>
        /// RemoveNewValue empties NewValues entry by entry, so no Clear is needed; each part is
        /// then restored and errors are recomputed.
        /// </summary>
        public void RejectChanges()
        {
            foreach (var item in NewValues.ToList())
            {
                RemoveNewValue(item);
            }

            foreach (var item in ChildViewModels.ToList())
            {
                RestoreViewModel(item);
            }

            foreach (var item in Collections.ToList())
            {
                item.Value.Restore();
            }

            Validate();

            OnAfterRejectChanges();
        }

        protected virtual void OnAfterRejectChanges()
        {
        }

        /// <summary>
        /// Raises three notifications so bindings refresh: for key "Name" they are "Name",
        /// "NameIsModified" and "IsModified".
        /// </summary>
        private void RemoveNewValue(KeyValuePair<string, IUpdatable> item)
        {
            NewValues.Remove(item.Key);
            RaisePropertyChanged(item.Key);
            RaisePropertyChanged(item.Key + nameof(IsModified));
            RaisePropertyChanged(nameof(IsModified));
        }

        private void RestoreViewModel(KeyValuePair<string, IRestorable> item)
        {
            item.Value.Restore();
            RaisePropertyChanged(item.Key);
            RaisePropertyChanged(item.Key + nameof(IsModified));
            RaisePropertyChanged(nameof(IsModified));
        }

        private static void CallUpdateModel(KeyValuePair<string, IUpdatable> item)
        {
            item.Value.UpdateModel();
        }
    }
}
