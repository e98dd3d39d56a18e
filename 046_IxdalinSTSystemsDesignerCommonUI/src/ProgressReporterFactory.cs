using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.ST.SystemsDesigner.Common.Model;
using IProgressReporter = Ixdalin.ST.SystemsDesigner.Foundation.IProgressReporter;

namespace Ixdalin.ST.SystemsDesigner.Common.UI
{
    /// <summary>
    /// Creates the progress reporters that popups and exporters show.
    /// </summary>
    public class ProgressReporterFactory : IProgressReporterFactory
    {
        public IProgressReporter CreateProgressReporter(string operationDescription)
        {
            return new ProgressReporter(operationDescription);
        }

        public IProgressReporter CreateMultiOperationProgressReporter(Dictionary<IProgressReporter, double> reporters)
        {
            return new MultiOperationProgressReporter(reporters);
        }

        /// <summary>
        /// Sums the parts' percentages, each weighted by its share of the total weight; asking it
        /// to cancel asks every part.
        /// </summary>
        private class MultiOperationProgressReporter : ProgressReporter
        {
            private readonly Dictionary<IProgressReporter, double> _reporters;
            private readonly double _totalWeight;

            public MultiOperationProgressReporter(Dictionary<IProgressReporter, double> reporters)
                : base(string.Empty)
            {
                _reporters = reporters;
                _totalWeight = reporters.Values.Sum();
                foreach (var reporter in reporters.Keys)
                {
                    reporter.ProgressChanged += (s, e) => OnProgressChanged();
                    reporter.ProgressStarted += (s, e) => OperationDescription = ((IProgressReporter)s).OperationDescription;
                    CancellationRequested += (s, e) => reporter.RequestCancellation();
                }
            }

            public override int Percentage => _totalWeight <= 0 ? 0
                : (int)Math.Round(_reporters.Sum(r => r.Key.Percentage * r.Value) / _totalWeight);
        }
    }
}
