/*
 * Watches the recommended cable length property through the runtime change controller and raises
 * or clears a model-level warning on the changed node, depending on whether the new value is below
 * a limit. The constructor subscribes at once. SetLimit changes the threshold for later changes,
 * and Dispose removes the subscription.
 */
using System;
using System.Collections.Generic;
using Ixdalin.ST.SystemsDesigner.Foundation;
using Ixdalin.ST.SystemsDesigner.Common.Model;

namespace Ixdalin.ST.SystemsDesigner.Fire.Projects.UI.Distribution
{
    public class CustomCableLengthHandler : IRuntimeChangePropertyObserver, IDisposable
    {
        private readonly IRuntimeChangeController _runtimeChangeController;
        private readonly IModelErrorRegister _modelErrorRegister;
        /// <summary>
        /// Stays zero until SetLimit is called, so until then only negative lengths warn.
        /// </summary>
        private int _limit;
        private bool _disposedValue;
        /// <summary>
        /// Static, so every instance subscribes to this same property list.
        /// </summary>
        private static List<string> _subscribeToProperties = new List<string>
        {
            FireModelDefinitions.CableLengthRecommendedProperty,
        };

        public CustomCableLengthHandler(IRuntimeChangeController runtimeChangeController,
                                        IModelErrorRegister modelErrorRegister)
        {
            _runtimeChangeController = runtimeChangeController;
            _modelErrorRegister = modelErrorRegister;
            SubscribeProperties();
        }

        #region IRuntimeChangePropertyObserver implementation

        public void PropertyChanged(RuntimeChangeProperty change, SearchContext context)
        {
            // The cast unboxes, so NewValue must hold a boxed decimal. A value equal to the limit
            // passes: with limit 50, a length of 49.5 warns and 50 clears.
            if ((decimal)change.NewValue < _limit)
            {
                _modelErrorRegister.Register(change.Node, null, nameof(CustomCableLengthHandler), string.Empty,
                    ErrorTypes.WarningModelLevel, null, DistributionActionTypes.Return);
                return;
            }
            // Removes any warning this handler registered under its own name for the node.
            _modelErrorRegister.Unregister(change.Node, nameof(CustomCableLengthHandler));
        }

        /// <summary>
        /// Applies only to changes reported afterwards. Existing warnings are not re-checked.
        /// </summary>
        public void SetLimit(int customLimit)
        {
            _limit = customLimit;
        }
        #endregion

        #region IDisposable implementation

        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls unsubscribe only once.
            if (!_disposedValue)
            {
                UnsubscribeProperties();
                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Private Methods

        private void SubscribeProperties()
        {
            foreach (var property in _subscribeToProperties)
            {
                _runtimeChangeController.SubscribePropertyChanged(property, this);
            }
        }

        private void UnsubscribeProperties()
        {
            foreach (var property in _subscribeToProperties)
            {
                _runtimeChangeController.UnsubscribePropertyChanged(property, this);
            }
        }
        #endregion
    }
}
