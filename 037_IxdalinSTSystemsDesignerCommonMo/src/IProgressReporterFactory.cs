/*
 * Declares a factory for progress reporters, either for one described operation or combining
 * several existing reporters, where each reporter is paired with a double value.
 */
namespace Ixdalin.ST.SystemsDesigner.Common.Model
{
    using System.Collections.Generic;
    using Ixdalin.ST.SystemsDesigner.Foundation;

    public interface IProgressReporterFactory
    {
        Foundation.IProgressReporter CreateProgressReporter(string operationDescription);

        Foundation.IProgressReporter CreateMultiOperationProgressReporter(
            Dictionary<Foundation.IProgressReporter, double> reporters);
    }
}
