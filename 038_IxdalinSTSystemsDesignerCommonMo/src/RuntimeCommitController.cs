/*
 * Forwards each completed transaction to every registered commit observer, in ascending
 * Metadata.Order.
 */
using System.Collections.Generic;
using System.Linq;

using Ixdalin.ST.SystemsDesigner.Foundation;

namespace Ixdalin.ST.SystemsDesigner.Common.Model.Imp
{
    /// <summary>
    /// The global change controller.
    /// </summary>
    internal class RuntimeCommitController : IRuntimeCommitController, IRuntimeCommitObserver
    {
        public RuntimeCommitController(IEnumerable<System.Lazy<IRuntimeCommitObserver, OrderedMetadata>> observers)
        {
            _observersInput = observers;
        }

        /// <summary>
        /// Notifies the controller about the current transaction is completed.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        public void RuntimeChanged(IRuntimeTransaction transaction)
        {
            EnsureInitialized();
            // Observers run one after another on the calling thread, and an exception from one
            // stops the rest.
            _observers.ForEach(s => s.RuntimeChanged(transaction));
        }

        private void EnsureInitialized()
        {
            if (_observers == null)
            {
                // The ordered list is built on the first RuntimeChanged call, which also creates
                // each lazy observer. After that it is cached, and the input sequence is not
                // enumerated again.
                _observers = _observersInput.OrderBy(s => s.Metadata.Order).Select(s => s.Value).ToList();
            }
        }

        private IEnumerable<System.Lazy<IRuntimeCommitObserver, OrderedMetadata>> _observersInput;
        private List<IRuntimeCommitObserver> _observers;
    }
}
